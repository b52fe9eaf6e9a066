/*
 * Renders the detail page for the user whose id is in the route: a profile card and a grid of that
 * user's authorized reports, with favorite toggling and an info popup. Each parameter set
 * subscribes to three Fluxor states and dispatches fetches for the profile, authorized reports and
 * favorites. The state-change handlers copy results into fields and request a re-render.
 * BuildRenderTree builds the markup by hand from those fields. Button clicks dispatch further
 * actions whose results arrive through the same handlers. Dispose removes the subscriptions.
 */
using System;
using System.Linq;
using TelleRel.Store.HomeUseCase;
using TelleRel.Store.HomeUseCase.ChangeReportFavorite;
using TelleRel.Store.HomeUseCase.FetchAuthorizedReports;
using TelleRel.Store.HomeUseCase.FetchFavoriteReports;
using TelleRel.Store.ModalUseCase;
using TelleRel.Store.ModalUseCase.FetchModalData;
using TelleRel.Store.UserBrowserUseCase;
using TelleRel.Store.UserBrowserUseCase.FetchUserDetails;
using TelleRel.Store.UserUseCase;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavAvatar;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Shared.Components.Popups.InfoModal;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MiriTec.Shared.Configuration;
using DevExpress.Blazor;
using Fluxor;

namespace TelleRel.Pages.Users
{
    [Route("/authorization/users/{UserId:int}")]
    public class UserDetailsCard : AuthorizedPageBase
    {

        #region Properties

        /// <summary>
        /// Set from UserBrowserState; when null the profile card is not rendered.
        /// </summary>
        protected UserProfileDto ProfileInfo;
        protected PaginatedList<WebReportBrowserDto> Reports;

        protected WebReportInfoDto ReportInfoModalData;
        /// <summary>
        /// Controls the modal's Visible parameter; the modal itself is rendered only once
        /// ReportInfoModalData is non-null.
        /// </summary>
        protected bool IsReportInfoModalVisible;

        /// <summary>
        /// Chosen in OnUserBrowserStateChanged and used as the reports grid header.
        /// </summary>
        protected string HeaderText;


        [Parameter]
        public int UserId { get; set; }

        #endregion


        #region Fields & Services

        [Inject] public INavLocalizer L { get; set; }
        [Inject] public IDispatcher Dispatcher { get; set; }

        [Inject] public IState<UserBrowserState> UserBrowserState { get; set; }
        [Inject] public IState<UserState> UserState { get; set; }
        [Inject] public IState<HomeState> HomeState { get; set; }
        [Inject] public IState<ModalState> ModalState { get; set; }

        [Inject] public INavigatorConfiguration NavConfig { get; set; }
        #endregion


        #region Life cycle

        /// <summary>
        /// Runs again whenever UserId changes, so both subscriptions and fetches repeat for the new
        /// user.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Removing each handler before adding it keeps exactly one subscription per handler
            // however often parameters are set; adding alone would attach duplicates that each
            // call StateHasChanged.
            UserBrowserState.StateChanged -= OnUserBrowserStateChanged;
            HomeState.StateChanged -= OnWebReportStateChanged;
            ModalState.StateChanged -= OnModalStateChanged;
            UserBrowserState.StateChanged += OnUserBrowserStateChanged;
            HomeState.StateChanged += OnWebReportStateChanged;
            ModalState.StateChanged += OnModalStateChanged;

            // Dispatched after subscribing so the handlers see the resulting state changes.
            Dispatcher.Dispatch(new FetchUserDetailsAction() { UserId = UserId });
            Dispatcher.Dispatch(new FetchAuthorizedReportsAction { UserId = UserId });
            Dispatcher.Dispatch(new FetchFavoriteReportsAction());

            await base.OnParametersSetAsync();
        }

        /// <summary>
        /// Takes only the authorized reports from HomeState; other changes in that state simply
        /// re-render with the same list.
        /// </summary>
        protected void OnWebReportStateChanged(object sender, EventArgs args)
        {
            var state = HomeState.Value;
            Reports = state.AuthorizedReports;
            StateHasChanged();
        }

        private void OnUserBrowserStateChanged(object sender, EventArgs args)
        {
            var state = UserBrowserState.Value;
            ProfileInfo = state.Profile;
            // Compares the logged-in user's id with the shown profile: with user 7 viewing
            // /authorization/users/7 the current-user title is used, otherwise the general title.
            if (ProfileInfo != null)
                HeaderText = UserState.Value.User.Id == state.Profile.Id ?
                                L["UserDetailsCard.ReportsGrid.CurrentUserTitle"] : L["UserDetailsCard.ReportsGrid.Title"];
            StateHasChanged();
        }

        private void OnModalStateChanged(object sender, EventArgs args)
        {
            var state = ModalState.Value;
            // A null ModalData becomes a null field, which keeps the modal out of the render tree.
            ReportInfoModalData = (WebReportInfoDto)state.ModalData;
            StateHasChanged();
        }
        #endregion


        #region UI events

        /// <summary>
        /// Closes and clears any open info modal, then asks for the opposite favorite flag; a
        /// report with Favorite true dispatches false.
        /// </summary>
        protected void HandleFavoriteButtonClick(WebReportBrowserDto report)
        {
            IsReportInfoModalVisible = false;
            ReportInfoModalData = null;
            Dispatcher.Dispatch(new ChangeReportFavoriteAction(report.Id, !report.Favorite));
        }
        protected void HandleInfoButtonClick(WebReportBrowserDto report)
        {
            // The modal shows only after FetchModalDataAction fills ModalState and
            // OnModalStateChanged sets ReportInfoModalData.
            IsReportInfoModalVisible = true;
            Dispatcher.Dispatch(new FetchModalDataAction()
            {
                ObjectId = report.Id,
                ObjectType = typeof(WebReportBrowserDto)
            });
        }

        #endregion


        #region Rendering

        /// <summary>
        /// Only UserBrowserState's loading and error flags gate the page; profile and reports are
        /// then rendered independently, each only if its field is set.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var browserState = UserBrowserState.Value;

            // While the profile is loading only the preloader is emitted, hiding any reports
            // already received.
            if (browserState.IsLoading)
            {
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

            // The error message is inserted into the localized "Common.Error" format string via
            // string.Format.
            if (browserState.HasErrors)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "row");
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "col");
                builder.OpenElement(9, "p");
                builder.AddContent(10, string.Format(L["Common.Error"], browserState.ErrorMessage));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            if (ProfileInfo != null)
                RenderProfile(builder);

            if (Reports != null)
                RenderReports(builder);
        }

        /// <summary>
        /// Four nested elements are opened here (row, card column, flex row, text column) and
        /// closed by the four CloseElement calls at the end.
        /// </summary>
        private void RenderProfile(RenderTreeBuilder builder)
        {
            // With FirstName "Ada" and LastName "Lovelace" this gives "Ada Lovelace" and initials
            // "A"; a blank first name gives empty initials.
            var fullName = ProfileInfo.FirstName + " " + ProfileInfo.LastName;
            var initials = string.IsNullOrWhiteSpace(ProfileInfo.FirstName)
                ? string.Empty
                : ProfileInfo.FirstName.First().ToString();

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
            builder.AddAttribute(10, "Initials", initials);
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

            // The firm title line is emitted only when the configuration's ErpType is
            // ErpType.Logo.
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
            builder.AddMarkupContent(22, "<span class=\"oi oi-envelope-closed pr-2\"></span>");
            builder.AddContent(23, ProfileInfo.EmailAddress);
            builder.CloseElement();
            builder.CloseElement();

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
            // The explicit casts make the attribute values match the grid's parameter types;
            // RenderReportColumns is passed as the fragment that declares the grid's columns.
            builder.AddAttribute(6, "Items", (IReadOnlyList<WebReportBrowserDto>)Reports.Items);
            builder.AddAttribute(7, "PageSize", 5);
            builder.AddAttribute(8, "Columns", (RenderFragment)RenderReportColumns);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Sits outside the grid row, so a report's info can be shown over the grid while
            // IsReportInfoModalVisible decides its visibility.
            if (ReportInfoModalData != null)
            {
                builder.OpenComponent<InfoModal>(9);
                builder.AddAttribute(10, "Visible", IsReportInfoModalVisible);
                builder.AddAttribute(11, "Data", (InfoBaseDto)ReportInfoModalData);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Declares six columns in order: favorite toggle, name link, sync date, last update date,
        /// folder name and info button.
        /// </summary>
        private void RenderReportColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(0);
            builder.AddAttribute(1, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(2, "Width", (int?)35);
            builder.AddAttribute(3, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => b =>
            {
                b.OpenComponent<DxButton>(0);
                // Favorites get the Secondary style with a star icon; others get Primary with the
                // iconUnFavorite class.
                b.AddAttribute(1, "RenderStyle", report.Favorite ? ButtonRenderStyle.Secondary : ButtonRenderStyle.Primary);
                b.AddAttribute(2, "IconPosition", ButtonIconPosition.AfterText);
                b.AddAttribute(3, "IconCssClass", report.Favorite ? "oi oi-star" : "iconUnFavorite");
                // Creating the callback with this as receiver lets the component re-render after
                // the click; the lambda captures the row's report.
                b.AddAttribute(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
                b.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(4);
            builder.AddAttribute(5, "Field", "Name");
            builder.AddAttribute(6, "Caption", L["Report.Grid.Captions.ReportName"]);
            builder.AddAttribute(7, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(8, "Filterable", true);
            builder.AddAttribute(9, "Sortable", true);
            builder.AddAttribute(10, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => b =>
            {
                b.OpenElement(0, "a");
                // Relative link, so a report with Id 42 links to "reports/view/42" resolved
                // against the page's base address.
                b.AddAttribute(1, "href", $"reports/view/{context.Id}");
                b.AddContent(2, context.Name);
                b.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(11);
            builder.AddAttribute(12, "Field", "SyncDate");
            builder.AddAttribute(13, "Caption", L["Report.Grid.Captions.SyncDate"]);
            builder.AddAttribute(14, "Type", NavDataGridColumnType.Date);
            builder.AddAttribute(15, "Filterable", true);
            builder.AddAttribute(16, "Sortable", true);
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(17);
            builder.AddAttribute(18, "Field", "LastUpdDate");
            builder.AddAttribute(19, "Caption", L["Report.Grid.Captions.LastUpdateDate"]);
            builder.AddAttribute(20, "Type", NavDataGridColumnType.Date);
            builder.AddAttribute(21, "Filterable", true);
            builder.AddAttribute(22, "Sortable", true);
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(23);
            builder.AddAttribute(24, "Field", "FolderName");
            builder.AddAttribute(25, "Caption", L["Report.Grid.Captions.FolderName"]);
            builder.AddAttribute(26, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(27, "Filterable", true);
            builder.AddAttribute(28, "Sortable", true);
            builder.AddAttribute(29, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => b =>
            {
                b.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
                b.AddContent(1, context.FolderName);
            }));
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(30);
            builder.AddAttribute(31, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(32, "Width", (int?)35);
            builder.AddAttribute(33, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => b =>
            {
                b.OpenComponent<DxButton>(0);
                b.AddAttribute(1, "RenderStyle", ButtonRenderStyle.None);
                b.AddAttribute(2, "Title", L["Report.InfoButtonTitle"]);
                b.AddAttribute(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
                // The button's content is only the info icon markup; its Title supplies the
                // localized tooltip text.
                b.AddAttribute(4, "ChildContent", (RenderFragment<RenderFragment>)(infoButton => content =>
                {
                    content.AddMarkupContent(0, "<span class=\"le-info\"></span>");
                }));
                b.CloseComponent();
            }));
            builder.CloseComponent();
        }

        #endregion


        #region Dispose

        /// <summary>
        /// Removing the handlers stops later state changes from calling StateHasChanged on this
        /// disposed component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            UserBrowserState.StateChanged -= OnUserBrowserStateChanged;
            HomeState.StateChanged -= OnWebReportStateChanged;
            ModalState.StateChanged -= OnModalStateChanged;
        }

        #endregion
    }
}
