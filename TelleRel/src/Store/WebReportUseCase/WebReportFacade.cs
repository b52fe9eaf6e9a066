/*
 * Thin wrapper that turns method calls into dispatched store actions, so components need only this
 * class and not the action types. Each method dispatches exactly one action and returns at once.
 * Results come back later through WebReportState after the reducers and effects run.
 */
using System.Collections.Generic;
using Fluxor;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components.Popups.Filter.Model;
using TelleRel.Store.WebReportUseCase.FetchReportInfo;
using TelleRel.Store.WebReportUseCase.ChangeReportFavorite;
using TelleRel.Store.WebReportUseCase.FetchReportInfoList;
using TelleRel.Store.WebReportUseCase.PivotItems;

namespace TelleRel.Store.WebReportUseCase
{
    public class WebReportFacade
    {
        private readonly IDispatcher _dispatcher;

        public WebReportFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// With the defaults, FetchReportInfo(7) asks for page 1 with 100 rows, the server's own
        /// filters and columns, and the loading flag on. Chart, pivot and dashboard reports still
        /// get all their data, because the effect forces ShowAllData for them.
        /// </summary>
        public void FetchReportInfo(
            int reportId,
            int currentPage = 1,
            int pageSize = 100,
            bool showAllData = false,
            List<WebReportFilterDto> filters = null,
            List<WebReportColumnDto> columns = null,
            bool isLoading = true,
            List<ColumnOrderByDto> orders = null)
        {
            _dispatcher.Dispatch(new FetchReportInfoAction
            {
                ReportId = reportId,
                CurrentPage = currentPage,
                PageSize = pageSize,
                ShowAllData = showAllData,
                Filters = filters,
                Columns = columns,
                IsLoading = isLoading,
                Orders = orders
            });
        }

        /// <summary>
        /// Only SelectedFilters changes; the reducer leaves the report and the other selections
        /// untouched.
        /// </summary>
        public void UpdateSelectedFilters(List<string> filters)
        {
            _dispatcher.Dispatch(new UpdateSelectedFilterAction
            {
                SelectedFilters = filters
            });
        }

        /// <summary>
        /// SelectedFilters and SelectedPivotItems are left unset here, so the reducer stores null
        /// for both.
        /// </summary>
        public void UpdateFilters(List<WebReportFilterDto> filters)
        {
            _dispatcher.Dispatch(new UpdateFilterAction
            {
                Filters = filters
            });
        }

        /// <summary>
        /// Use this method instead of UpdateFilters when the current selections must be kept,
        /// because the reducer takes all three lists from the action.
        /// </summary>
        public void UpdateReporFilters(
            List<WebReportFilterDto> filters,
            List<string> selectedFilters,
            List<PivotFieldFilter> selectedPivotItems)
        {
            _dispatcher.Dispatch(new UpdateFilterAction
            {
                Filters = filters,
                SelectedFilters = selectedFilters,
                SelectedPivotItems = selectedPivotItems
            });
        }

        public void UpdateSelectedPivotItems(List<PivotFieldFilter> selectedPivotItems)
        {
            _dispatcher.Dispatch(new UpdateSelectedPivotItemsAction
            {
                SelectedPivotItems = selectedPivotItems
            });
        }

        /// <summary>
        /// The reducer clears the current report immediately, before the effect fetches the
        /// folder's list.
        /// </summary>
        public void FetchReportInfoList(int folderId)
        {
            _dispatcher.Dispatch(new FetchReportListAction
            {
                FolderId = folderId
            });
        }

        /// <summary>
        /// The effect checks that the report exists before adding or removing the favorite, and on
        /// any error it only logs.
        /// </summary>
        public void ChangeReportFavorite(int reportId, bool isFavorite)
        {
            _dispatcher.Dispatch(new ChangeReportFavoriteAction
            {
                ReportId = reportId,
                IsFavoriteReport = isFavorite
            });
        }
    }
}
