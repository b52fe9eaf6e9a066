/*
 * Failure action for the published-report fetch; its message becomes HomeState.ErrorMessage
 * through the reducer.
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
