/*
 * Carries the fetched user profile to the success reducer, which stores it in the user browser
 * state.
 */
using NavSmartLib.Shared.Models.DTOs;

#nullable enable

namespace TelleRel.Store.UserBrowserUseCase.FetchUserDetails
{
    public class FetchUserDetailsSuccessAction
    {
        public FetchUserDetailsSuccessAction(UserProfileDto profileInfo) {
            ProfileInfo = profileInfo;
        }
        public UserProfileDto? ProfileInfo { get; }
    }
}
