/*
 * Failure action carrying the error message from a group details fetch.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails
{
    public class FetchGroupDetailsFailureAction : FailureActionBase
    {
        public FetchGroupDetailsFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
