/*
 * Immutable side-menu state: the full loaded tree, the nodes currently shown and whether the menu
 * is expanded, plus StateBase's loading flag and error. Reducers build a new instance each time
 * and copy over the fields they keep. InitState starts idle and collapsed, with null lists.
 */
using TelleRel.Store.Base;
using TelleRel.Common.Models;
using System.Collections.Generic;

namespace TelleRel.Store.SideMenuUseCase
{
    public class SideMenuState : StateBase
    {
        public bool ExpandMenu { get; }
        public IEnumerable<NavMenuItem> TreeNodes { get; }
        public IEnumerable<NavMenuItem> CurrentTreeNodes { get; }

        public SideMenuState(bool isLoading, string errorMessage,IEnumerable<NavMenuItem> treeNodes, IEnumerable<NavMenuItem> currentTreeNodes, bool expandMenu) : base(isLoading, errorMessage)
        {
            TreeNodes = treeNodes;
            CurrentTreeNodes = currentTreeNodes;
            ExpandMenu = expandMenu;
        }
        
        public static SideMenuState InitState() => new SideMenuState(false, null, null, null, false);
    }
}
