/*
 * Gives components a single call to request modal data: it dispatches a FetchModalDataAction,
 * which the reducer marks as loading and the effect then resolves.
 */
using TelleRel.Store.ModalUseCase.FetchModalData;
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
            _dispatcher.Dispatch(new FetchModalDataAction
            {
                ObjectId = id,
                ObjectType = objectType
            });
        }
    }
}
