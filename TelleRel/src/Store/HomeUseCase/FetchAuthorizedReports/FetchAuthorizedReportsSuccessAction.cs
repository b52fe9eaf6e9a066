/*
 * Carries the fetched page of authorized reports, which the success reducer stores in
 * HomeState.AuthorizedReports unchanged.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports;

public class FetchAuthorizedReportsSuccessAction
{
    public PaginatedList<WebReportBrowserDto> AuthorizedReports { get; }

    public FetchAuthorizedReportsSuccessAction(PaginatedList<WebReportBrowserDto> authorizedReports)
    {
        AuthorizedReports = authorizedReports;
    }
}
