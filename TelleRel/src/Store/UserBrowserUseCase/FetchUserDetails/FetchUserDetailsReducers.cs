/*
 * Tracks a user details fetch in UserBrowserState. Each reducer keeps the browser data and
 * rebuilds the state, clearing the profile on start and on failure and filling it on success.
 */
using Fluxor;

namespace TelleRel.Store.UserBrowserUseCase.FetchUserDetails
{
    public static class FetchUserDetailsReducers
    {
        [ReducerMethod]
        public static UserBrowserState FetchUserDetailsAction(UserBrowserState state, FetchUserDetailsAction action) {
            // Starting a fetch leaves the loading flag false and drops both the previous profile
            // and any error.
            return new UserBrowserState(false, null, state.BrowserData, null);
        }

        [ReducerMethod]
        public static UserBrowserState FetchUserDetailsSuccessAction(UserBrowserState state, FetchUserDetailsSuccessAction action) {
            return new UserBrowserState(false, null, state.BrowserData, action.ProfileInfo);
        }

        [ReducerMethod]
        public static UserBrowserState FetchUserDetailsFailureAction(UserBrowserState state, FetchUserDetailsFailureAction action) {
            return new UserBrowserState(false, action.ErrorMessage, state.BrowserData, null);
        }
    }
}
