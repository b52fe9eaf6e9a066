/*
 * Reads a culture code through a JS interop extension and looks it up among the supported
 * cultures. It then dispatches the match as a result action. A failure is only logged and no
 * result action follows, so AppState keeps its previous culture.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using TelleRel.Common;
using TelleRel.Common.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Store.AppUseCase.GetCurrentCulture;

public class GetCurrentCultureEffect : Effect<GetCurrentCultureAction>
{
    //logger
    private readonly ILogger<GetCurrentCultureEffect> _logger;
    private readonly IJSRuntime _jsRuntime;
    public GetCurrentCultureEffect(ILogger<GetCurrentCultureEffect> logger, IJSRuntime jsRuntime)
    {
        _logger = logger;
        _jsRuntime = jsRuntime;
    }

    public override async Task HandleAsync(GetCurrentCultureAction action,
        IDispatcher dispatcher)
    {
        try
        {
            var cultureCookie = await _jsRuntime.GetCultureCookie();

            // Matches by Equals on Code. An unknown or null cookie gives null, which is still
            // dispatched and clears CurrentCulture.
            var currentCulture = WebConstants.SupportedCultures
                .FirstOrDefault(p => p.Code.Equals(cultureCookie));
            
            dispatcher.Dispatch(new GetCurrentCultureResultAction(currentCulture));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
        }
    }
}
