/*
 * Registers HomeState with Fluxor under the name HomeState; it starts not loading, with no error
 * and all three report collections null.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase
{
    public class HomeFeature : Feature<HomeState>
    {
        public override string GetName()
        {
            return "HomeState";
        }

        protected override HomeState GetInitialState()
        {
            return new HomeState(isLoading: false, errorMessage: null, favoriteReports: null, publishedReports: null, authorizedReports:null);
        }
    }
}
