/*
 * Failure action for the user-details fetch; the error message is passed unchanged to
 * FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.UserBrowserUseCase.FetchUserDetails
{
    public class FetchUserDetailsFailureAction : FailureActionBase
    {
        public FetchUserDetailsFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
