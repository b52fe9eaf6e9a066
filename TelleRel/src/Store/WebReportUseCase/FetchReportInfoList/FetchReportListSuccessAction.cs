/*
 * Successful folder list result: the browser container, plus a folder name that the effect copies
 * from that same container.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public class FetchReportListSuccessAction
    {
        public WebReportBrowserContainerDto WebReportBrowserContainer { get; }
        public string FolderName { get; }

        public FetchReportListSuccessAction(WebReportBrowserContainerDto webReportBrowserContainer, string folderName)
        {
            WebReportBrowserContainer = webReportBrowserContainer;
            FolderName = folderName;
        }
    }
}
