/*
 * Carries the favorite reports as a plain list, which the success reducer stores in
 * FavoriteReports.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using System.Collections.Generic;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports;

public class FetchFavoriteReportsSuccessAction 
{
    public List<WebReportBrowserDto> FavoriteReports { get; }

    public FetchFavoriteReportsSuccessAction(List<WebReportBrowserDto> favoriteReports)
    {
        FavoriteReports = favoriteReports;
    }
}
