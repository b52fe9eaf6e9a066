/*
 * Replaces only the current nodes and keeps the full tree and the expand flag; it also resets the
 * loading flag and the error message.
 */
using Fluxor;

#nullable enable
namespace TelleRel.Store.SideMenuUseCase.SetCurrentTreeNodes
{
    public class SetCurrentTreeNodesReducer
    {
        [ReducerMethod]
        public static SideMenuState SetCurrentNodesAction(SideMenuState state, SetCurrentTreeNodesAction action) {
            return new SideMenuState(isLoading: false, errorMessage: null, state.TreeNodes, action.Result, state.ExpandMenu);
        }
    }
}
