/*
 * Sets ExpandMenu from the action and keeps both node lists, while also resetting loading and
 * error to idle.
 */
using Fluxor;

namespace TelleRel.Store.SideMenuUseCase.ToggleSideMenu
{
    public class ToggleSideMenuReducer
    {
        [ReducerMethod]
        public static SideMenuState ToggleSideMenuAction(SideMenuState state, ToggleSideMenuAction action) =>
            new(false, null, state.TreeNodes,state.CurrentTreeNodes, action.Result);
    }
}
