/*
 * Reports a failed group list fetch; its message goes into ErrorMessage.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroups;

public class FetchGroupBrowserFailureAction : FailureActionBase
{
    public FetchGroupBrowserFailureAction(string errorMessage) : base(errorMessage)
    {
    }
}
