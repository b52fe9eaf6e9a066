/*
 * Failure action for sign-in, passing the error message to FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.SignIn
{
    public class SignInFailureAction : FailureActionBase
    {
        public SignInFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
    
}
