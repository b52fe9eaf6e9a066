/*
 * Two markup-only components, each rendering one string parameter as encoded text: a heading with
 * a bottom border and a Bootstrap danger alert. A null string gives an empty element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace TelleRel.Shared.Components
{
    /// <summary>A page's heading.</summary>
    public class NavHeader : ComponentBase
    {
        [Parameter]
        public string Text { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "h1");
            builder.AddAttribute(1, "class", "border-bottom mb-3");
            builder.AddContent(2, Text);
            builder.CloseElement();
        }
    }

    /// <summary>Shows why a page could not be rendered.</summary>
    public class NavErrorCard : ComponentBase
    {
        [Parameter]
        public string ErrorMessage { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "alert alert-danger");
            // Markup in the message shows as literal text, since AddContent encodes strings.
            builder.AddContent(2, ErrorMessage);
            builder.CloseElement();
        }
    }
}
