/*
 * Reports a failed fetch of authorized reports; the message goes into HomeState.ErrorMessage.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports;

public class FetchAuthorizedReportsFailureAction : FailureActionBase
{
    public FetchAuthorizedReportsFailureAction(string errorMessage) : base(errorMessage)
    {
    }
}
