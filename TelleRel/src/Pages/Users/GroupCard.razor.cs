/*
 * A Blazor page, routed by an integer group id, shows one group's summary card, its users and a
 * reports grid, all read from the Fluxor group browser state. On startup it subscribes to state
 * changes and dispatches two fetch actions. Each change copies the matching group and the report
 * list into fields and requests a render. BuildRenderTree draws a preloader while loading, an
 * error line on failure, and otherwise the parts whose data is present, each built by a helper
 * inside its own region. Dispose removes the subscription.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavAvatar;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Store.GroupBrowserUseCase;
using TelleRel.Store.GroupBrowserUseCase.FetchGroups;
using TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

namespace TelleRel.Pages.Users;

/// <summary>
/// The :int constraint means a non-numeric segment does not match this route, so GroupId always
/// holds a parsed integer.
/// </summary>
[Route("/authorization/groups/{GroupId:int}")]
public class GroupCard : AuthorizedPageBase
{
    /// <summary>
    /// Stays null until a state change finds a group with this id; while null, both the summary and
    /// the users grid are skipped.
    /// </summary>
    protected GroupBrowserItemDto GroupInfo;
    /// <summary>
    /// Taken as-is from the state; null until the state carries a report list, which hides the
    /// reports grid.
    /// </summary>
    protected List<WebReportBrowserDto> Reports;

    [Parameter]
    public int GroupId { get; set; }

    [Inject]
    public IDispatcher? Dispatcher { get; set; }

    [Inject]
    public IState<GroupBrowserState>? GroupBrowserState { get; set; }

    [Inject]
    public INavLocalizer L { get; set; }

    /// <summary>
    /// Subscribing before dispatching means the state changes raised by the two fetches reach
    /// OnGroupStateChanged.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        GroupBrowserState.StateChanged += OnGroupStateChanged;
        // The group shown is looked up by id in the full browser list, not read from the details
        // fetch.
        Dispatcher.Dispatch(new FetchGroupBrowserAction());
        Dispatcher.Dispatch(new FetchGroupDetailsAction { GroupId = GroupId });
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// The event is raised from outside the component's own lifecycle, so StateHasChanged is needed
    /// to queue a re-render with the new fields. FirstOrDefault gives null when no item matches.
    /// For example, items with ids 3 and 5 and a GroupId of 7 leave GroupInfo null.
    /// </summary>
    private void OnGroupStateChanged(object sender, EventArgs args)
    {
        var state = GroupBrowserState.Value;
        GroupInfo = state.BrowserData?.Items.FirstOrDefault(f=>f.Id == GroupId);
        Reports = state.Reports?.Items;
        StateHasChanged();
    }

    /// <summary>
    /// Unhooking the handler stops the state from keeping the disposed page alive and calling
    /// StateHasChanged on it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        GroupBrowserState.StateChanged -= OnGroupStateChanged;
    }

    /// <summary>
    /// Loading is checked before errors, and errors before content, so only one early branch
    /// renders. GroupInfo and Reports are checked separately, so the reports grid can appear
    /// without the group card.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var state = GroupBrowserState.Value;

        if (state.IsLoading)
        {
            // The two early branches use distinct literal sequence numbers (0–4 and 5–10), which
            // keeps render-tree diffing stable between frames.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            builder.OpenComponent<NavPreloader>(4);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        if (state.HasErrors)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col");
            builder.OpenElement(9, "p");
            // The localized text is used as a format string, with ErrorMessage filling its {0}
            // placeholder.
            builder.AddContent(10, string.Format(L["Common.Error"], state.ErrorMessage));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        if (GroupInfo != null)
        {
            // Each region gives its helper a separate sequence-number space, so the helpers can
            // restart at 0 without clashing with 11–13 here.
            builder.OpenRegion(11);
            RenderGroupSummary(builder);
            builder.CloseRegion();

            builder.OpenRegion(12);
            RenderUsersGrid(builder);
            builder.CloseRegion();
        }

        if (Reports != null)
        {
            builder.OpenRegion(13);
            RenderReportsGrid(builder);
            builder.CloseRegion();
        }
    }

    /// <summary>
    /// This runs only when GroupInfo is non-null, which is guarded in BuildRenderTree. The avatar
    /// gets no image source, so it shows initials instead. A group named "Sales" shows "S".
    /// </summary>
    private void RenderGroupSummary(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col card card-body");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex");

        builder.OpenElement(6, "div");
        builder.OpenComponent<NavAvatar>(7);
        builder.AddAttribute(8, "Size", 72);
        builder.AddAttribute(9, "Source", (string)null);
        // First() throws on an empty string, so a null or empty name gets empty initials.
        builder.AddAttribute(10, "Initials", string.IsNullOrEmpty(GroupInfo.Name) ? "" : GroupInfo.Name.First().ToString());
        builder.AddAttribute(11, "AlternativeText", GroupInfo.Name ?? "");
        builder.CloseComponent();
        builder.CloseElement();

        // This literal whitespace reproduces the spacing between the avatar and text blocks.
        builder.AddMarkupContent(12, "\r\n                    ");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", " d-flex flex-column ml-4");
        builder.OpenElement(15, "div");
        builder.OpenComponent<NavHeader>(16);
        builder.AddAttribute(17, "Text", GroupInfo.Name);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(18, "\r\n                        ");
        builder.OpenElement(19, "div");
        builder.OpenElement(20, "h6");
        builder.AddMarkupContent(21, "<span class=\"oi oi-people pr-2\"></span>");
        // The group's user count fills the placeholder in the localized template.
        builder.AddContent(22, string.Format(L["GroupCard.UserCount"], GroupInfo.UserCount));
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The group's users are copied to a new list on every render. The grid shows four rows per
    /// page, with filtering on and sorting off. Only the FullName column has a custom cell
    /// template.
    /// </summary>
    private void RenderUsersGrid(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-4");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");
        builder.OpenComponent<NavDataGrid<UserBrowserItemDto>>(4);
        builder.AddAttribute(5, "Items", GroupInfo.Users.ToList());
        builder.AddAttribute(6, "HeaderText", L["UserBrowser.Grid.Title"]);
        builder.AddAttribute(7, "PageSize", 4);
        builder.AddAttribute(8, "AllowFiltering", true);
        builder.AddAttribute(9, "AllowSorting", false);
        builder.AddAttribute(10, "Columns", (RenderFragment)(columns =>
        {
            AddColumn<UserBrowserItemDto>(columns, 0, "FullName", L["UserBrowser.Grid.Captions.FullName"],
                NavDataGridColumnType.Custom, null, RenderUserCell);
            AddColumn<UserBrowserItemDto>(columns, 1, "Groups", L["UserBrowser.Grid.Captions.Groups"]);
            AddColumn<UserBrowserItemDto>(columns, 2, "EmailAddress", L["UserBrowser.Grid.Captions.EmailAddress"]);
            AddColumn<UserBrowserItemDto>(columns, 3, "Type", L["UserBrowser.Grid.Captions.Type"]);
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Each user cell shows a small avatar, using the profile photo and the first letter of
    /// FullName, followed by the name as text.
    /// </summary>
    private static RenderFragment RenderUserCell(UserBrowserItemDto user) => cell =>
    {
        cell.OpenElement(0, "div");
        cell.AddAttribute(1, "class", "d-flex justify-content-start align-items-center");
        cell.OpenElement(2, "div");
        cell.OpenComponent<NavAvatar>(3);
        cell.AddAttribute(4, "Size", 28);
        cell.AddAttribute(5, "Source", user.ProfilePhoto);
        cell.AddAttribute(6, "Initials", user.FullName.First().ToString());
        cell.AddAttribute(7, "AlternativeText", user.FullName);
        cell.CloseComponent();
        cell.CloseElement();
        cell.AddMarkupContent(8, "\r\n                                    ");
        cell.OpenElement(9, "div");
        cell.AddAttribute(10, "class", "ml-2");
        cell.AddContent(11, user.FullName);
        cell.CloseElement();
        cell.CloseElement();
    };

    /// <summary>
    /// All four report columns are marked sortable. AllowFiltering is not set here, but every
    /// column is still made filterable by AddColumn.
    /// </summary>
    private void RenderReportsGrid(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row mt-4");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");
        builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(4);
        builder.AddAttribute(5, "HeaderText", L["UserDetailsCard.ReportsGrid.Title"]);
        builder.AddAttribute(6, "Items", Reports);
        builder.AddAttribute(7, "PageSize", 4);
        builder.AddAttribute(8, "Columns", (RenderFragment)(columns =>
        {
            AddColumn<WebReportBrowserDto>(columns, 0, "Name", L["Report.Grid.Captions.ReportName"],
                NavDataGridColumnType.Custom, true, RenderReportLinkCell);
            AddColumn<WebReportBrowserDto>(columns, 1, "SyncDate", L["Report.Grid.Captions.SyncDate"],
                NavDataGridColumnType.Date, true);
            AddColumn<WebReportBrowserDto>(columns, 2, "LastUpdDate", L["Report.Grid.Captions.LastUpdateDate"],
                NavDataGridColumnType.Date, true);
            AddColumn<WebReportBrowserDto>(columns, 3, "FolderName", L["Report.Grid.Captions.FolderName"],
                NavDataGridColumnType.Custom, true, RenderFolderCell);
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The link is relative. A report with Id 42 gets href "reports/view/42", which resolves
    /// against the page's base URI.
    /// </summary>
    private static RenderFragment RenderReportLinkCell(WebReportBrowserDto context) => cell =>
    {
        cell.OpenElement(0, "a");
        cell.AddAttribute(1, "href", $"reports/view/{context.Id}");
        cell.AddContent(2, context.Name);
        cell.CloseElement();
    };

    /// <summary>
    /// The folder icon is written as raw markup, while the folder name goes through AddContent and
    /// is therefore HTML-encoded.
    /// </summary>
    private static RenderFragment RenderFolderCell(WebReportBrowserDto context) => cell =>
    {
        cell.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
        cell.AddContent(1, context.FolderName);
    };

    /// <summary>
    /// Each column is wrapped in a region keyed by the caller's sequence, so the inner numbers 0–6
    /// can repeat across columns. Type, Sortable and DisplayTemplate are only set when supplied,
    /// which leaves the column component's own defaults in place. Filterable is always set to true.
    /// </summary>
    private static void AddColumn<TItem>(RenderTreeBuilder builder, int sequence, string field, string caption,
        NavDataGridColumnType? type = null, bool? sortable = null, RenderFragment<TItem> displayTemplate = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<NavDataGridColumn<TItem>>(0);
        builder.AddAttribute(1, "Field", field);
        builder.AddAttribute(2, "Caption", caption);
        if (type.HasValue)
            builder.AddAttribute(3, "Type", type.Value);
        builder.AddAttribute(4, "Filterable", true);
        if (sortable.HasValue)
            builder.AddAttribute(5, "Sortable", sortable.Value);
        if (displayTemplate != null)
            builder.AddAttribute(6, "DisplayTemplate", displayTemplate);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
