/*
 * Handles FetchAuthorizedReportsAction by loading web reports from the folder service without
 * arguments. A successful result has its reports page dispatched as a success action. Any failure
 * is logged and dispatched as a failure action carrying the message.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using TelleRel.Store.SideMenuUseCase.FetchMenuTree;
using System;
using System.Threading.Tasks;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports
{
    public class FetchAuthorizedReportsEffect : Effect<FetchAuthorizedReportsAction>
    {
        private readonly ILogger<FetchMenuTreeEffect> _logger;
        private readonly IWebFolderService _folderService;

        public FetchAuthorizedReportsEffect(
            ILogger<FetchMenuTreeEffect> logger,
            IWebFolderService folderService)
        {
            _logger = logger;
            _folderService = folderService;
        }
        public override async Task HandleAsync(FetchAuthorizedReportsAction action, IDispatcher dispatcher)
        {
            try
            {

                // Called with no group or filters, so the call's default parameters decide which
                // reports come back.
                var result = await _folderService.GetWebReportsAsync();
                if (!result.Succeeded) throw new AppException(result.Message);
                // Only the Reports part of the returned data is sent on.
                dispatcher.Dispatch(new FetchAuthorizedReportsSuccessAction(result.Data.Reports));

            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                // The failure reducer stores this message and clears the authorized reports.
                dispatcher.Dispatch(new FetchAuthorizedReportsFailureAction(e.Message));
            }
        }
    }
}
