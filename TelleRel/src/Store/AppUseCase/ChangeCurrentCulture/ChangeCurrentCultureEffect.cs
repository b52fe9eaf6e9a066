/*
 * Switches culture by leaving the client app. It builds a query string holding the culture code
 * and the current path, then forces a full page load of /Culture/SetCulture. Errors are only
 * logged, so the store never sees a result action from this effect.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace TelleRel.Store.AppUseCase.ChangeCurrentCulture;

public class ChangeCurrentCultureEffect : Effect<ChangeCurrentCultureAction>
{
    //logger
    private readonly ILogger<ChangeCurrentCultureEffect> _logger;
    private readonly NavigationManager _navigationManager;

    public ChangeCurrentCultureEffect(ILogger<ChangeCurrentCultureEffect> logger, NavigationManager navigationManager)
    {
        _logger = logger;
        _navigationManager = navigationManager;
    }

    public override Task HandleAsync(ChangeCurrentCultureAction action,
        IDispatcher dispatcher)
    {
        try
        {
            var returnUrl = new Uri(_navigationManager.Uri)
                .GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
            var url =
                $"?culture={Uri.EscapeDataString(action.CurrentCulture.Code)}&redirectUri={Uri.EscapeDataString(returnUrl)}";
            
            // With forceLoad set to true the browser makes a real request instead of routing on
            // the client.
            _navigationManager.NavigateTo("/Culture/SetCulture" + url, true);
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
        }
        
        return Task.CompletedTask;
    }
}
