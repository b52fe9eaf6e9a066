/*
 * Carries the paginated published reports as SuccessActionBase's Result, which the success reducer
 * copies into HomeState.PublishedReports.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchPublishedReports
{
    public class FetchPublishedReportsSuccessAction :
        SuccessActionBase<PaginatedList<WebReportBrowserDto>>
    {
        public FetchPublishedReportsSuccessAction(PaginatedList<WebReportBrowserDto> result) : base(result)
        {
        }
    }
}
