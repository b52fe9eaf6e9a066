/*
 * Carries the favorite report list from the effect to the success reducer, which stores it
 * unchanged as HomeState.FavoriteReports.
 */
using System.Collections.Generic;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.HomeUseCase.FetchFavoriteReports
{
    public class FetchFavoriteReportsSuccessAction
    {
        public List<WebReportBrowserDto> FavoriteReports { get; }

        public FetchFavoriteReportsSuccessAction(List<WebReportBrowserDto> favoriteReports)
        {
            FavoriteReports = favoriteReports;
        }
    }
}
