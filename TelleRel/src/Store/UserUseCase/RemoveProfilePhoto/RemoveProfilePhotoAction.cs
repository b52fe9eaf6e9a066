/*
 * Parameterless action that asks to delete the current user's profile photo.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class RemoveProfilePhotoAction
    {
    }
}
