/*
 * Failure action for fetching user info, passing the error message to FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserUseCase.FetchUserInfo
{
    public class FetchUserInfoFailureAction : FailureActionBase
    {
        public FetchUserInfoFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
