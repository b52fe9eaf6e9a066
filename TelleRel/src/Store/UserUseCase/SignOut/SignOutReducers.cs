/*
 * Reducers for sign-out. Starting keeps the current IsLoading value and all data, but clears the
 * error. Success resets every field to empty. Failure keeps the user and lists and records the
 * message.
 */
using Fluxor;

namespace TelleRel.Store.UserUseCase.SignOut
{
    public static class SignOutReducers
    {
        [ReducerMethod]
        public static UserState SignOutAction(UserState state, SignOutAction b) => new UserState(state.IsLoading, null, state.User, state.UserBrowser, state.GroupBrowser);

        [ReducerMethod]
        public static UserState SignOutSuccessAction(UserState b, SignOutSuccessAction action) =>
            new UserState(false, null, null, null, null);

        [ReducerMethod]
        public static UserState SignOutFailureAction(UserState state, SignOutFailureAction action) =>
            new UserState(false, action.ErrorMessage, state.User, state.UserBrowser, state.GroupBrowser);
    }
}
