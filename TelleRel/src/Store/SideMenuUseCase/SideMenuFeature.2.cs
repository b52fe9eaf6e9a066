/*
 * Registers the side menu state with Fluxor as SideMenuState, starting collapsed, not loading, and
 * with no tree.
 */
using Fluxor;

namespace TelleRel.Store.SideMenuUseCase
{
    public class SideMenuFeature : Feature<SideMenuState>
    {
        public override string GetName()
        {
            return "SideMenuState";
        }

        protected override SideMenuState GetInitialState()
        {
            return SideMenuState.InitState();
        }
    }
}
