/*
 * Reducers for loading a report and for editing its filter selections. Each one builds a new
 * WebReportState positionally, so the argument order must match the constructor exactly. A load
 * start keeps the current report visible, success replaces the info, data and filters, and failure
 * clears them while keeping the folder browser.
 */
using Fluxor;
using static TelleRel.Store.WebReportUseCase.FetchReportInfo.FetchReportInfoAction;
using static TelleRel.Store.WebReportUseCase.FetchReportInfo.FetchReportInfoFailureAction;
using static TelleRel.Store.WebReportUseCase.FetchReportInfo.FetchReportInfoSuccessAction;
using static TelleRel.Store.WebReportUseCase.FetchReportInfo.UpdateFilterAction;
using static TelleRel.Store.WebReportUseCase.FetchReportInfo.UpdateSelectedFilterAction;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfo
{
    public static class FetchReportInfoReducers
    {
        /// <summary>
        /// The previous report, data and filters stay in state during a reload. Loading is taken
        /// from the action, so isLoading false refreshes without a spinner, and Orders are recorded
        /// immediately.
        /// </summary>
        [ReducerMethod]
        public static WebReportState FetchReportInfoAction(WebReportState state, FetchReportInfoAction action) => new(
            action.IsLoading,
            null,
            state.CurrentReportInfo,
            state.CurrentReportData,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            state.CurrentReportFilters,
            state.SelectedFilters,
            state.SelectedPivotItems,
            action.Orders);

        /// <summary>
        /// Success resets both SelectedPivotItems and Orders to null, even though the start action
        /// has just stored Orders. SelectedFilters survive.
        /// </summary>
        [ReducerMethod]
        public static WebReportState FetchReportInfoSuccessAction(WebReportState state,
            FetchReportInfoSuccessAction action) => new(
            false,
            null,
            action.ReportInfo,
            action.DataSource,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            action.Filters,
            state.SelectedFilters,
            null,
            null);

        /// <summary>
        /// Failure clears report info, data and filters, but keeps the folder browser, the folder
        /// name and the selected filters.
        /// </summary>
        [ReducerMethod]
        public static WebReportState FetchReportInfoFailureAction(WebReportState state,
            FetchReportInfoFailureAction action) => new(
            false,
            action.ErrorMessage,
            null,
            null,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            null,
            state.SelectedFilters,
            null,
            null);

        /// <summary>
        /// Replaces only SelectedFilters; every other field carries over unchanged.
        /// </summary>
        [ReducerMethod]
        public static WebReportState UpdateSelectedFilterAction(WebReportState state, UpdateSelectedFilterAction action) => new(
            state.IsLoading,
            state.ErrorMessage,
            state.CurrentReportInfo,
            state.CurrentReportData,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            state.CurrentReportFilters,
            action.SelectedFilters,
            state.SelectedPivotItems,
            state.Orders);

        /// <summary>
        /// All three lists are taken from the action, so a list the action leaves unset becomes
        /// null in state. WebReportFacade.UpdateFilters, for example, leaves SelectedFilters and
        /// SelectedPivotItems unset.
        /// </summary>
        [ReducerMethod]
        public static WebReportState UpdateFilterAction(WebReportState state, UpdateFilterAction action) => new(
            state.IsLoading,
            state.ErrorMessage,
            state.CurrentReportInfo,
            state.CurrentReportData,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            action.Filters,
            action.SelectedFilters,
            action.SelectedPivotItems,
            state.Orders);
    }
}
