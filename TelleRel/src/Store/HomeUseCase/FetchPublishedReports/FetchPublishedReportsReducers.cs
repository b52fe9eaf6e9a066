/*
 * Keeps PublishedReports in HomeState up to date and leaves the favorite and authorized reports as
 * they are.
 */
using Fluxor;

namespace TelleRel.Store.HomeUseCase.FetchPublishedReports;

public static class FetchPublishedReportsReducers
{
    /// <summary>
    /// Starts loading with the error and the previous published page cleared.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchPublishedReportsAction(HomeState state, FetchPublishedReportsAction b) =>
        new HomeState(true, null, state.FavoriteReports, null, state.AuthorizedReports);

    /// <summary>
    /// Stores the page from Result and ends loading.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchPublishedReportsSuccessAction(HomeState state,
        FetchPublishedReportsSuccessAction action) =>
        new HomeState(false, null, state.FavoriteReports, action.Result, state.AuthorizedReports);

    /// <summary>
    /// Ends loading with the error set and no published page.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchPublishedReportsFailureAction(HomeState state,
        FetchPublishedReportsFailureAction action) =>
        new HomeState(false, action.ErrorMessage, state.FavoriteReports, null, state.AuthorizedReports);
}
