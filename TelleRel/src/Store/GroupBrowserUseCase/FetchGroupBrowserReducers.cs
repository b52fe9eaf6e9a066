/*
 * Reducers for the group list: each one builds a new GroupBrowserState and always keeps the
 * existing Reports.
 */
using Fluxor;

namespace TelleRel.Store.GroupBrowserUseCase
{
    public static class FetchGroupBrowserReducers
    {
        /// <summary>
        /// Clears the error and the browser data; IsLoading is copied from the previous state.
        /// </summary>
        [ReducerMethod]
        public static GroupBrowserState FetchGroupBrowserAction(GroupBrowserState state, FetchGroupBrowserAction b)
            => new(
                state.IsLoading,
                null,
                null,
                state.Reports);

        /// <summary>
        /// Stores the fetched list, clears loading and error.
        /// </summary>
        [ReducerMethod]
        public static GroupBrowserState FetchGroupBrowserSuccessAction(GroupBrowserState state, FetchGroupBrowserSuccessAction action)
            => new(
                false,
                null,
                action.Result,
                state.Reports);

        /// <summary>
        /// Stores the error message, clears loading and browser data.
        /// </summary>
        [ReducerMethod]
        public static GroupBrowserState FetchGroupBrowserFailureAction(GroupBrowserState state, FetchGroupBrowserFailureAction action)
            => new(
                false,
                action.ErrorMessage,
                null,
                state.Reports);
    }
}
