/*
 * Reports a failed fetch of a group's reports; its message goes into
 * GroupBrowserState.ErrorMessage.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

public class FetchGroupDetailsFailureAction : FailureActionBase
{
    public FetchGroupDetailsFailureAction(string errorMessage) : base(errorMessage)
    {
    }
}
