/*
 * Carries the changed report id, its new favorite flag and the favorites fetched after the change.
 * The reducer marks the report in every Home list and stores the filtered favorites.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite;

public class ChangeReportFavoriteResultAction 
{
    public int ReportId { get; }
    public bool IsFavorite { get; }
    public List<WebReportBrowserDto> FavoriteReports { get; }

    public ChangeReportFavoriteResultAction(int reportId, bool isFavorite,
        List<WebReportBrowserDto> favoriteReports)
    {
        ReportId = reportId;
        IsFavorite = isFavorite;
        FavoriteReports = favoriteReports;
    }
}
