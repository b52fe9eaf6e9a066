/*
 * Loads the group list through the user service. On success it dispatches the paginated list; on
 * failure it dispatches the error message. Exceptions stop here after logging and dispatch, so
 * nothing propagates to the caller.
 */
using System;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;

namespace TelleRel.Store.GroupBrowserUseCase.FetchGroups;

public class FetchGroupBrowserEffect : Effect<FetchGroupBrowserAction>
{
    //logger
    private readonly ILogger<FetchGroupBrowserEffect> _logger;
    private readonly IUserService _userService;

    public FetchGroupBrowserEffect(ILogger<FetchGroupBrowserEffect> logger,
        IUserService userService)
    {
        _logger = logger;
        _userService = userService;
    }

    public override async Task HandleAsync(FetchGroupBrowserAction action,
        IDispatcher dispatcher)
    {
        try
        {
            var result = await _userService.GetGroups();
            // A failure reported by the service becomes an AppException, so the single catch
            // handles it and its message reaches the failure action.
            if (!result.Succeeded)
                throw new AppException(result.Message);
            
            dispatcher.Dispatch(new FetchGroupBrowserSuccessAction(result.Data));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            dispatcher.Dispatch(new FetchGroupBrowserFailureAction(e.Message));
        }
    }
}
