/*
 * Builds the app's root render tree by hand: a Fluxor StoreInitializer first, then a Router that
 * scans the assembly containing Program for routable pages. A matched route renders through
 * AuthorizeRouteView with EmptyLayout as the default layout, and a user who fails authorization is
 * sent to RedirectToLogin. An unmatched route shows a fixed message inside EmptyLayout, wrapped in
 * CascadingAuthenticationState.
 */
using Fluxor.Blazor.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using TelleRel.Pages;
using TelleRel.Shared.Layouts;

namespace TelleRel
{
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // StoreInitializer is placed ahead of the Router so that store initialization comes
            // first in the tree. The integer arguments throughout are Blazor sequence numbers,
            // which the diff relies on, so each one must stay a unique constant literal.
            builder.OpenComponent<StoreInitializer>(0);
            builder.CloseComponent();
            builder.AddMarkupContent(1, "\r\n\r\n");

            builder.OpenComponent<Router>(2);
            builder.AddAttribute(3, nameof(Router.AppAssembly), typeof(Program).Assembly);
            builder.AddAttribute(4, nameof(Router.Found), (RenderFragment<RouteData>)(routeData => found =>
            {
                found.OpenComponent<AuthorizeRouteView>(5);
                found.AddAttribute(6, nameof(AuthorizeRouteView.RouteData), routeData);
                found.AddAttribute(7, nameof(AuthorizeRouteView.DefaultLayout), typeof(EmptyLayout));
                // This fragment ignores the AuthenticationState it receives and renders
                // RedirectToLogin in every not-authorized case.
                found.AddAttribute(8, nameof(AuthorizeRouteView.NotAuthorized),
                    (RenderFragment<AuthenticationState>)(context => notAuthorized =>
                    {
                        notAuthorized.OpenComponent<RedirectToLogin>(9);
                        notAuthorized.CloseComponent();
                    }));
                found.CloseComponent();
            }));
            builder.AddAttribute(10, nameof(Router.NotFound), (RenderFragment)(notFound =>
            {
                // The not-found branch adds its own CascadingAuthenticationState because it does
                // not go through AuthorizeRouteView.
                notFound.OpenComponent<CascadingAuthenticationState>(11);
                notFound.AddAttribute(12, nameof(CascadingAuthenticationState.ChildContent), (RenderFragment)(authState =>
                {
                    authState.OpenComponent<LayoutView>(13);
                    authState.AddAttribute(14, nameof(LayoutView.Layout), typeof(EmptyLayout));
                    authState.AddAttribute(15, nameof(LayoutView.ChildContent), (RenderFragment)(layout =>
                    {
                        layout.AddMarkupContent(16, "<p>Sorry, there's nothing at this address.</p>");
                    }));
                    authState.CloseComponent();
                }));
                notFound.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
