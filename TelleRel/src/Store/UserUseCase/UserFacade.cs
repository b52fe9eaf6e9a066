/*
 * Gives components one object for user operations. Each method only wraps its arguments in the
 * matching action and dispatches it, returning without waiting for any result. Results arrive
 * later as changes to UserState, made by the effects and reducers, not as return values.
 */
using Fluxor;
using NavSmartLib.Shared.Models.Commands.Auth;
using TelleRel.Store.UserUseCase.RemoveProfilePhoto;
using TelleRel.Store.UserUseCase.SignIn;
using TelleRel.Store.UserUseCase.SignOut;
using TelleRel.Store.UserUseCase.FetchUserInfo;
using NavSmartLib.Shared.Models.Commands.UserProfile;

namespace TelleRel.Store.UserUseCase
{
    public class UserFacade
    {
        private readonly IDispatcher _dispatcher;

        public UserFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void SignIn(GenerateTokenCommand tokenCommand) => _dispatcher.Dispatch(new SignInAction { TokenCommand = tokenCommand });

        public void SignOut() => _dispatcher.Dispatch(new SignOutAction());

        public void SaveProfile(SaveUserProfileCommand command) => _dispatcher.Dispatch(new SaveProfileAction { UserProfileCommand = command });

        public void RemoveProfilePhoto() => _dispatcher.Dispatch(new RemoveProfilePhotoAction());

        public void FetchUserInfo(string username) => _dispatcher.Dispatch(new FetchUserInfoAction { Username = username });
    }

    
}
