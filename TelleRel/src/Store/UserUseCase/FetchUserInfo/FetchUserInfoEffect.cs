/*
 * Asks the user service for one user's info by username, then dispatches a success action with the
 * returned data or a failure action with the error message. A result that reports no success is
 * thrown, so it takes the same catch path as errors thrown by the service call.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using System.Threading.Tasks;

namespace TelleRel.Store.UserUseCase.FetchUserInfo
{
    /// <summary>
    /// Loads a user's info by username and reports success or failure to the store.
    /// </summary>
    public class FetchUserInfoEffect : Effect<FetchUserInfoAction>
    {
        private readonly ILogger<FetchUserInfoEffect> _logger;
        private readonly IUserService _userService;

        public FetchUserInfoEffect(IUserService userService, ILogger<FetchUserInfoEffect> logger)
        {
            _userService = userService;
            _logger = logger;
        }

        public async override Task HandleAsync(FetchUserInfoAction action, IDispatcher dispatcher)
        {
            try
            {
                var result = await _userService.GetUserInfo(action.Username);
                if (!result.Succeeded)
                    throw new System.Exception(result.Message);

                dispatcher.Dispatch(new FetchUserInfoSuccessAction(result.Data));
            }
            catch (System.Exception e)
            {
                // Passing the exception itself, not only its message, keeps its type and stack
                // trace in the log.
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchUserInfoFailureAction(e.Message));
            }
        }

    }
}
