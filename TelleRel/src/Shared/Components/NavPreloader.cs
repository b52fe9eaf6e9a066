/*
 * Renders a flex container holding the localized "Common.Loading" text; it takes no parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;

namespace TelleRel.Shared.Components
{
    public class NavPreloader : ComponentBase
    {
        [Inject]
        private INavLocalizer L { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-start");
            __builder.OpenElement(2, "div");
            // The text comes from the injected localizer, so it follows the current culture.
            __builder.AddContent(3, L["Common.Loading"]);
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
