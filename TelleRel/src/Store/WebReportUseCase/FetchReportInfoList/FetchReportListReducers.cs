/*
 * Reducers for browsing a folder. Opening a folder clears the current report, its data, filters,
 * selections and orders, while keeping the previous container and folder name until success
 * replaces them. Failure also drops the container and resets the folder name to an empty string.
 * Every branch carries SelectedPivotItems over unchanged.
 */
using Fluxor;
using static TelleRel.Store.WebReportUseCase.FetchReportInfoList.FetchReportListAction;
using static TelleRel.Store.WebReportUseCase.FetchReportInfoList.FetchReportListFailureAction;
using static TelleRel.Store.WebReportUseCase.FetchReportInfoList.FetchReportListSuccessAction;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public static class FetchReportListReducers
    {
        /// <summary>
        /// Loading is always true here, unlike report loading, where the action decides.
        /// </summary>
        [ReducerMethod]
        public static WebReportState FetchReportListAction(WebReportState state, FetchReportListAction action) => new(
            true,
            null,
            null,
            null,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            null,
            null,
            state.SelectedPivotItems,
            null
        );

        /// <summary>
        /// Success replaces the container and the folder name and again leaves every report field
        /// null.
        /// </summary>
        [ReducerMethod]
        public static WebReportState FetchReportListSuccessAction(WebReportState state,
            FetchReportListSuccessAction action) => new(
            false,
            null,
            null,
            null,
            action.WebReportBrowserContainer,
            action.FolderName,
            null,
            null,
            state.SelectedPivotItems,
            null);

        [ReducerMethod]
        public static WebReportState FetchReportListFailureAction(WebReportState state,
            FetchReportListFailureAction action) => new(
            false,
            action.ErrorMessage,
            null,
            null,
            null,
            string.Empty,
            null,
            null,
            state.SelectedPivotItems,
            null);
    }
}
