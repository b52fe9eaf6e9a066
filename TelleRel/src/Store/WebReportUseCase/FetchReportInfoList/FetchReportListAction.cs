/*
 * Requests the list of reports in one folder, given by its id.
 */
namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public class FetchReportListAction
    {
        public int FolderId { get; set; }
    }
}
