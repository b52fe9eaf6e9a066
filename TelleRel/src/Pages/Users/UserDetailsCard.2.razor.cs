/*
 * Shows one user's profile card and a grid of authorized reports at /authorization/users/{UserId},
 * with the render tree built in code rather than markup. Each parameter set re-subscribes to three
 * Fluxor states and dispatches fetches; results come back only through the StateChanged handlers,
 * which copy them into fields and request a render. The grid's star button dispatches a favorite
 * toggle, and its info button dispatches a modal fetch whose result arrives through the modal
 * state. Dispose detaches the handlers attached here.
 */
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Store.ModalUseCase.FetchModalData;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavAvatar;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Shared.Components.Popups.InfoModal;
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Store.HomeUseCase;
using TelleRel.Store.HomeUseCase.ChangeReportFavorite;
using TelleRel.Store.HomeUseCase.FetchAuthorizedReports;
using TelleRel.Store.HomeUseCase.FetchFavoriteReports;
using TelleRel.Store.ModalUseCase;
using Fluxor;
using TelleRel.Store.UserBrowserUseCase;
using TelleRel.Store.UserBrowserUseCase.FetchUserDetails;
using TelleRel.Store.UserUseCase;
using MiriTec.Shared.Configuration;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Pages.Users
{
    [Route("/authorization/users/{UserId:int}")]
    public class UserDetailsCard : AuthorizedPageBase
    {
        [Inject]
        public INavLocalizer L { get; set; }

        [Inject]
        public IDispatcher Dispatcher { get; set; }

        [Inject]
        public IState<UserBrowserState> UserBrowserState { get; set; }

        [Inject]
        public IState<UserState> UserState { get; set; }

        [Inject]
        public IState<HomeState> HomeState { get; set; }

        [Inject]
        public IState<ModalState> ModalState { get; set; }

        [Inject]
        public INavigatorConfiguration NavConfig { get; set; }

        protected override async Task OnParametersSetAsync()
        {
            // Handlers are detached before being attached on every parameter set, so a change of
            // UserId on the same component keeps a single copy of each.
            UserBrowserState.StateChanged -= OnUserBrowserStateChanged;
            HomeState.StateChanged -= OnWebReportStateChanged;
            ModalState.StateChanged -= OnModalStateChanged;
            UserBrowserState.StateChanged += OnUserBrowserStateChanged;
            HomeState.StateChanged += OnWebReportStateChanged;
            ModalState.StateChanged += OnModalStateChanged;

            // These fetches run on every parameter set, including when UserId changes on the same
            // component, and their results arrive later through the handlers above.
            Dispatcher.Dispatch(new FetchUserDetailsAction { UserId = UserId });
            Dispatcher.Dispatch(new FetchAuthorizedReportsAction());
            Dispatcher.Dispatch(new FetchFavoriteReportsAction());

            await base.OnParametersSetAsync();
        }

        [Parameter]
        public int UserId { get; set; }

        /// <summary>
        /// Null until the user browser state delivers a profile; BuildRenderTree skips the profile
        /// card while it is null.
        /// </summary>
        protected UserProfileDto ProfileInfo;

        /// <summary>
        /// Set only from HomeState.AuthorizedReports; while null, neither the grid nor the info
        /// modal is rendered.
        /// </summary>
        protected PaginatedList<WebReportBrowserDto> Reports;

        protected void OnWebReportStateChanged(object sender, HomeState state)
        {
            // Runs on any HomeState change and always takes the authorized list, not the favorites
            // list, as grid data.
            Reports = state.AuthorizedReports;
            // A store event is not a component event, so the component would not re-render unless
            // asked here.
            StateHasChanged();
        }

        private void OnUserBrowserStateChanged(object sender, UserBrowserState e)
        {
            ProfileInfo = e.Profile;

            // HeaderText is recomputed only when a profile exists; otherwise the previous title is
            // kept.
            if (!(ProfileInfo is null))
            {
                // Compares the signed-in user with the shown profile: if both ids are 7, the grid
                // gets the current-user title, otherwise the general one.
                HeaderText = UserState.Value.User.Id == e.Profile.Id
                    ? L["UserDetailsCard.ReportsGrid.CurrentUserTitle"]
                    : L["UserDetailsCard.ReportsGrid.Title"];
            }

            StateHasChanged();
        }

        private void OnModalStateChanged(object sender, ModalState state)
        {
            // A null ModalData stays null and removes the modal; a non-null value must be a
            // WebReportInfoDto or the cast throws.
            ReportInfoModalData = (WebReportInfoDto)state.ModalData;
            StateHasChanged();
        }

        protected void HandleFavoriteButtonClick(WebReportBrowserDto report)
        {
            // Hiding and clearing the modal first means no report details stay on screen while the
            // favorite flag changes.
            IsReportInfoModalVisible = false;
            ReportInfoModalData = null;

            // Sends the inverse of the row's flag: a report with Favorite true dispatches false.
            Dispatcher.Dispatch(new ChangeReportFavoriteAction(report.Id, !report.Favorite));
        }

        protected WebReportInfoDto ReportInfoModalData;
        /// <summary>
        /// Passed to InfoModal as Visible; the modal itself exists in the tree only while
        /// ReportInfoModalData is non-null.
        /// </summary>
        protected bool IsReportInfoModalVisible;

        protected void HandleInfoButtonClick(WebReportBrowserDto report)
        {
            // The flag is set at once, but the modal appears only after ModalState delivers data
            // through OnModalStateChanged.
            IsReportInfoModalVisible = true;
            Dispatcher.Dispatch(new FetchModalDataAction
            {
                ObjectId   = report.Id,
                ObjectType = typeof(WebReportBrowserDto)
            });
        }

        /// <summary>
        /// Null until a profile has arrived, so the grid header is empty before then.
        /// </summary>
        protected string HeaderText;

        protected override void Dispose(bool disposing)
        {
            // Removes the same three handlers added in OnParametersSetAsync, so the stores stop
            // calling into the disposed component.
            base.Dispose(disposing);
            UserBrowserState.StateChanged -= OnUserBrowserStateChanged;
            HomeState.StateChanged -= OnWebReportStateChanged;
            ModalState.StateChanged -= OnModalStateChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Loading wins over error and error over content; only the user browser state gates
            // this, so the report grid also waits for the user fetch.
            if (UserBrowserState.Value.IsLoading)
            {
                // Each region starts its own sequence numbering, which lets the helper methods
                // reuse numbers from 0 without clashing.
                builder.OpenRegion(0);
                RenderMessageRow(builder, L["Common.Loading"]);
                builder.CloseRegion();
            }
            else if (UserBrowserState.Value.HasErrors)
            {
                builder.OpenRegion(1);
                RenderMessageRow(builder, string.Format(L["Common.Error"], UserBrowserState.Value.ErrorMessage));
                builder.CloseRegion();
            }
            else
            {
                // The profile and the report grid render independently; either may be absent while
                // the other shows.
                if (!(ProfileInfo is null))
                {
                    builder.OpenRegion(2);
                    RenderProfile(builder);
                    builder.CloseRegion();
                }

                if (!(Reports is null))
                {
                    builder.OpenRegion(3);
                    RenderReports(builder);
                    builder.CloseRegion();

                    // Nested under the reports check, so the info modal can appear only while grid
                    // data exists.
                    if (!(ReportInfoModalData is null))
                    {
                        builder.OpenComponent<InfoModal>(4);
                        builder.AddAttribute(5, "Visible", IsReportInfoModalVisible);
                        builder.AddAttribute(6, "Data", ReportInfoModalData);
                        builder.CloseComponent();
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the loading and error branches; it reads only its parameters, hence static.
        /// </summary>
        private static void RenderMessageRow(RenderTreeBuilder builder, string message)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            builder.OpenElement(4, "p");
            builder.AddContent(5, message);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderProfile(RenderTreeBuilder builder)
        {
            // FirstName "First" and LastName "Last" give "First Last"; a null part concatenates as
            // empty, leaving only the space and the other name.
            var fullName = ProfileInfo.FirstName + " " + ProfileInfo.LastName;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col card card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex");

            builder.OpenElement(6, "div");
            builder.OpenComponent<NavAvatar>(7);
            builder.AddAttribute(8, "Size", 72);
            builder.AddAttribute(9, "Source", ProfileInfo.ProfilePhoto);
            // The avatar initial is the first character of FirstName, so "Xyz" gives "X"; a null
            // or whitespace name gives an empty string.
            builder.AddAttribute(10, "Initials", string.IsNullOrWhiteSpace(ProfileInfo.FirstName)
                ? string.Empty
                : ProfileInfo.FirstName.First().ToString());
            builder.AddAttribute(11, "AlternativeText", fullName);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", " d-flex flex-column ml-4");

            builder.OpenElement(14, "div");
            builder.OpenComponent<NavHeader>(15);
            builder.AddAttribute(16, "Text", fullName);
            builder.CloseComponent();
            builder.CloseElement();

            // The firm title line is added only when the configured ERP type is Logo.
            if (NavConfig.ErpType == ErpType.Logo)
            {
                builder.OpenElement(17, "div");
                builder.OpenElement(18, "h6");
                builder.AddContent(19, ProfileInfo.FirmTitle);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(20, "div");
            builder.OpenElement(21, "h6");
            // AddMarkupContent inserts raw HTML for the icon, while AddContent below HTML-encodes
            // the email text.
            builder.AddMarkupContent(22, "<span class=\"oi oi-envelope-closed pr-2\"></span>");
            builder.AddContent(23, ProfileInfo.EmailAddress);
            builder.CloseElement();
            builder.CloseElement();

            // Closes the four still-open elements innermost first: the flex column, the d-flex
            // row, the card column, then the outer row.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderReports(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(4);
            builder.AddAttribute(5, "HeaderText", HeaderText);
            // The grid receives only Items of the PaginatedList and is told to page them 5 rows at
            // a time.
            builder.AddAttribute(6, "Items", Reports.Items);
            builder.AddAttribute(7, "PageSize", 5);
            // Columns are handed over as a fragment, so the grid decides when RenderReportColumns
            // runs.
            builder.AddAttribute(8, "Columns", new RenderFragment(RenderReportColumns));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderReportColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(0);
            builder.AddAttribute(1, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(2, "Width", (int?)35);
            builder.AddAttribute(3, "DisplayTemplate", new RenderFragment<WebReportBrowserDto>(RenderFavoriteButton));
            builder.CloseComponent();

            // Regions keep RenderFieldColumn's own sequence numbers 0 to 6 separate from this
            // method's numbers.
            builder.OpenRegion(4);
            RenderFieldColumn(builder, "Name", L["Report.Grid.Captions.ReportName"], NavDataGridColumnType.Custom, RenderReportLink);
            builder.CloseRegion();

            builder.OpenRegion(5);
            // A null template makes RenderFieldColumn skip DisplayTemplate, leaving the grid's
            // date rendering in place.
            RenderFieldColumn(builder, "SyncDate", L["Report.Grid.Captions.SyncDate"], NavDataGridColumnType.Date, null);
            builder.CloseRegion();

            builder.OpenRegion(6);
            RenderFieldColumn(builder, "LastUpdDate", L["Report.Grid.Captions.LastUpdateDate"], NavDataGridColumnType.Date, null);
            builder.CloseRegion();

            builder.OpenRegion(7);
            RenderFieldColumn(builder, "FolderName", L["Report.Grid.Captions.FolderName"], NavDataGridColumnType.Custom, RenderFolderName);
            builder.CloseRegion();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(8);
            builder.AddAttribute(9, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(10, "Width", (int?)35);
            builder.AddAttribute(11, "DisplayTemplate", new RenderFragment<WebReportBrowserDto>(RenderInfoButton));
            builder.CloseComponent();
        }

        private static void RenderFieldColumn(RenderTreeBuilder builder, string field, string caption,
            NavDataGridColumnType type, RenderFragment<WebReportBrowserDto> displayTemplate)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "Caption", caption);
            builder.AddAttribute(3, "Type", type);
            builder.AddAttribute(4, "Filterable", true);
            builder.AddAttribute(5, "Sortable", true);

            // The attribute is added only for a non-null template, so plain fields keep the
            // column's default display.
            if (displayTemplate != null)
            {
                builder.AddAttribute(6, "DisplayTemplate", displayTemplate);
            }

            builder.CloseComponent();
        }

        private RenderFragment RenderFavoriteButton(WebReportBrowserDto report) => builder =>
        {
            builder.OpenComponent<DxButton>(0);
            // A favorite shows a Secondary button with the filled star; other reports show a
            // Primary button with the iconUnFavorite class.
            builder.AddAttribute(1, "RenderStyle", report.Favorite ? ButtonRenderStyle.Secondary : ButtonRenderStyle.Primary);
            builder.AddAttribute(2, "IconPosition", ButtonIconPosition.AfterText);
            builder.AddAttribute(3, "IconCssClass", report.Favorite ? "oi oi-star" : "iconUnFavorite");
            // The lambda captures this row's report, so each button toggles only its own row.
            builder.AddAttribute(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
            builder.CloseComponent();
        };

        private static RenderFragment RenderReportLink(WebReportBrowserDto context) => builder =>
        {
            builder.OpenElement(0, "a");
            // Builds a relative link, for example Id 12 gives "reports/view/12", resolved against
            // the page's base address.
            builder.AddAttribute(1, "href", $"reports/view/{context.Id}");
            builder.AddContent(2, context.Name);
            builder.CloseElement();
        };

        private static RenderFragment RenderFolderName(WebReportBrowserDto context) => builder =>
        {
            // The trailing space separates the folder icon from the folder name added next.
            builder.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
            builder.AddContent(1, context.FolderName);
        };

        private RenderFragment RenderInfoButton(WebReportBrowserDto report) => builder =>
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddAttribute(1, "RenderStyle", ButtonRenderStyle.None);
            builder.AddAttribute(2, "Title", L["Report.InfoButtonTitle"]);
            builder.AddAttribute(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
            // The child content ignores the fragment argument it receives and emits only the info
            // icon span.
            builder.AddAttribute(4, "ChildContent", new RenderFragment<RenderFragment>(infoButton => content =>
                content.AddMarkupContent(0, "<span class=\"le-info\"></span>")));
            builder.CloseComponent();
        };
    }
}
