/*
 * Reducer that changes only the selected pivot items. Every other field, including IsLoading,
 * ErrorMessage and Orders, is copied from the previous state into a new instance.
 */
using Fluxor;
using static TelleRel.Store.WebReportUseCase.PivotItems.UpdateSelectedPivotItemsAction;

namespace TelleRel.Store.WebReportUseCase.PivotItems
{
    public static class UpdateSelectedPivotItemsReducers
    {
        /// <summary>
        /// The constructor argument order matters: the action's list is the ninth argument, which
        /// the constructor stores as SelectedPivotItems.
        /// </summary>
        [ReducerMethod]
        public static WebReportState UpdateSelectedPivotItemsAction(WebReportState state, UpdateSelectedPivotItemsAction action) => new(
            state.IsLoading,
            state.ErrorMessage,
            state.CurrentReportInfo,
            state.CurrentReportData,
            state.WebReportBrowserContainerDto,
            state.CurrentReportsFolderName,
            state.CurrentReportFilters,
            state.SelectedFilters,
            action.SelectedPivotItems,
            state.Orders);
    }
}
