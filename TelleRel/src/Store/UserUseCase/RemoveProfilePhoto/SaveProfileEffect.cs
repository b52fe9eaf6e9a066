/*
 * Sends the action's profile command to the user service and reports the result. On success it
 * dispatches SaveProfileSuccessAction carrying the same command, whose Photo the reducer copies
 * into UserState. An unsuccessful result or any thrown error is logged by its message and
 * dispatched as SaveProfileFailureAction.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using System.Threading.Tasks;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class SaveProfileEffect : Effect<SaveProfileAction>
    {
        private readonly ILogger<SaveProfileEffect> _logger;
        readonly IUserService _userService;
        public SaveProfileEffect(IUserService userService, ILogger<SaveProfileEffect> logger)
        {
            _userService = userService;
            _logger = logger;
        }

        public async override Task HandleAsync(SaveProfileAction action, IDispatcher dispatcher)
        {
            try
            {                
                var result = await _userService.SaveUserProfile(action.UserProfileCommand);
                if (!result.Succeeded)
                    throw new System.Exception(result.Message);

                dispatcher.Dispatch(new SaveProfileSuccessAction() { UserProfileCommand = action.UserProfileCommand });
            }
            catch (System.Exception e)
            {
                _logger.LogError(e.Message);
                dispatcher.Dispatch(new SaveProfileFailureAction(e.Message));
            }
        }

    }
}
