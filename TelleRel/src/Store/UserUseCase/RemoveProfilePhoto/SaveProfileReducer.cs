/*
 * Reducers for saving the profile: starting sets loading, failure keeps the data and records the
 * message, and success copies the command's photo onto the current user.
 */
using Fluxor;
using NavSmartLib.Shared.Models.Commands.UserProfile;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public static class SaveProfileReducer
    {
        [ReducerMethod]
        public static UserState SaveProfileAction(UserState state, SaveProfileAction b) => 
            new UserState(true, null, state.User, state.UserBrowser, state.GroupBrowser);

        [ReducerMethod]
        public static UserState SaveProfileSuccessAction(UserState state, SaveProfileSuccessAction action)
        {
            // The previous state's UserDto is changed in place and reused, so both states see the
            // new photo.
            var user = state.User;
            user.Photo = action.UserProfileCommand.Photo;

            return new UserState(false, null, user, state.UserBrowser, state.GroupBrowser);
        }

        [ReducerMethod]
        public static UserState SaveProfileFailureAction(UserState state, SaveProfileFailureAction action)
            => new UserState(false, action.ErrorMessage, state.User, state.UserBrowser, state.GroupBrowser);        
    }
}
