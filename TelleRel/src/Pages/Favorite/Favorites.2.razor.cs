/*
 * Shows the web reports marked as favorite, taken from the shared Fluxor WebReportState. On
 * initialization it asks the facade to fetch the report list and subscribes to state changes. Each
 * change re-filters the reports by their Favorite flag and re-renders the page. The favorite
 * button sends a request through the facade, and the list reflects it only when a later state
 * change arrives. GetColumns builds the grid column definitions with localized captions, and
 * Dispose removes the subscription.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using PelveTixLib.Shared.Enums.Report;
using PelveTixLib.Shared.Localization;
using PelveTixLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.Grids.Models;
using TelleRel.Store.WebReportUseCase;
using System.Collections.Generic;
using System.Linq;

namespace TelleRel.Pages.Favorite
{
    public class FavoritesBase : AuthorizedPageBase
    {
        [Inject] public IState<WebReportState> WebReportState { get; set; }
        [Inject] public WebReportFacade WebReportFacade { get; set; }
        [Inject] public INavLocalizer L { get; set; }
        protected List<WebReportBrowserDto> FavoriteReports;
        protected override void OnInitialized()
        {
            base.OnInitialized();
            WebReportFacade.FetchReportInfoList(0);
            // FavoriteReports stays null until the first state change after this subscription.
            WebReportState.StateChanged += OnWebReportStateChanged;
        }
        private void OnWebReportStateChanged(object sender, WebReportState state)
        {
            // If the container, Reports or Items is null, the chain yields null instead of an
            // empty list.
            FavoriteReports = state.WebReportBrowserContainerDto?
                .Reports?
                .Items?
                .Where(f => f.Favorite)
                .ToList();
            // The handler runs on a state event outside the component's own lifecycle, so a
            // re-render has to be requested explicitly.
            StateHasChanged();
        }
        protected void HandleFavoriteButtonClick(WebReportBrowserDto report)
        {
            // Passing false clears the flag, and the local list is not edited here; the report
            // leaves FavoriteReports only when a state change re-runs the filter.
            WebReportFacade.ChangeReportFavorite(report.Id, false);
        }
        public IEnumerable<GridListColumn> GetColumns()
        {
            var columns = new List<GridListColumn>();
            // This column has only a type and no name or caption.
            columns.Add(new GridListColumn { ColumnType = "FavoriteButton" });
            columns.Add(new GridListColumn
            {
                ColumnName = "Name",
                ColumnType = "NavigateColumn",
                ColumnCaption = L[$"Report.{nameof(WebReportBrowserDto.Name)}"],
                IsSortEnabled = true
            });
            columns.Add(new GridListColumn
            {
                ColumnName = "SyncDate",
                ColumnType = "DateShort",
                ColumnCaption = L[$"Report.{nameof(WebReportBrowserDto.SyncDate)}"],
                IsSortEnabled = true
            });
            columns.Add(new GridListColumn
            {
                ColumnName = "LastUpdDate",
                ColumnType = "DateShort",
                ColumnCaption = L[$"Report.{nameof(WebReportBrowserDto.LastUpdDate)}"],
                IsSortEnabled = true
            });
            columns.Add(new GridListColumn
            {
                ColumnName = "FolderName",
                ColumnType = "String",
                ColumnCaption = L[$"Report.{nameof(WebReportBrowserDto.FolderName)}"],
                IsSortEnabled = true
            });
            return columns;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Unsubscribing stops the state event from calling back into a disposed component.
            WebReportState.StateChanged -= OnWebReportStateChanged;
        }
    }
}
