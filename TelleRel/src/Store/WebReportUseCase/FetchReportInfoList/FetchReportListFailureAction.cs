/*
 * Failure result of a folder list load; its message becomes ErrorMessage in state.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public class FetchReportListFailureAction : FailureActionBase
    {
        public FetchReportListFailureAction(string errorMessage)
            : base(errorMessage)
        {
        }
    }
}
