/*
 * Immutable group browser state holding two independent lists: the groups in BrowserData and one
 * group's reports in Reports. Each reducer rebuilds the state and passes through whichever list it
 * does not own.
 */
using TelleRel.Store.Base;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.GroupBrowserUseCase;

public class GroupBrowserState : StateBase
{
    public PaginatedList<GroupBrowserItemDto> BrowserData { get; }
    
    public PaginatedList<WebReportBrowserDto> Reports { get; }

    public GroupBrowserState(bool isLoading, string errorMessage, PaginatedList<GroupBrowserItemDto> groupBrowser, PaginatedList<WebReportBrowserDto> reports)
        : base(isLoading, errorMessage)
    {
        BrowserData = groupBrowser;
        Reports = reports;
    }

    /// <summary>
    /// Not loading, no error, both lists null.
    /// </summary>
    public static GroupBrowserState InitState() => new GroupBrowserState(false, null, null, null);
}
