using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;

namespace TelleRel.Store.WebReportUseCase.ChangeReportFavorite
{
    /// <summary>
    /// Result of a successful favourite change, carrying the report Id and the flag the server now
    /// holds.
    /// </summary>
    public class ChangeReportFavoriteResultAction
    {
        public int ReportId { get; set; }
        public bool IsFavorite { get; set; }
        
        public ChangeReportFavoriteResultAction(int reportId, bool isFavorite)
        {
            ReportId = reportId;
            IsFavorite = isFavorite;
        }
    }
}
