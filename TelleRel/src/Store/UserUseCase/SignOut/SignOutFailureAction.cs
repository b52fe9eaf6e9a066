/*
 * Failure action for sign-out, passing the error message to FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.SignOut
{
    public class SignOutFailureAction : FailureActionBase
    {
        public SignOutFailureAction(string errorMessage) : base(errorMessage)
        {
        }

    }
}
