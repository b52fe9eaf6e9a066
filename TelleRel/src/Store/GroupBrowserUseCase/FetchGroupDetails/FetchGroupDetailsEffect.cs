/*
 * Loads one group's reports from the folder service. On success it dispatches the report page; on
 * failure it dispatches the error message. Unlike the other fetch effects here, it rethrows after
 * dispatching the failure, so the exception also reaches whatever runs the effect.
 */
using System;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using TelleRel.Store.GroupBrowserUseCase.FetchGroups;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroupDetails;

public class FetchGroupDetailsEffect : Effect<FetchGroupDetailsAction>
{
    //logger
    private readonly ILogger<FetchGroupBrowserEffect> _logger;
    private readonly IWebFolderService _folderService;

    public FetchGroupDetailsEffect(ILogger<FetchGroupBrowserEffect> logger,
        IWebFolderService folderService)
    {
        _logger = logger;
        _folderService = folderService;
    }

    public override async Task HandleAsync(FetchGroupDetailsAction action,
        IDispatcher dispatcher)
    {
        try
        {
            // The group id is the second argument to GetWebReportsAsync.
            var result = await _folderService.GetWebReportsAsync(0, action.GroupId, null,null);
            
            // A failed result is turned into an AppException, so it takes the same log, dispatch
            // and rethrow path as any thrown error.
            if (!result.Succeeded)
                throw new AppException(result.Message);
            
            dispatcher.Dispatch(new FetchGroupDetailsSuccessAction(result.Data.Reports));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            dispatcher.Dispatch(new FetchGroupDetailsFailureAction(e.Message));
            throw;
        }
    }
}
