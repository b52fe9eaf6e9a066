/*
 * Fetches the report list for the action's UserId from the folder service, with no group and no
 * filter. On success it dispatches the report page; on failure it dispatches the error message.
 * Errors are logged and end here.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using TelleRel.Store.SideMenuUseCase.FetchMenuTree;
using System;
using System.Threading.Tasks;

namespace TelleRel.Store.HomeUseCase.FetchAuthorizedReports;

public class FetchAuthorizedReportsEffect : Effect<FetchAuthorizedReportsAction>
{
    private readonly ILogger<FetchMenuTreeEffect> _logger;
    private readonly IWebFolderService _folderService;

    public FetchAuthorizedReportsEffect(ILogger<FetchMenuTreeEffect> logger, IWebFolderService folderService)
    {
        _logger = logger;
        _folderService = folderService;
    }

    public override async Task HandleAsync(FetchAuthorizedReportsAction action, IDispatcher dispatcher)
    {
        try
        {
            var result = await _folderService.GetWebReportsAsync(0, null, action.UserId, null);
            // A failure reported by the service is thrown as an AppException, so its message flows
            // into the failure action.
            if (!result.Succeeded)
                throw new AppException(result.Message);

            dispatcher.Dispatch(new FetchAuthorizedReportsSuccessAction(result.Data.Reports));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            dispatcher.Dispatch(new FetchAuthorizedReportsFailureAction(e.Message));
        }
    }
}
