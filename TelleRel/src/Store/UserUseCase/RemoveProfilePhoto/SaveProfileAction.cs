/*
 * Action carrying the profile command to save; SaveProfileEffect sends it to the user service.
 */
using NavSmartLib.Shared.Models.Commands.UserProfile;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class SaveProfileAction
    {
        public SaveUserProfileCommand UserProfileCommand { get; set; }
    }
}
