/*
 * Empty action signalling that the profile photo was removed on the server.
 */
namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class RemoveProfilePhotoSuccessAction
    {
    }
}
