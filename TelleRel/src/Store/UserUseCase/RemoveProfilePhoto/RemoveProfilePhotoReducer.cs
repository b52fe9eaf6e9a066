/*
 * Reducers for removing the profile photo: starting sets loading and clears the error, failure
 * records the message, and success clears the photo.
 */
using Fluxor;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class RemoveProfilePhotoReducer
    {
        [ReducerMethod]
        public static UserState RemoveProfilePhotoAction(UserState state, RemoveProfilePhotoAction b) => 
            new UserState(true, null, state.User, state.UserBrowser, state.GroupBrowser);

        [ReducerMethod]
        public static UserState RemoveProfilePhotoSuccessAction(UserState state, RemoveProfilePhotoSuccessAction b)
        {
            // The UserDto from the previous state is changed in place, so the old and new states
            // share the same object.
            var user = state.User;
            user.Photo = null;

            return new UserState(false, null, user, state.UserBrowser, state.GroupBrowser);
        }

        [ReducerMethod]
        public static UserState RemoveProfilePhotoFailureAction(UserState state, RemoveProfilePhotoFailureAction action)
            => new UserState(false, action.ErrorMessage, state.User, state.UserBrowser, state.GroupBrowser);

    }
}
