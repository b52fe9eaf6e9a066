/*
 * Reducers move HomeState through the favorite-report fetch: start, success and failure. Each
 * builds a new HomeState and copies PublishedReports and AuthorizedReports from the old one, so
 * only the favorites and the shared flags change.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports
{
    public static class FetchFavoriteReportsReducers
    {
        [ReducerMethod]
        public static HomeState FetchFavoriteReportsAction(HomeState state, FetchFavoriteReportsAction action)
        {
            // Favorites go to null at the start, so views show no stale list while loading.
            return new HomeState(isLoading: true, errorMessage: null, favoriteReports: null,
                publishedReports: state.PublishedReports, authorizedReports:state.AuthorizedReports);
        }

        [ReducerMethod]
        public static HomeState FetchFavoriteReportsSuccessAction(HomeState state,
            FetchFavoriteReportsSuccessAction action)
        {
            // IsLoading is one flag for all home fetches, so any fetch that finishes sets it
            // false.
            return new HomeState(isLoading: false, errorMessage: null,
                favoriteReports: action.FavoriteReports, publishedReports: state.PublishedReports,authorizedReports:state.AuthorizedReports);
        }

        [ReducerMethod]
        public static HomeState FetchFavoriteReportsFailureAction(HomeState state,
            FetchFavoriteReportsFailureAction action)
        {
            return new HomeState(isLoading: false, errorMessage: action.ErrorMessage, favoriteReports: null,
                publishedReports: state.PublishedReports, authorizedReports:state.AuthorizedReports);
        }
    }
}
