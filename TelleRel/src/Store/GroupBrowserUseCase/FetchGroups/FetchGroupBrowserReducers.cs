/*
 * Updates BrowserData in GroupBrowserState and always carries Reports over.
 */
using Fluxor;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroups;

public static class FetchGroupBrowserReducers
{
    /// <summary>
    /// Keeps the loading flag, clears the error and drops the old group list.
    /// </summary>
    [ReducerMethod]
    public static GroupBrowserState FetchGroupBrowserAction(GroupBrowserState state,
        FetchGroupBrowserAction b) =>
        new GroupBrowserState(state.IsLoading, null, null, state.Reports);

    /// <summary>
    /// Stores the group page from Result and ends loading.
    /// </summary>
    [ReducerMethod]
    public static GroupBrowserState FetchGroupBrowserSuccessAction(GroupBrowserState state,
        FetchGroupBrowserSuccessAction action) =>
        new GroupBrowserState(false, null, action.Result, state.Reports);

    /// <summary>
    /// Records the error and leaves BrowserData null.
    /// </summary>
    [ReducerMethod]
    public static GroupBrowserState
        FetchGroupBrowserFailureAction(GroupBrowserState state, FetchGroupBrowserFailureAction action) =>
        new GroupBrowserState(false, action.ErrorMessage, null, state.Reports);
}
