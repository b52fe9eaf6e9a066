/*
 * Lets components request modal data without building actions: GetModalData wraps the id and type
 * in a FetchModalDataAction and dispatches it.
 */
using System;
using Fluxor;

namespace TelleRel.Store.ModalUseCase
{
    public class ModalFacade
    {
        private readonly IDispatcher _dispatcher;

        public ModalFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void GetModalData(int id, Type objectType)
        {
            _dispatcher.Dispatch(new FetchModalData.FetchModalDataAction {ObjectId = id, ObjectType = objectType});
        }
    }
}
