/*
 * Action asking to mark or unmark one report as a favourite.
 */
namespace TelleRel.Store.WebReportUseCase.ChangeReportFavorite
{
    public class ChangeReportFavoriteAction
    {
        public int ReportId { get; set; }
        public bool IsFavoriteReport { get; set; }
    }
}
