/*
 * Fetches one user's profile for the action's UserId and answers with a follow-up action. An
 * unsuccessful service result is turned into an AppException, so it takes the same catch path as
 * thrown errors. That path logs the error and dispatches FetchUserDetailsFailureAction with the
 * message; success dispatches FetchUserDetailsSuccessAction with the profile data.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Exceptions;
using System.Threading.Tasks;

namespace TelleRel.Store.UserBrowserUseCase.FetchUserDetails
{
    public class FetchUserDetailsEffect : Effect<FetchUserDetailsAction>
    {
        private readonly ILogger<FetchUserDetailsEffect> _logger;
        private readonly IUserService _userService;

        public FetchUserDetailsEffect(ILogger<FetchUserDetailsEffect> logger, IUserService userService)
        {
            _logger = logger;
            _userService = userService;
        }

        public async override Task HandleAsync(FetchUserDetailsAction action, IDispatcher dispatcher)
        {
            try
            {
                var profileTask = _userService.GetUserProfile(action.UserId);
                await profileTask;

                // Result is read only after the await, so the task has already completed and
                // reading it does not block.
                if (!profileTask.Result.Succeeded)
                    throw new AppException(profileTask.Result.Message);

                dispatcher.Dispatch(new FetchUserDetailsSuccessAction(profileTask.Result.Data));
            }
            catch(System.Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new FetchUserDetailsFailureAction(e.Message));
            }            
        }

    }
    
}
