/*
 * Keeps AuthorizedReports in HomeState up to date and passes the favorite and published reports
 * through.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports;

public static class FetchAuthorizedReportsReducers
{
    /// <summary>
    /// Starts loading and clears both the error and the previous list.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchAuthorizedReportsAction(HomeState state,
        FetchAuthorizedReportsAction b) => new HomeState(true, null, state.FavoriteReports, state.PublishedReports, null);

    /// <summary>
    /// IsLoading is one flag shared with the other Home fetches, so this success clears it whether
    /// or not they have finished.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchAuthorizedReportsSuccessAction(HomeState state,
        FetchAuthorizedReportsSuccessAction action) =>
        new HomeState(false, null, state.FavoriteReports, state.PublishedReports, action.AuthorizedReports);

    /// <summary>
    /// Records the error and leaves the list null.
    /// </summary>
    [ReducerMethod]
    public static HomeState
        FetchAuthorizedReportsFailureAction(HomeState state, FetchAuthorizedReportsFailureAction action) =>
        new HomeState(false, action.ErrorMessage, state.FavoriteReports, state.PublishedReports, null);
}
