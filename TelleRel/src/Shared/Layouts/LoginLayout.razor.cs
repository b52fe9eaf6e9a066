/*
 * Renders only the page body; deriving from FluxorLayout lets its injected Fluxor state trigger
 * re-renders.
 */
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;

namespace TelleRel.Shared.Layouts
{
    public class LoginLayout
        : FluxorLayout
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddContent(0, Body);
        }
    }
}
