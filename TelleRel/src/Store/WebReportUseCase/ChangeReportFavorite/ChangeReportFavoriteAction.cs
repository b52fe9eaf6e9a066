/*
 * Asks to mark or unmark a report as a favorite of the current user.
 */
namespace TelleRel.Store.WebReportUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteAction
    {
        public int ReportId { get; set; }
        public bool IsFavoriteReport { get; set; }
    }
}
