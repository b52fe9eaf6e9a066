/*
 * Immutable state for the group browser: the group list page and the report list page of the
 * chosen group, plus loading and error from StateBase.
 */
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base;

namespace TelleRel.Store.GroupBrowserUseCase
{
    public class GroupBrowserState : StateBase
    {
        /// <summary>
        /// Filled from the groupBrowser constructor argument.
        /// </summary>
        public PaginatedList<GroupBrowserItemDto> BrowserData { get; }
        public PaginatedList<WebReportBrowserDto> Reports { get; }
        public GroupBrowserState(bool isLoading,
            string errorMessage,
            PaginatedList<GroupBrowserItemDto> groupBrowser,
            PaginatedList<WebReportBrowserDto> reports)
        : base(isLoading, errorMessage)
        {
            BrowserData = groupBrowser;
            Reports = reports;
        }

        /// <summary>
        /// Not loading, with no error, no groups and no reports.
        /// </summary>
        public static GroupBrowserState InitState()
            => new(false, null, null, null);
    }
}
