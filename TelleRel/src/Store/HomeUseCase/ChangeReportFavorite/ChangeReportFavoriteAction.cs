/*
 * Asks to mark a report as favorite when IsFavoriteReport is true, or to unmark it when false.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite;

public class ChangeReportFavoriteAction
{
    public int ReportId { get; }
    public bool IsFavoriteReport { get; }

    public ChangeReportFavoriteAction(int reportId, bool isFavorite)
    {
        ReportId = reportId;
        IsFavoriteReport = isFavorite;
    }
}
