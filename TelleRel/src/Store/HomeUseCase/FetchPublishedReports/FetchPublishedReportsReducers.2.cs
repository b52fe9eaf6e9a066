/*
 * Reducers move HomeState through the published-report fetch. Each builds a new HomeState that
 * copies FavoriteReports and AuthorizedReports, so only the published slice, IsLoading and
 * ErrorMessage change.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase.FetchPublishedReports
{
    public static class FetchPublishedReportsReducers
    {
        [ReducerMethod]
        public static HomeState FetchPublishedReportsAction(HomeState state, FetchPublishedReportsAction action)
        {
            // Published reports go to null at the start, and the error message is cleared too,
            // even one left by another home fetch.
            return new HomeState(isLoading: true, errorMessage: null, favoriteReports: state.FavoriteReports,
                publishedReports: null, authorizedReports:state.AuthorizedReports);
        }

        [ReducerMethod]
        public static HomeState FetchPublishedReportsSuccessAction(HomeState state,
            FetchPublishedReportsSuccessAction action)
        {
            return new HomeState(isLoading: false, errorMessage: null,
                favoriteReports: state.FavoriteReports, publishedReports: action.Result, authorizedReports:state.AuthorizedReports);
        }

        [ReducerMethod]
        public static HomeState FetchPublishedReportsFailureAction(HomeState state,
            FetchPublishedReportsFailureAction action)
        {
            // On failure PublishedReports stays null and the action's message is stored.
            return new HomeState(isLoading: false, errorMessage: action.ErrorMessage,
                favoriteReports: state.FavoriteReports,
                publishedReports: null, authorizedReports:state.AuthorizedReports);
        }
    }
}
