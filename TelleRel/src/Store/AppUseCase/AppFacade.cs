/*
 * Lets components reach the Fluxor store by dispatching actions: one changes the culture, one asks
 * for the current culture. Effects handle both later, after these methods have returned.
 */
using Fluxor;
using TelleRel.Common.Models;
using TelleRel.Store.AppUseCase.ChangeCurrentCulture;
using TelleRel.Store.AppUseCase.GetCurrentCulture;

namespace TelleRel.Store.AppUseCase;

public class AppFacade
{
    private readonly IDispatcher _dispatcher;

    public AppFacade(IDispatcher dispatcher)
    {
        _dispatcher = dispatcher;
    }
        
    public void SetCurrentCulture(Culture currentCulture)
    {
        _dispatcher.Dispatch(new ChangeCurrentCultureAction {CurrentCulture = currentCulture});
    }
        
    /// <summary>
    /// The culture shows up in AppState.CurrentCulture only after the effect dispatches its result
    /// action.
    /// </summary>
    public void GetCurrentCulture()
    {
        _dispatcher.Dispatch(new GetCurrentCultureAction());
    }
}
