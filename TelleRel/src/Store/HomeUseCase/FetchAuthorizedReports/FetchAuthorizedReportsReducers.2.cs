/*
 * Reducers for authorized reports: each one builds a new HomeState that keeps the favorite and
 * published lists and changes only loading, error and authorized reports.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports
{
    public static class FetchAuthorizedReportsReducers
    {
        /// <summary>
        /// Sets loading, clears the error and clears the authorized reports while the fetch runs.
        /// </summary>
        [ReducerMethod]
        public static HomeState FetchAuthorizedReportsAction(HomeState state, FetchAuthorizedReportsAction b)
            => new(
                true,
                null,
                state.FavoriteReports,
                state.PublishedReports,
                null);

        /// <summary>
        /// Stores the fetched page, clears loading and error.
        /// </summary>
        [ReducerMethod]
        public static HomeState FetchAuthorizedReportsSuccessAction(HomeState state, FetchAuthorizedReportsSuccessAction action)
            => new(
                false,
                null,
                state.FavoriteReports,
                state.PublishedReports,
                action.AuthorizedReports);

        /// <summary>
        /// Stores the error message, clears loading and the authorized reports.
        /// </summary>
        [ReducerMethod]
        public static HomeState FetchAuthorizedReportsFailureAction(HomeState state, FetchAuthorizedReportsFailureAction action)
            => new(
                false,
                action.ErrorMessage,
                state.FavoriteReports,
                state.PublishedReports,
                null);
    }
}
