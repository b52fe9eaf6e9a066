/*
 * Asks the user service to remove the current user's profile photo and reports the outcome. An
 * unsuccessful result is rethrown as an exception, so it and any thrown error end in the same
 * catch. That catch logs only the message and dispatches RemoveProfilePhotoFailureAction; success
 * dispatches an empty RemoveProfilePhotoSuccessAction.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using System.Threading.Tasks;

namespace TelleRel.Store.UserUseCase.RemoveProfilePhoto
{
    public class RemoveProfilePhotoEffect : Effect<RemoveProfilePhotoAction>
    {
        private readonly ILogger<RemoveProfilePhotoEffect> _logger;
        readonly IUserService _userService;
        public RemoveProfilePhotoEffect(IUserService userService, ILogger<RemoveProfilePhotoEffect> logger)
        {
            _userService = userService;
            _logger = logger;
        }

        public async override Task HandleAsync(RemoveProfilePhotoAction action, IDispatcher dispatcher)
        {
            try
            {
                var result = await _userService.RemoveUserProfilePhoto();
                if (!result.Succeeded)
                    throw new System.Exception(result.Message);

                dispatcher.Dispatch(new RemoveProfilePhotoSuccessAction());
            }
            catch(System.Exception e)
            {
                _logger.LogError(e.Message);
                dispatcher.Dispatch(new RemoveProfilePhotoFailureAction(e.Message));
            }            
        }

    }
}
