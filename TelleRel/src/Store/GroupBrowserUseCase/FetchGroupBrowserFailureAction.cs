/*
 * Failure action carrying the error message from a group list fetch.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.GroupBrowserUseCase
{
    public class FetchGroupBrowserFailureAction : FailureActionBase
    {
        public FetchGroupBrowserFailureAction(string errorMessage) : base(errorMessage)
        {
        }
    }
}
