/*
 * Layout that renders the routed page body directly, with no surrounding markup, header or menu.
 */
using Microsoft.AspNetCore.Components;

namespace TelleRel.Shared.Layouts
{
    public class EmptyLayout
        : LayoutComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddContent(0, Body);
        }
    }
}
