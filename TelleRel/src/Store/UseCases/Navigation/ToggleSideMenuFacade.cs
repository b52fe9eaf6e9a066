/*
 * Dispatches ToggleSideMenuAction with the given flag, which the reducer writes straight into
 * ExpandMenu. The caller supplies the new value; the reducer does not flip the old one.
 */
using TelleRel.Store.SideMenuUseCase.ToggleSideMenu;
using Fluxor;

namespace TelleRel.Store.UseCases.Navigation
{
    public class ToggleSideMenuFacade
    {
        private readonly IDispatcher _dispatcher;
        public ToggleSideMenuFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void ToggleSideMenu(bool toggleSideMenu)
        {
            _dispatcher.Dispatch(new ToggleSideMenuAction(toggleSideMenu
                ));
        }

    }
}
