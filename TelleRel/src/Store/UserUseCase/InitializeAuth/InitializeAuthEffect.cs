/*
 * Asks the auth state provider whether a user is already authenticated. If so, it reads the stored
 * access token and dispatches it as a SignInSuccessAction, so it runs through the same success
 * path as a fresh sign-in. An unauthenticated state dispatches nothing.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using TelleRel.Store.UserUseCase.SignIn;
using TelleRel.Provider;

namespace TelleRel.Store.UserUseCase.InitializeAuth
{
    public class InitializeAuthEffect : Effect<InitializeAuthAction>
    {
        private readonly NavAuthStateProvider _authStateProvider;
        private readonly ILogger<InitializeAuthEffect> _logger;
        public InitializeAuthEffect(NavAuthStateProvider authState, ILogger<InitializeAuthEffect> logger)
        {
            _authStateProvider = authState;
            _logger = logger;
        }
       

        public async override Task HandleAsync(InitializeAuthAction action, IDispatcher dispatcher)
        {
            try
            {
                var state = await _authStateProvider.GetAuthenticationStateAsync();
                if (state.User.Identity.IsAuthenticated)
                {
                    var tokenDto = await _authStateProvider.GetAccessTokenAsync();                    
                    dispatcher.Dispatch(new SignInSuccessAction(tokenDto));
                }               
            }
            catch (Exception e)
            {
                // Errors are only logged; no failure action is dispatched, so UserState is left
                // unchanged.
                _logger.LogError(e, e.Message);               
            }            
        }

    }
}
