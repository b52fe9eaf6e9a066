/*
 * Draws a popup title bar: the bold title on the left and, on the right, an icon link that
 * forwards clicks to the CloseButtonClicked callback the parent supplies.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace TelleRel.Shared.Components.Popups
{
    /// <summary>A popup's title bar with its close button.</summary>
    public class NavPopupHeader : ComponentBase
    {
        [Parameter]
        public string Text { get; set; }

        [Parameter]
        public EventCallback CloseButtonClicked { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-between align-items-center w-100");
            builder.OpenElement(2, "b");
            builder.AddContent(3, Text);
            builder.CloseElement();
            builder.OpenElement(4, "a");
            builder.AddAttribute(5, "class", "close oi oi-x");
            builder.AddAttribute(6, "role", "button");
            // If the parent gives no callback, InvokeAsync does nothing and the link has no
            // effect; the anchor has no href, so a click never navigates.
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseButtonClicked.InvokeAsync()));
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
