/*
 * Replaces only CurrentTreeNodes, keeping TreeNodes and ExpandMenu, and resets loading and error
 * to idle.
 */
using Fluxor;

namespace TelleRel.Store.SideMenuUseCase.SetCurrentTreeNodes
{
    public class SetCurrentTreeNodesReducer
    {
        [ReducerMethod] 
        public static SideMenuState SetCurrentNodesAction(SideMenuState state, SetCurrentTreeNodesAction action) =>
            new (false,null, state.TreeNodes,action.Result, state.ExpandMenu);
    }
}
