/*
 * Keeps FavoriteReports in HomeState up to date and passes the published and authorized reports
 * through unchanged.
 */
using Fluxor;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports;

public static class FetchFavoriteReportsReducers
{
    /// <summary>
    /// Starts loading and clears the error and the previous favorites, so the list is null while
    /// the fetch runs.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchFavoriteReportsAction(HomeState state,
        FetchFavoriteReportsAction b) => new HomeState(true, null, null, state.PublishedReports, state.AuthorizedReports);

    /// <summary>
    /// Stores the favorites and ends loading.
    /// </summary>
    [ReducerMethod]
    public static HomeState FetchFavoriteReportsSuccessAction(HomeState state,
        FetchFavoriteReportsSuccessAction action) =>
        new HomeState(false, null, action.FavoriteReports, state.PublishedReports, state.AuthorizedReports);

    /// <summary>
    /// Ends loading with the error set and no favorites.
    /// </summary>
    [ReducerMethod]
    public static HomeState
        FetchFavoriteReportsFailureAction(HomeState state, FetchFavoriteReportsFailureAction action) =>
        new HomeState(false, action.ErrorMessage, null, state.PublishedReports, state.AuthorizedReports);
}
