/*
 * Carries the paginated reports of the requested group, which the success reducer stores in
 * Reports unchanged.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

public class FetchGroupDetailsSuccessAction
{
    public PaginatedList<WebReportBrowserDto> Reports { get;  }

    public FetchGroupDetailsSuccessAction(PaginatedList<WebReportBrowserDto> reports)
    {
        Reports = reports;
    }
}
