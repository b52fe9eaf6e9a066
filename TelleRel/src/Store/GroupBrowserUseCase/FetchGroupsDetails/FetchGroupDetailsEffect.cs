/*
 * Handles FetchGroupDetailsAction by loading the web reports of one group from the folder service.
 * On success it dispatches the reports page. On failure it logs, dispatches a failure action and
 * then rethrows the exception out of the effect.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;
using System;
using System.Threading.Tasks;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupsDetails
{
    public class FetchGroupDetailsEffect : Effect<FetchGroupDetailsAction>
    {
        private readonly ILogger<FetchGroupBrowserEffect> _logger;
        private readonly IWebFolderService _folderService;

        public FetchGroupDetailsEffect(ILogger<FetchGroupBrowserEffect> logger, IWebFolderService folderService)
        {
            _logger = logger;
            _folderService = folderService;
        }

        public override async Task HandleAsync(FetchGroupDetailsAction action, IDispatcher dispatcher)
        {
            try
            {
                // Passes only the group id as a named argument, so the call's other parameters
                // keep their defaults.
                var result = await _folderService.GetWebReportsAsync(groupId: action.GroupId);
                if (!result.Succeeded) throw new AppException(result.Message);
                // Only the Reports part of the returned data is sent on.
                dispatcher.Dispatch(new FetchGroupDetailsSuccessAction(result.Data.Reports));
            }

            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchGroupDetailsFailureAction(e.Message));
                // The failure action is dispatched before the rethrow, so the state already holds
                // the error when the exception leaves HandleAsync.
                throw;
            }
        }
    }
}
