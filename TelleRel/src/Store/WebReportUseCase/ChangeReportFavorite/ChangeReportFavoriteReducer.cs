/*
 * Applies a confirmed favourite change to the report browser list and to the open report. The
 * matching entries are changed in place, and the same objects go into a new WebReportState with
 * every other field copied. For example, with ReportId 7 and IsFavorite true, the list item with
 * Id 7 gets Favorite true, and CurrentReportInfo gets IsFavorite true only if its Id is 7.
 */
using Fluxor;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using System.Linq;

namespace TelleRel.Store.WebReportUseCase.ChangeReportFavorite
{
    public static class ChangeReportFavoriteReducer
    {
        [ReducerMethod]
        public static WebReportState ChangeReportFavoriteResultAction(WebReportState state, ChangeReportFavoriteResultAction action)
        {
            var browserContainer = state.WebReportBrowserContainerDto;
            // A missing container or report list skips the list update.
            if (browserContainer != null && browserContainer.Reports != null)
            {
                var report = browserContainer.Reports.Items.FirstOrDefault(f => f.Id.Equals(action.ReportId));
                if (report != null)
                {
                    report.Favorite = action.IsFavorite;
                }                
            }

            var currentReport = state.CurrentReportInfo;
            if(currentReport != null && currentReport.Id.Equals(action.ReportId))
            {
                currentReport.IsFavorite = action.IsFavorite;
            }

            return new WebReportState(
                state.IsLoading,
                state.ErrorMessage,
                currentReport,                
                state.CurrentReportData,
                browserContainer,
                state.CurrentReportsFolderName,
                state.CurrentReportFilters,
                state.SelectedFilters,
                state.SelectedPivotItems,
                state.Orders
            );
        }
    }
}
