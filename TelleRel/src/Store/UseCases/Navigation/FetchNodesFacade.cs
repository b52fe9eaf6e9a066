/*
 * Starts a side menu tree load by dispatching a FetchMenuTreeAction with no payload, whose reducer
 * marks loading and clears the node lists.
 */
using Fluxor;

namespace TelleRel.Store.UseCases.Navigation
{
    public class FetchNodesFacade
    {
        private readonly IDispatcher _dispatcher;
        public FetchNodesFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void FetchNodes()
        {
            _dispatcher.Dispatch(new SideMenuUseCase.FetchMenuTree.FetchMenuTreeAction()
                ); 
        }
    }
}
