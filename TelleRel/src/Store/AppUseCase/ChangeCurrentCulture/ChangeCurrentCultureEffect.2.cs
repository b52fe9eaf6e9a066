/*
 * Handles a ChangeCurrentCultureAction by sending the browser to a server culture endpoint with a
 * full page load. It passes the target culture code and a redirect address pointing back to the
 * current page. Errors are only logged; no result or failure action is dispatched.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture
{
    public class ChangeCurrentCultureEffect : Effect<ChangeCurrentCultureAction>
    {
        private readonly ILogger<ChangeCurrentCultureEffect> _logger;
        private readonly NavigationManager _navigationManager;

        public ChangeCurrentCultureEffect(
            ILogger<ChangeCurrentCultureEffect> logger,
            NavigationManager navigationManager)
        {
            _logger = logger;
            _navigationManager = navigationManager;
        }

        public override Task HandleAsync(ChangeCurrentCultureAction action, IDispatcher dispatcher)
        {
            try
            {
                var uri = new System.Uri(_navigationManager.Uri)
                    .GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
                var cultureEscaped = Uri.EscapeDataString(action.CurrentCulture.Code);
                // Escaping the redirect makes characters such as & or ? inside it stay part of
                // redirectUri instead of splitting the outer query.
                var uriEscaped = Uri.EscapeDataString(uri);

                // forceLoad makes the browser issue a real request, so the server endpoint runs
                // instead of client-side routing.
                _navigationManager.NavigateTo(
                    $"/Culture/SetCulture?culture={cultureEscaped}&redirectUri={uriEscaped}",
                    forceLoad: true);
            }
            catch (Exception e)
            {
                // A null culture or a malformed URI ends here and is only logged.
                _logger.LogError(e, e.Message);
            }
            return Task.CompletedTask;
        }
    }
}
