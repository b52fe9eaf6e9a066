/*
 * Failure action for the published-reports fetch, carrying its error message through
 * FailureActionBase.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchPublishedReports
{
    public class FetchPublishedReportsFailureAction : FailureActionBase
    {
        public FetchPublishedReportsFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
