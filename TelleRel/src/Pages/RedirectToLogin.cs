/*
 * On initialization, dispatches a Fluxor routing GoAction so the store's routing middleware
 * navigates to the login page.
 */
using Fluxor;
using Fluxor.Blazor.Web.Middlewares.Routing;
using Microsoft.AspNetCore.Components;

namespace TelleRel.Pages;

public class RedirectToLogin : ComponentBase
{
    [Inject] public IDispatcher Dispatcher { get; set; } = null!;
    
    protected override void OnInitialized()
    {
        base.OnInitialized();
        Dispatcher.Dispatch(new GoAction("/login"));
    }
}
