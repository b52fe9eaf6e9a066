/*
 * Failure action carrying the error message from an authorized reports fetch.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports
{
    public class FetchAuthorizedReportsFailureAction : FailureActionBase
    {
        public FetchAuthorizedReportsFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
