using System.Collections.Generic;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TelleRel.Store.NavigatedItemUseCase;

namespace TelleRel.Shared.Components
{
    /// <summary>The path to the current page, as the navigated-item state holds it.</summary>
    public class NavBreadcrumb : FluxorComponent
    {
        [Inject]
        public IState<NavigatedItemState> NavigatedItemState { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            builder.AddMultipleAttributes(1, Attributes);
            foreach (var item in NavigatedItemState.Value.NavigatedMenuItems ?? new List<Common.Models.NavigatedMenuItem>())
            {
                builder.OpenElement(2, "a");
                builder.AddAttribute(3, "href", item.NavigationUrl);
                builder.AddAttribute(4, "class", "mr-2");
                builder.AddContent(5, item.Title);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
