/*
 * Updates the Reports half of GroupBrowserState and keeps BrowserData in every case.
 */
using Fluxor;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

public static class FetchGroupDetailsReducers
{
    /// <summary>
    /// Keeps the loading flag as it was, clears the error and drops the previous reports.
    /// </summary>
    [ReducerMethod]
    public static GroupBrowserState FetchGroupDetailsAction(GroupBrowserState state,
        FetchGroupDetailsAction b) =>
        new GroupBrowserState(state.IsLoading, null, state.BrowserData, null);

    /// <summary>
    /// Stores the fetched page and ends loading.
    /// </summary>
    [ReducerMethod]
    public static GroupBrowserState FetchGroupDetailsSuccessAction(GroupBrowserState state,
        FetchGroupDetailsSuccessAction action) =>
        new GroupBrowserState(false, null, state.BrowserData, action.Reports);

    /// <summary>
    /// Records the error and leaves Reports null.
    /// </summary>
    [ReducerMethod]
    public static GroupBrowserState
        FetchGroupDetailsFailureAction(GroupBrowserState state, FetchGroupDetailsFailureAction action) =>
        new GroupBrowserState(false, action.ErrorMessage, state.BrowserData, null);
}
