/*
 * Wraps the caller's NavWidgetItems fragment in a div laid out as a CSS grid, with the grid rules
 * emitted in a style block.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TelleRel.Common.Models;

namespace TelleRel.Shared.Components.NavWidget
{
    public class NavWidgetContainer : ComponentBase
    {
        [Parameter]
        public RenderFragment NavWidgetItems { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "nav-widget-container");
            __builder.AddContent(2, NavWidgetItems);
            __builder.CloseElement();
            __builder.AddMarkupContent(3, "\r\n\r\n\r\n");
            // Three equal columns whose minimum of zero lets them shrink below their content
            // width, equal-height auto rows and a 24px gap.
            __builder.AddMarkupContent(4, "<style>\r\n    .nav-widget-container {\r\n        grid-template-columns: repeat(3, minmax(0, 1fr));\r\n        grid-auto-rows: minmax(0, 1fr);\r\n        grid-gap: 24px;\r\n        padding: 0;\r\n        display: grid;\r\n    }\r\n</style>");
        }
    }
}
