/*
 * Failure action for removing the profile photo, passing the error message to FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class RemoveProfilePhotoFailureAction : FailureActionBase
    {
        public RemoveProfilePhotoFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
