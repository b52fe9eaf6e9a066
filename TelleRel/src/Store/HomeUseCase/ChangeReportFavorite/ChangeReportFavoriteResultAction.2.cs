/*
 * Result of a favorite change, produced only after all of the effect's calls succeed.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using System.Collections.Generic;

namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteResultAction
    {
        public int ReportId { get; }
        public bool IsFavorite { get; }
        /// <summary>
        /// Favorite reports as reloaded from the server; the reducer filters it again by each
        /// item's Favorite flag.
        /// </summary>
        public List<WebReportBrowserDto> FavoriteReports { get; }

        public ChangeReportFavoriteResultAction(int reportId, bool isFavorite, List<WebReportBrowserDto> favoriteReports)
        {
            ReportId = reportId;
            IsFavorite = isFavorite;
            FavoriteReports = favoriteReports;
        }
    }
}
