/*
 * Holds the state and handlers behind the favorites page. On init it requests the report list and
 * subscribes to the Fluxor report and modal states, then refreshes its fields and rerenders
 * whenever either changes. A report change resets the modal and rebuilds the favorites list, and a
 * modal change supplies the info data. Dispose removes both subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Extensions;
using TelleRel.Shared.Components;
using TelleRel.Store.ModalUseCase;
using TelleRel.Store.WebReportUseCase;
using INavLocalizer = NavSmartLib.Shared.Localization.INavLocalizer;

namespace TelleRel.Pages.Favorite
{
    public class FavoritesBase : AuthorizedPageBase
    {
        [Inject]
        public Fluxor.IDispatcher Dispatcher { get; set; }

        [Inject]
        public Fluxor.IState<WebReportState> WebReportState { get; set; }

        [Inject]
        public Fluxor.IState<ModalState> ModalState { get; set; }

        [Inject]
        public WebReportFacade WebReportFacade { get; set; }
        
        [Inject]
        public INavLocalizer L { get; set; }

        protected List<WebReportBrowserDto> FavoriteReports;

        protected WebReportInfoDto ReportInfoModalData;

        protected bool IsReportInfoModalVisible;

        protected override void OnInitialized()
        {
            base.OnInitialized();

            WebReportFacade.FetchReportInfoList(0);

            WebReportState.StateChanged += OnWebReportStateChanged;

            ModalState.StateChanged += OnModalStateChanged;
        }

        private void OnWebReportStateChanged(object sender, EventArgs args)
        {
            var state = WebReportState.Value;
            // Any change to report state hides and clears the info modal.
            IsReportInfoModalVisible = false;
            ReportInfoModalData = null;

            // A null at any level of the container leaves FavoriteReports null, which the page
            // treats as nothing to show; otherwise only items with Favorite set are kept, so 5
            // items with 2 favorites give a list of 2.
            FavoriteReports = state.WebReportBrowserContainerDto?.Reports?.Items
                ?.Where(f => f.Favorite).ToList(); 

            StateHasChanged();
        }

        private void OnModalStateChanged(object sender, EventArgs args)
        {
            var state = ModalState.Value;
            // ModalData must be null or a WebReportInfoDto, because any other type makes this cast
            // throw.
            ReportInfoModalData = (WebReportInfoDto)state.ModalData;

            StateHasChanged();
        }

        protected void HandleFavoriteButtonClick(WebReportBrowserDto report)
        {
            IsReportInfoModalVisible = false;
            ReportInfoModalData = null;

            WebReportFacade.ChangeReportFavorite(report.Id, false);
        }

        protected void HandleInfoButtonClick(WebReportBrowserDto report)
        {
            // Visibility is set at once, but the modal appears only after the dispatched fetch
            // fills ModalState and OnModalStateChanged stores the data.
            IsReportInfoModalVisible = true;

            Dispatcher.Dispatch(new Store.ModalUseCase.FetchModalData.FetchModalDataAction
            {
                ObjectId = report.Id,
                ObjectType = typeof(WebReportBrowserDto)
            });
        }

        protected bool FavoriteEnabled(WebReportBrowserDto webReport) => !webReport.DataStatusType
            .In(L["Report.DataStatus.Creating"], L["Report.DataStatus.NotCreated"]);

        /// <summary>
        /// Unsubscribing stops the disposed page from handling and rerendering on later state
        /// changes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            WebReportState.StateChanged -= OnWebReportStateChanged;

            ModalState.StateChanged -= OnModalStateChanged;
        }
    }
}
