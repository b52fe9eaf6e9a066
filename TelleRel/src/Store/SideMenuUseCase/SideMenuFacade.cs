/*
 * Gives components three calls, each of which dispatches one side menu action: fetch the whole
 * tree, set the expanded flag, or replace the nodes currently shown. The state changes themselves
 * happen in reducers and the fetch effect.
 */
using Fluxor;
using System.Collections.Generic;
using TelleRel.Store.SideMenuUseCase.FetchMenuTree;
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase.ToggleSideMenu;
using TelleRel.Store.SideMenuUseCase.SetCurrentTreeNodes;

#nullable enable
namespace TelleRel.Store.SideMenuUseCase
{
    public class SideMenuFacade
    {
        private readonly IDispatcher _dispatcher;

        public SideMenuFacade(IDispatcher dispatcher) {
            _dispatcher = dispatcher;
        }

        public void FetchFolders() {
            _dispatcher.Dispatch(new FetchMenuTreeAction());
        }

        /// <summary>
        /// Sets the flag to the given value rather than flipping its current value.
        /// </summary>
        public void ToggleSideMenu(bool expandMenu) {
            _dispatcher.Dispatch(new ToggleSideMenuAction(expandMenu));
        }

        public void SetCurrentTreeNodes(IEnumerable<NavMenuItem> currentTreeNodes) {
            _dispatcher.Dispatch(new SetCurrentTreeNodesAction(currentTreeNodes));
        }
    }
}
