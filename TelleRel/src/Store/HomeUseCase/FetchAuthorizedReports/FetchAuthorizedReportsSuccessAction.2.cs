/*
 * Success action for the authorized reports fetch; it carries the page directly rather than
 * through SuccessActionBase.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports
{
    public class FetchAuthorizedReportsSuccessAction
    {
        /// <summary>
        /// Paginated authorized reports, which the success reducer stores in HomeState.
        /// </summary>
        public PaginatedList<WebReportBrowserDto> AuthorizedReports { get; }

        public FetchAuthorizedReportsSuccessAction(PaginatedList<WebReportBrowserDto> authorizedReports)
        {
            AuthorizedReports = authorizedReports;
        }
    }
}
