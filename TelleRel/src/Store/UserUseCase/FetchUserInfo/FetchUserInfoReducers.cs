/*
 * Reducers that load user info into UserState.
 */
using Fluxor;

namespace TelleRel.Store.UserUseCase.FetchUserInfo
{
    public static class FetchUserInfoReducers
    {
        /// <summary>
        /// Starting sets loading and keeps all existing data, including any earlier error.
        /// </summary>
        [ReducerMethod]
        public static UserState FetchDataListAction(UserState state, FetchUserInfoAction b) => new UserState(true, state.ErrorMessage, state.User, state.UserBrowser, state.GroupBrowser);

        /// <summary>
        /// Success stores the fetched user and clears the error and both browser lists.
        /// </summary>
        [ReducerMethod]
        public static UserState FetchUserInfoSuccessAction(UserState b, FetchUserInfoSuccessAction action) =>
            new UserState(false, null, action.Result, null, null);

        /// <summary>
        /// Failure keeps the previous user and lists and only records the message.
        /// </summary>
        [ReducerMethod]
        public static UserState FetchUserInfoFailureAction(UserState state, FetchUserInfoFailureAction action) =>
            new UserState(false, action.ErrorMessage, state.User, state.UserBrowser, state.GroupBrowser);
    }

    
}
