/*
 * Revokes the current token through the authentication service and reports the outcome. An
 * unsuccessful result is rethrown, so it joins thrown errors in the catch, which logs and
 * dispatches SignOutFailureAction. On success, the boolean the service returns is passed on in
 * SignOutSuccessAction, whose effect removes the stored token.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using System.Threading.Tasks;
using System;

namespace TelleRel.Store.UserUseCase.SignOut
{
    public class SignOutEffect : Effect<SignOutAction>
    {
        private readonly IAuthenticationService _authService;
        private readonly ILogger<SignOutEffect> _logger;
        public SignOutEffect(IAuthenticationService authService, ILogger<SignOutEffect> logger)
        {
            _logger = logger;
            _authService = authService;
        }
        public override async Task HandleAsync(SignOutAction action, IDispatcher dispatcher)
        {
            try
            {
                var result = await _authService.RevokeTokenAsync();
                if (!result.Succeeded)
                {
                    throw new Exception(result.Message);
                }
                dispatcher.Dispatch(new SignOutSuccessAction(result.Data));
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
                dispatcher.Dispatch(new SignOutFailureAction(e.Message));
            }
        }
    }
}
