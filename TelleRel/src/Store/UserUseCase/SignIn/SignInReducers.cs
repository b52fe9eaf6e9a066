/*
 * Reducers for sign-in. Starting clears the user and both browser lists and sets loading. Success
 * only stops loading, since storing the token is left to SignInSuccessEffect. Failure records the
 * message with all data cleared.
 */
using Fluxor;

namespace TelleRel.Store.UserUseCase.SignIn
{
    public static class SignInReducers
    {
        [ReducerMethod]
        public static UserState SignInAction(UserState state, SignInAction b) => new UserState(true, null, null, null, null);

        [ReducerMethod]
        public static UserState SignInSuccessAction(UserState state, SignInSuccessAction action) => 
            new UserState(false, null, state.User, state.UserBrowser, state.GroupBrowser);

        [ReducerMethod]
        public static UserState SignInFailureAction(UserState b, SignInFailureAction action) =>
            new UserState(false, action.ErrorMessage, null, null, null);
    }
}
