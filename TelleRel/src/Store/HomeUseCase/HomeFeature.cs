/*
 * Registers HomeState with Fluxor, starting not loading, with no error and all three report lists
 * null.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase
{
    public class HomeFeature : Feature<HomeState>
    {
        public override string GetName() => nameof(HomeState);
        protected override HomeState GetInitialState() => new HomeState(false, null, null, null, null);
    }
}
