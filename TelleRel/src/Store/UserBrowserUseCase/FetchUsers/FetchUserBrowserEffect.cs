/*
 * Loads the paginated user browser list and answers with a success or a failure action. An
 * unsuccessful service result is raised as an AppException, so it reaches the same catch as thrown
 * errors. Every caught exception is logged, and its message is dispatched in
 * FetchUserBrowserFailureAction; success passes the list data to FetchUserBrowserSuccessAction.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using System.Threading.Tasks;

namespace TelleRel.Store.UserBrowserUseCase.FetchUsers
{
    public class FetchUserBrowserEffect : Effect<FetchUserBrowserAction>
    {
        private readonly ILogger<FetchUserBrowserEffect> _logger;
        private readonly IUserService _userService;

        public FetchUserBrowserEffect(ILogger<FetchUserBrowserEffect> logger, IUserService userService)
        {
            _logger = logger;
            _userService = userService;
        }

        public async override Task HandleAsync(FetchUserBrowserAction action, IDispatcher dispatcher)
        {
            try
            {                
                var result = await _userService.GetUserBrowser();

                // When Succeeded is false, the reason is in Message, and that becomes the
                // exception text.
                if (!result.Succeeded)
                    throw new AppException(result.Message);
                
                dispatcher.Dispatch(new FetchUserBrowserSuccessAction(result.Data));
            }
            catch (System.Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchUserBrowserFailureAction(e.Message));
            }
        }

    }
}
