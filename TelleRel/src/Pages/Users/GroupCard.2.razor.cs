/*
 * Renders a Blazor page for one group, taken from the route, showing a header, a grid of the
 * group's users and a grid of reports, all built by hand with RenderTreeBuilder. On initialization
 * it subscribes to the Fluxor GroupBrowserState store and dispatches two fetch actions. Each state
 * change copies the matching group and the report list into fields and asks for a re-render.
 * BuildRenderTree reads the loading and error flags from the store's current value, and otherwise
 * renders only the sections whose fields are non-null. Dispose removes the subscription.
 */
using System;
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
using TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

namespace TelleRel.Pages.Users
{
    /// <summary>
    /// The int constraint means a non-numeric last segment does not match this page.
    /// </summary>
    [Route("/authorization/groups/{GroupId:int}")]
    public class GroupCard : AuthorizedPageBase
    {
        /// <summary>
        /// Bound from the route; it is sent with the details fetch and also used to pick the group
        /// out of the browser list.
        /// </summary>
        [Parameter]
        public int GroupId { get; set; }

        #region [Inject]

        [Inject]
        public IDispatcher Dispatcher { get; set; }

        [Inject]
        public IState<GroupBrowserState> GroupBrowserState { get; set; }

        [Inject]
        public INavLocalizer L { get; set; }

        #endregion [Inject]

        /// <summary>
        /// Stays null until a state change finds an item whose Id equals GroupId; while null, the
        /// header and users grid are not rendered.
        /// </summary>
        protected NavSmartLib.Shared.Models.DTOs.GroupBrowserItemDto GroupInfo;

        protected List<WebReportBrowserDto> Reports;

        protected override async Task OnInitializedAsync()
        {
            // The handler is attached before dispatching so that state changes produced by these
            // two actions are not missed.
            GroupBrowserState.StateChanged += OnGroupStateChanged;
            Dispatcher.Dispatch(new FetchGroupBrowserAction());
            // Both fetches run; the handler rereads BrowserData and Reports on every change, so
            // the order in which results arrive does not matter.
            Dispatcher.Dispatch(new FetchGroupDetailsAction { GroupId = GroupId });
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Overwrites both fields on every change, so a later state with null BrowserData or
        /// Reports clears the matching section again.
        /// </summary>
        private void OnGroupStateChanged(object? sender, GroupBrowserState e)
        {
            GroupInfo = e.BrowserData?.Items.FirstOrDefault(f => f.Id == GroupId);
            Reports = e.Reports?.Items;
            // Needed because the event comes from the store rather than from a component event, so
            // Blazor would not re-render on its own.
            StateHasChanged();
        }

        /// <summary>
        /// Unsubscribing stops the store from calling StateHasChanged on a component that has been
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            GroupBrowserState.StateChanged -= OnGroupStateChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Flags are read from the live store value, while GroupInfo and Reports hold what the
            // last event copied.
            var state = GroupBrowserState.Value;

            // Loading wins over errors, and either state replaces the whole page with a single
            // message row.
            if (state.IsLoading)
            {
                RenderMessageRow(builder, 0, L["Common.Loading"]);
                return;
            }

            if (state.HasErrors)
            {
                // Starting at 10 keeps this row's sequence numbers (10–15) apart from the loading
                // row's (0–5); the localized text receives the error message as {0}.
                RenderMessageRow(builder, 10, string.Format(L["Common.Error"], state.ErrorMessage));
                return;
            }

            if (GroupInfo != null)
            {
                RenderGroupHeader(builder);
                RenderUsersGrid(builder);
            }

            // Checked separately from GroupInfo, so the reports grid can appear even when the
            // group was not found.
            if (Reports != null)
            {
                RenderReportsGrid(builder);
            }
        }

        /// <summary>
        /// Takes six consecutive sequence numbers from the given start, e.g. start 10 gives 10 to
        /// 15.
        /// </summary>
        private static void RenderMessageRow(RenderTreeBuilder builder, int sequence, object text)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "row");
            builder.OpenElement(sequence + 2, "div");
            builder.AddAttribute(sequence + 3, "class", "col");
            builder.OpenElement(sequence + 4, "p");
            builder.AddContent(sequence + 5, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Uses the fixed sequence numbers 20–40, placed between the message rows and the users
        /// grid (50 onward).
        /// </summary>
        private void RenderGroupHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col card card-body");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "d-flex");

            builder.OpenElement(26, "div");
            builder.OpenComponent<NavAvatar>(27);
            builder.AddAttribute(28, "Size", 72);
            builder.AddAttribute(29, "Source", (string)null);
            // The avatar shows the first character of the name, or nothing when the name is null
            // or empty; e.g. "Sales" gives "S".
            builder.AddAttribute(30, "Initials", string.IsNullOrEmpty(GroupInfo.Name) ? string.Empty : GroupInfo.Name.First().ToString());
            builder.AddAttribute(31, "AlternativeText", GroupInfo.Name ?? "");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", " d-flex flex-column ml-4");
            builder.OpenElement(34, "div");
            builder.OpenComponent<NavHeader>(35);
            builder.AddAttribute(36, "Text", GroupInfo.Name);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(37, "div");
            builder.OpenElement(38, "h6");
            // The icon is inserted as raw markup, while the count text that follows goes through
            // AddContent and is encoded.
            builder.AddMarkupContent(39, "<span class=\"oi oi-people pr-2\"></span>");
            builder.AddContent(40, string.Format(L["GroupCard.UserCount"], GroupInfo.UserCount));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Closes, in order, the d-flex container, the card column and the outer row.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderUsersGrid(RenderTreeBuilder builder)
        {
            // Renders into its own builder for each user, so its sequence numbers start again at 0
            // without clashing with the page's numbers.
            RenderFragment<UserBrowserItemDto> userTemplate = user => content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "d-flex justify-content-start align-items-center");
                content.OpenElement(2, "div");
                content.OpenComponent<NavAvatar>(3);
                content.AddAttribute(4, "Size", 28);
                content.AddAttribute(5, "Source", user.ProfilePhoto);
                content.AddAttribute(6, "Initials", user.FullName.First().ToString());
                content.AddAttribute(7, "AlternativeText", user.FullName);
                content.CloseComponent();
                content.CloseElement();
                content.OpenElement(8, "div");
                content.AddAttribute(9, "class", "ml-2");
                content.AddContent(10, user.FullName);
                content.CloseElement();
                content.CloseElement();
            };

            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "row mt-4");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col");
            builder.OpenComponent<NavDataGrid<UserBrowserItemDto>>(54);
            // Users is copied into a List, which satisfies the grid's IReadOnlyList type for
            // Items.
            builder.AddAttribute(55, "Items", (IReadOnlyList<UserBrowserItemDto>)GroupInfo.Users.ToList());
            builder.AddAttribute(56, "HeaderText", (string)L["UserBrowser.Grid.Title"]);
            // Four users per page, with filtering enabled and sorting disabled for this grid.
            builder.AddAttribute(57, "PageSize", 4);
            builder.AddAttribute(58, "AllowFiltering", true);
            builder.AddAttribute(59, "AllowSorting", false);
            builder.AddAttribute(60, "Columns", (RenderFragment)(columns =>
            {
                // Only the name column uses a custom template; the other three use the grid's
                // default type and stay unsortable.
                AddColumn(columns, "FullName", L["UserBrowser.Grid.Captions.FullName"], NavDataGridColumnType.Custom, displayTemplate: userTemplate);
                AddColumn<UserBrowserItemDto>(columns, "Groups", L["UserBrowser.Grid.Captions.Groups"]);
                AddColumn<UserBrowserItemDto>(columns, "EmailAddress", L["UserBrowser.Grid.Captions.EmailAddress"]);
                AddColumn<UserBrowserItemDto>(columns, "Type", L["UserBrowser.Grid.Captions.Type"]);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderReportsGrid(RenderTreeBuilder builder)
        {
            RenderFragment<WebReportBrowserDto> nameTemplate = context => content =>
            {
                // Builds a relative link from the report id, e.g. id 7 gives "reports/view/7".
                string link = $"reports/view/{context.Id}";
                content.OpenElement(0, "a");
                content.AddAttribute(1, "href", link);
                content.AddContent(2, context.Name);
                content.CloseElement();
            };

            RenderFragment<WebReportBrowserDto> folderTemplate = context => content =>
            {
                // A folder icon in raw markup, then the folder name as encoded text.
                content.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
                content.AddContent(1, context.FolderName);
            };

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "row mt-4");
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "col");
            builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(74);
            builder.AddAttribute(75, "HeaderText", (string)L["UserDetailsCard.ReportsGrid.Title"]);
            builder.AddAttribute(76, "Items", (IReadOnlyList<WebReportBrowserDto>)Reports);
            builder.AddAttribute(77, "PageSize", 4);
            builder.AddAttribute(78, "Columns", (RenderFragment)(columns =>
            {
                // Unlike the users grid, all four report columns are sortable; name and folder use
                // templates, and the two dates use the Date type.
                AddColumn(columns, "Name", L["Report.Grid.Captions.ReportName"], NavDataGridColumnType.Custom, true, nameTemplate);
                AddColumn<WebReportBrowserDto>(columns, "SyncDate", L["Report.Grid.Captions.SyncDate"], NavDataGridColumnType.Date, true);
                AddColumn<WebReportBrowserDto>(columns, "LastUpdDate", L["Report.Grid.Captions.LastUpdateDate"], NavDataGridColumnType.Date, true);
                AddColumn(columns, "FolderName", L["Report.Grid.Captions.FolderName"], NavDataGridColumnType.Custom, true, folderTemplate);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one column component inside a Columns fragment, where sequence numbers restart at
        /// 0. Every column is filterable. Type, Sortable and DisplayTemplate are added only when
        /// supplied, so the column's own defaults apply otherwise.
        /// </summary>
        private static void AddColumn<TItem>(RenderTreeBuilder builder, string field, string caption,
            NavDataGridColumnType? type = null, bool sortable = false, RenderFragment<TItem> displayTemplate = null)
        {
            builder.OpenComponent<NavDataGridColumn<TItem>>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "Caption", caption);
            if (type.HasValue)
            {
                builder.AddAttribute(3, "Type", type.Value);
            }
            builder.AddAttribute(4, "Filterable", true);
            if (sortable)
            {
                builder.AddAttribute(5, "Sortable", true);
            }
            if (displayTemplate != null)
            {
                builder.AddAttribute(6, "DisplayTemplate", displayTemplate);
            }
            builder.CloseComponent();
        }
    }
}
