/*
 * Reducers for loading a report folder's list. Starting sets loading and clears the error, the
 * open report, its data, the filters and the orders. It keeps the current list, folder name and
 * selected pivot items. Success swaps in the new container and folder name. Failure clears the
 * list, sets the folder name to an empty string and records the message.
 */
using Fluxor;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public static class FetchReportListReducers
    {
        [ReducerMethod]
        public static WebReportState FetchReportListAction(WebReportState state, FetchReportListAction b) => new WebReportState(true, null, null, null, state.WebReportBrowserContainerDto, state.CurrentReportsFolderName, null, null, state.SelectedPivotItems, null);

        [ReducerMethod]
        public static WebReportState FetchReportListSuccessAction(WebReportState state, FetchReportListSuccessAction action) =>
            new WebReportState(false, null, null, null, action.WebReportBrowserContainer, action.FolderName, null, null, state.SelectedPivotItems, null);

        [ReducerMethod]
        public static WebReportState FetchReportListFailureAction(WebReportState state, FetchReportListFailureAction action) =>
            new WebReportState(false, action.ErrorMessage, null, null, null, string.Empty, null, null, state.SelectedPivotItems, null);
    }

}
