/*
 * Failure result of a report load; the reducer stores its message as ErrorMessage.
 */
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public class FetchReportInfoFailureAction : FailureActionBase
    {
        public FetchReportInfoFailureAction(string errorMessage)
            : base(errorMessage)
        {
        }
    }
}
