/*
 * Reducers that move UserBrowserState through the user browser fetch; each one builds a new state
 * and leaves Profile null.
 */
using Fluxor;

namespace TelleRel.Store.UserBrowserUseCase.FetchUsers
{
    public static class FetchUserBrowserReducers
    {
        /// <summary>
        /// Starting a fetch keeps the current IsLoading value as it is, but clears the error and
        /// any previous list.
        /// </summary>
        [ReducerMethod]
        public static UserBrowserState FetchUserBrowserAction(UserBrowserState state, FetchUserBrowserAction b) => 
            new UserBrowserState(state.IsLoading, null, null, null);

        [ReducerMethod]
        public static UserBrowserState FetchUserBrowserSuccessAction(UserBrowserState state, FetchUserBrowserSuccessAction action) =>
            new UserBrowserState(false, null, action.Result, null);

        [ReducerMethod]
        public static UserBrowserState FetchUsersFailureAction(UserBrowserState state, FetchUserBrowserFailureAction action) => 
            new UserBrowserState(false, action.ErrorMessage, null, null);
    }
}
