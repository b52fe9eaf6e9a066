/*
 * Requests that a report be marked or unmarked as a favorite; both values are fixed at
 * construction.
 */
namespace TelleRel.Store.HomeUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteAction
    {
        public ChangeReportFavoriteAction(int reportId, bool isFavorite)
        {
            ReportId = reportId;
            IsFavoriteReport = isFavorite;
        }

        public int ReportId { get; }
        public bool IsFavoriteReport { get; }
    }
}
