/*
 * Handles FetchGroupBrowserAction by loading groups from the user service. A successful result has
 * its data dispatched as a success action. An unsuccessful result or any thrown exception is
 * logged and dispatched as a failure action with the message.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using System;
using System.Threading.Tasks;

namespace TelleRel.Store.GroupBrowserUseCase
{
    public class FetchGroupBrowserEffect : Effect<FetchGroupBrowserAction>
    {
        private readonly ILogger<FetchGroupBrowserEffect> _logger;
        private readonly IUserService _userService;

        public FetchGroupBrowserEffect(ILogger<FetchGroupBrowserEffect> logger, IUserService userService)
        {
            _logger = logger;
            _userService = userService;
        }

        public override async Task HandleAsync(FetchGroupBrowserAction action, IDispatcher dispatcher)
        {
            try
            {
                var result = await _userService.GetGroups();
                // Turns a non-succeeded result into an exception so that it takes the same failure
                // path as a thrown error.
                if (!result.Succeeded) throw new AppException(result.Message);
                dispatcher.Dispatch(new FetchGroupBrowserSuccessAction(result.Data));
            }

            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                // Dispatching the failure lets the reducer store the error message and clear the
                // browser data.
                dispatcher.Dispatch(new FetchGroupBrowserFailureAction(e.Message));
            }
        }
    }
}
