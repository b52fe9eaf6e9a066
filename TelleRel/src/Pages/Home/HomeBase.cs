/*
 * Drives the home page from three Fluxor stores. On initialization it subscribes to the home, user
 * and modal state change events, reads the current user, dispatches fetches for authorized,
 * favorite and published reports, and builds the three dashboard widgets. Each handler copies the
 * new state into protected fields that the page markup reads and then requests a re-render. Report
 * counts flow from OnHomeStateChanged into ReloadWidgets. Info and favorite clicks set the modal
 * flags and dispatch actions, and Dispose removes all three subscriptions.
 */
using DevExpress.Blazor;
using Fluxor;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Common.Models;
using NavSmartLib.Shared.Localization;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.Popups.Filter.Model;
using TelleRel.Store.HomeUseCase;
using TelleRel.Store.HomeUseCase.ChangeReportFavorite;
using TelleRel.Store.HomeUseCase.FetchAuthorizedReports;
using TelleRel.Store.HomeUseCase.FetchFavoriteReports;
using TelleRel.Store.HomeUseCase.FetchPublishedReports;
using TelleRel.Store.ModalUseCase;
using TelleRel.Store.ModalUseCase.FetchModalData;
using TelleRel.Store.UserUseCase;

namespace TelleRel.Pages.Home;

public class HomeBase : AuthorizedPageBase
{
    [Inject] public IDispatcher Dispatcher { get; set; }
    [Inject] public IState<HomeState> HomeState { get; set; }
    [Inject] public IState<UserState> UserState { get; set; }
    [Inject] public IState<ModalState> ModalState { get; set; }
    [Inject] public INavLocalizer L { get; set; }

    protected UserDto User;

    protected List<NavWidgetItem> Widgets;
    protected List<WebReportBrowserDto> FavoriteReports;
    protected PaginatedList<WebReportBrowserDto> PublishedReports;
    protected PaginatedList<WebReportBrowserDto> AuthorizedReports;

    /// <summary>
    /// Filled only by OnModalStateChanged, and cleared to null when the user changes or a favorite
    /// is toggled.
    /// </summary>
    protected WebReportInfoDto ReportInfoModalData;
    protected bool IsReportInfoModalVisible;

    protected NavWidgetItem AuthorizedReportsWidget;
    protected int AuthorizedReportCount;
    protected NavWidgetItem FavoriteReportsWidget;
    protected int FavoriteReportCount;
    protected NavWidgetItem PublishedReportsWidget;
    protected int PublishedReportCount;

    protected override async Task OnInitializedAsync()
    {
        // Subscribing before dispatching lets state changes caused by the fetches below reach the
        // handlers.
        HomeState.StateChanged += OnHomeStateChanged;
        UserState.StateChanged += OnUserStateChanged;
        ModalState.StateChanged += OnModalStateChanged;

        User = UserState.Value.User;

        ReloadData();
        // The widget counts stay zero until OnHomeStateChanged has stored real ones.
        ReloadWidgets();

        await base.OnInitializedAsync();
    }

    private void ReloadData()
    {
        Dispatcher.Dispatch(new FetchAuthorizedReportsAction());
        Dispatcher.Dispatch(new FetchFavoriteReportsAction());
        // The published fetch is keyed by username, so with no user a null username is sent.
        Dispatcher.Dispatch(new FetchPublishedReportsAction(User?.Username));
    }

    private void OnModalStateChanged(object sender, EventArgs args)
    {
        var state = ModalState.Value;
        // A null ModalData clears the modal data.
        ReportInfoModalData = (WebReportInfoDto)state.ModalData;
        StateHasChanged();
    }

    private void OnHomeStateChanged(object sender, EventArgs args)
    {
        var state = HomeState.Value;
        AuthorizedReports = state.AuthorizedReports;
        // A null list counts as 0, and a paginated list is counted by the entries in its Items
        // collection.
        AuthorizedReportCount = state.AuthorizedReports?.Items.Count ?? 0;

        FavoriteReports = state.FavoriteReports;
        FavoriteReportCount = state.FavoriteReports?.Count ?? 0;

        PublishedReports = state.PublishedReports;
        PublishedReportCount = state.PublishedReports?.Items.Count ?? 0;

        // Widgets are rebuilt here because their Content strings are snapshots of the counts taken
        // when they are created.
        ReloadWidgets();

        StateHasChanged();
    }

    private void OnUserStateChanged(object sender, EventArgs args)
    {
        var state = UserState.Value;
        User = state.User;
        // A user change closes and empties the report info modal, so details fetched before the
        // change are not shown.
        IsReportInfoModalVisible = false;
        ReportInfoModalData = null;
        StateHasChanged();
    }

    protected void HandleInfoButtonClick(WebReportBrowserDto report)
    {
        // The modal opens at once, and its content arrives later through ModalState and
        // OnModalStateChanged.
        IsReportInfoModalVisible = true;
        Dispatcher.Dispatch(new FetchModalDataAction()
        {
            ObjectId = report.Id,
            ObjectType = typeof(WebReportBrowserDto)
        });
    }

    protected void HandleFavoriteButtonClick(WebReportBrowserDto report)
    {
        IsReportInfoModalVisible = false;
        ReportInfoModalData = null;
        // Sends the opposite of the current flag: a report with Favorite true is sent with false.
        Dispatcher.Dispatch(new ChangeReportFavoriteAction(report.Id, !report.Favorite));
    }

    private void ReloadWidgets()
    {
        AuthorizedReportsWidget = new NavWidgetItem()
        {
            HeaderText = L["Home.Widgets.AllowedReportsTitle"],
            Content = AuthorizedReportCount.ToString(),
            NavigationUrl = "/reports"
        };

        FavoriteReportsWidget = new NavWidgetItem()
        {
            HeaderText = L["Home.Widgets.FavoriteReportsTitle"],
            Content = FavoriteReportCount.ToString(),
            NavigationUrl = "/favorites"
        };

        // This widget alone gets a null navigation URL.
        PublishedReportsWidget = new NavWidgetItem()
        {
            HeaderText = L["Home.Widgets.PublishedReportsTitle"],
            Content = PublishedReportCount.ToString(),
            NavigationUrl = null
        };
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // Unsubscribing stops the states from calling back into the disposed component.
        HomeState.StateChanged -= OnHomeStateChanged;
        UserState.StateChanged -= OnUserStateChanged;
        ModalState.StateChanged -= OnModalStateChanged;
    }
}
