/*
 * Success action that carries the saved command back, so the reducers can read its Photo.
 */
using NavSmartLib.Shared.Models.Commands.UserProfile;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class SaveProfileSuccessAction
    {
        public SaveUserProfileCommand UserProfileCommand { get; set; }
    }
}
