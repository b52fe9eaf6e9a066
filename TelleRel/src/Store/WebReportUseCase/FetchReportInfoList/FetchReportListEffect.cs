/*
 * Loads the report list of one folder through IWebFolderService. When the call succeeds, it
 * dispatches FetchReportListSuccessAction with the returned container and that container's own
 * FolderName. When it fails, the message is logged and dispatched as FetchReportListFailureAction.
 * Exceptions raised inside the service call, such as transport errors, take the same failure path.
 */
using System;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;

namespace TelleRel.Store.WebReportUseCase.FetchReportInfoList
{
    public class FetchReportListEffect : Effect<FetchReportListAction>
    {
        private readonly ILogger<FetchReportListEffect> _logger;
        private readonly IWebFolderService _webFolderService;
        private readonly INavLocalizer _localizer;

        #region Con

        public FetchReportListEffect(
            ILogger<FetchReportListEffect> logger,
            IWebFolderService webFolderService,
            INavLocalizer localizer)
        {
            _logger = logger;
            _webFolderService = webFolderService;
            _localizer = localizer;
        }

        #endregion

        public override async Task HandleAsync(FetchReportListAction action, IDispatcher dispatcher)
        {
            try
            {
                // Only FolderId is sent to the service, and the reducer has already cleared the
                // current report before this call.
                var reportListContainerResult = await _webFolderService.GetWebReportsAsync(action.FolderId);
                if (!reportListContainerResult.Succeeded)
                {
                    throw new Exception(reportListContainerResult.Message);
                }

                // The folder name comes from the returned container, not from the action, which
                // carries only the id.
                dispatcher.Dispatch(
                    new FetchReportListSuccessAction(reportListContainerResult.Data, reportListContainerResult.Data.FolderName));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchReportListFailureAction(e.Message));
            }
        }
    }
}
