/*
 * Failure action for the user browser fetch, passing the error message to FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserBrowserUseCase.FetchUsers
{
    public class FetchUserBrowserFailureAction : FailureActionBase
    {
        public FetchUserBrowserFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
