/*
 * Carries the fetched page of published reports in Result for the success reducer to store as
 * PublishedReports.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.HomeUseCase.FetchPublishedReports;

public class FetchPublishedReportsSuccessAction : SuccessActionBase<PaginatedList<WebReportBrowserDto>>
{
    public FetchPublishedReportsSuccessAction(PaginatedList<WebReportBrowserDto> result) : base(result)
    {
    }
}
