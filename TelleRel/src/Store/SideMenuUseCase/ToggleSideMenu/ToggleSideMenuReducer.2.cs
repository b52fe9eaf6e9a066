/*
 * Sets ExpandMenu to the action's value and keeps both tree collections, while clearing the
 * loading flag and the error message.
 */
using Fluxor;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.SideMenuUseCase.ToggleSideMenu
{
    public class ToggleSideMenuReducer
    {
        [ReducerMethod]
        public static SideMenuState ToggleSideMenuAction(SideMenuState state, ToggleSideMenuAction action) {
            return new SideMenuState(isLoading: false, errorMessage: null, state.TreeNodes, state.CurrentTreeNodes, action.Result);
        }
    }
}
