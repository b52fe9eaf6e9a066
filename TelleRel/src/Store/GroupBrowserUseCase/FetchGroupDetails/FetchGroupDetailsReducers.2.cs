/*
 * Reducers for group details: each one builds a new GroupBrowserState that keeps BrowserData and
 * only changes error, loading and Reports.
 */
using Fluxor;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails
{
    public static class FetchGroupDetailsReducers
    {
        /// <summary>
        /// Clears the error and the reports; IsLoading is copied from the previous state.
        /// </summary>
        [ReducerMethod]
        public static GroupBrowserState FetchGroupDetailsAction(GroupBrowserState state, FetchGroupDetailsAction b)
            => new(
                state.IsLoading,
                null,
                state.BrowserData,
                null);

        /// <summary>
        /// Stores the fetched reports, clears loading and error.
        /// </summary>
        [ReducerMethod]
        public static GroupBrowserState FetchGroupDetailsSuccessAction(GroupBrowserState state, FetchGroupDetailsSuccessAction action)
        => new(
            false,
            null,
            state.BrowserData,
            action.Reports);

        /// <summary>
        /// Stores the error message, clears loading and reports.
        /// </summary>
        [ReducerMethod]
        public static GroupBrowserState FetchGroupDetailsFailureAction(GroupBrowserState state, FetchGroupDetailsFailureAction action)
        => new(
            false,
            action.ErrorMessage,
            state.BrowserData,
            null);
    }
}
