/*
 * Reports a failed favorites fetch; the message goes into HomeState.ErrorMessage.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports;

public class FetchFavoriteReportsFailureAction : FailureActionBase
{
    public FetchFavoriteReportsFailureAction(string errorMessage) : base(errorMessage)
    {
    }
}
