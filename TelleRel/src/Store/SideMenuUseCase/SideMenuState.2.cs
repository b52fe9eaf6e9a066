/*
 * Side menu state with get-only properties: the full tree, the nodes currently shown, and whether
 * the menu is expanded, along with StateBase's loading flag and error. Reducers build a new
 * instance instead of changing one.
 */
using Fluxor;
using TelleRel.Common.Models;
using TelleRel.Store.Base;
using System.Collections.Generic;


#nullable enable
namespace TelleRel.Store.SideMenuUseCase
{
    public class SideMenuState : StateBase
    {
        public IEnumerable<NavMenuItem>? TreeNodes { get; }
        public IEnumerable<NavMenuItem>? CurrentTreeNodes { get; }
        public bool ExpandMenu { get; }
        /// <summary>
        /// The parameter named expanded fills ExpandMenu.
        /// </summary>
        public SideMenuState(bool isLoading, string? errorMessage, IEnumerable<NavMenuItem>? treeNodes, IEnumerable<NavMenuItem>? currentTreeNodes, bool expanded) : base(isLoading, errorMessage)
        {
            TreeNodes = treeNodes;
            CurrentTreeNodes = currentTreeNodes;
            ExpandMenu = expanded;
        }

        public static SideMenuState InitState()
        {
            return new SideMenuState(false, null, null, null, false);
        }
    }
}
