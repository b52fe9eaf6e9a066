/*
 * Failure action for saving the profile, passing the error message to FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class SaveProfileFailureAction : FailureActionBase
    {
        public SaveProfileFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
