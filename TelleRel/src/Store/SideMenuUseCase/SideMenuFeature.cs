/*
 * Registers SideMenuState with Fluxor under its type name, starting from SideMenuState.InitState.
 */
using Fluxor;

namespace TelleRel.Store.SideMenuUseCase
{
    public class SideMenuFeature :Feature<SideMenuState>
    {
        public override string GetName() => nameof(SideMenuState);
        protected override SideMenuState GetInitialState() => SideMenuState.InitState();
    }
}
