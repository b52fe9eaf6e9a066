/*
 * Success action carrying the loaded report browser container and its folder name, both read-only;
 * FetchReportListReducers store them as WebReportBrowserContainerDto and CurrentReportsFolderName.
 */
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Store.Base.Actions;
using NavSmartLib.Shared.Models.DTOs;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public class FetchReportListSuccessAction
    {
        public WebReportBrowserContainerDto WebReportBrowserContainer { get;  }
        public string FolderName { get; }

        public FetchReportListSuccessAction(WebReportBrowserContainerDto webReportBrowserContainer, string folderName)
        {
            WebReportBrowserContainer = webReportBrowserContainer;
            FolderName = folderName;
        }
    }
}
