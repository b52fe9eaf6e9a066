/*
 * Lets components change which menu nodes are shown by dispatching SetCurrentTreeNodesAction. The
 * full tree in TreeNodes and the menu's expanded flag stay untouched.
 */
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase.SetCurrentTreeNodes;
using Fluxor;

namespace TelleRel.Store.UseCases.Navigation
{
    public class SideMenuFacade
    {
        private readonly IDispatcher _dispatcher;
        public SideMenuFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void SetCurrentTreeNodes(IEnumerable<NavMenuItem> navMenuItems)
        {
            _dispatcher.Dispatch(new SetCurrentTreeNodesAction(navMenuItems));
        }
        

    }
}
