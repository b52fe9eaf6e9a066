/*
 * Success action for group details; it carries the group's reports directly rather than through
 * SuccessActionBase.
 */
using NavSmartLib.Shared.Models.DTOs.WebFolders;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails
{
    public class FetchGroupDetailsSuccessAction
    {
        /// <summary>
        /// Paginated reports of the requested group, which the reducer puts into
        /// GroupBrowserState.Reports.
        /// </summary>
        public PaginatedList<WebReportBrowserDto> Reports { get; }
        public FetchGroupDetailsSuccessAction(PaginatedList<WebReportBrowserDto> reports)
        {
            Reports = reports;
        }
    }
}
