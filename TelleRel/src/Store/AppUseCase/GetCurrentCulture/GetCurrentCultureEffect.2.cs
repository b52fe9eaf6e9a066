/*
 * Handles GetCurrentCultureAction by reading the culture cookie through JavaScript interop and
 * picking the supported culture whose Code matches it. It then dispatches
 * GetCurrentCultureResultAction with that culture, which may be null.
 */
using Fluxor;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using TelleRel.Common;
using TelleRel.Common.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Store.AppUseCase.GetCurrentCulture
{
    public class GetCurrentCultureEffect : Effect<GetCurrentCultureAction>
    {
        private readonly ILogger<GetCurrentCultureEffect> _logger;
        private readonly IJSRuntime _jsRuntime;

        public GetCurrentCultureEffect(ILogger<GetCurrentCultureEffect> logger, IJSRuntime jsRuntime)
        {
            _logger = logger;
            _jsRuntime = jsRuntime;
        }

        /// <summary>
        /// Fluxor calls this after the reducers have seen the action, and the result goes out as a
        /// separate action for the reducers to store.
        /// </summary>
        public override async Task HandleAsync(GetCurrentCultureAction action, IDispatcher dispatcher)
        {
            try
            {
                var cultureCookie = await _jsRuntime.GetCultureCookie();
                // Exact, case-sensitive match on Code; an unknown or missing cookie gives null.
                var currentCulture = WebConstants.SupportedCultures.FirstOrDefault(p => p.Code.Equals(cultureCookie));
                dispatcher.Dispatch(new GetCurrentCultureResultAction(currentCulture));
            }
            catch (Exception e)
            {
                // Errors are only logged, so the state keeps its previous culture.
                _logger.LogError(e, e.Message);
            }
        }
    }
}
