/*
 * Renders one dashboard tile from the NavWidgetItem in Item: a header with optional menu, the
 * centred content, an optional footer link and a shared style block. The component keeps no state
 * of its own; each render reads Item afresh. A click on the menu's remove entry runs
 * OnRemoveClick, which hands Item.Id to the OnRemove callback, so the parent decides what removal
 * means.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Localization;
using TelleRel.Common.Models;
using System;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.NavWidget
{
    /// <summary>
    /// Dashboard tile with header text, an optional action menu holding a remove entry, a large
    /// central content value and an optional footer link.
    /// </summary>
    public class NavWidget : ComponentBase
    {
        /// <summary>
        /// Must be set before the first render, because the header, content and footer read its
        /// members directly and a null Item throws there.
        /// </summary>
        [Parameter]
        public NavWidgetItem Item { get; set; }

        /// <summary>
        /// Receives the tile's Guid when the remove entry is clicked. The tile does not hide
        /// itself, so it stays on screen until the parent stops rendering it.
        /// </summary>
        [Parameter]
        public EventCallback<Guid> OnRemove { get; set; }

        /// <summary>
        /// Left at its default of false, no toolbar is rendered and the tile offers no way to raise
        /// OnRemove.
        /// </summary>
        [Parameter]
        public bool ShowActionMenu { get; set; }

        /// <summary>
        /// Supplies the remove entry and footer link texts by key, so both follow the current
        /// culture.
        /// </summary>
        [Inject]
        public INavLocalizer L { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "nav-widget");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "nav-widget-header d-flex justify-content-between align-items-center");
            __builder.OpenElement(4, "span");
            __builder.AddAttribute(5, "class", "font-weight-bold");
            // Added as text content, so any markup in HeaderText is shown literally, not rendered.
            __builder.AddContent(6, Item.HeaderText);
            __builder.CloseElement();
            if (ShowActionMenu)
            {
                // The menu is a single right-aligned ellipsis item whose drop-down holds the
                // remove entry.
                __builder.OpenComponent<DxToolbar>(7);
                __builder.AddAttribute(8, "DropDownDisplayMode", (object)(DropDownDisplayMode.DropDown));
                __builder.AddAttribute(9, "ItemRenderStyleMode", (object)(ToolbarRenderStyleMode.Plain));
                __builder.AddAttribute(10, "Items", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<DxToolbarItem>(11);
                    __builder2.AddAttribute(12, "IconCssClass", "oi oi-ellipses");
                    __builder2.AddAttribute(13, "Alignment", (object)(ToolbarItemAlignment.Right));
                    __builder2.AddAttribute(14, "BeginGroup", true);
                    __builder2.AddAttribute(15, "DropDownDisplayMode", (object)(DropDownDisplayMode.DropDown));
                    __builder2.AddAttribute(16, "Items", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<DxToolbarItem>(17);
                        __builder3.AddAttribute(18, "Text", (string)(L["NavWidget.RemoveButtonText"]));
                        // The toolbar's click arguments are passed on but not read; only the
                        // item's Id matters for removal.
                        __builder3.AddAttribute(19, "Click", EventCallback.Factory.Create<DevExpress.Blazor.ToolbarItemClickEventArgs>(this, (System.Func<DevExpress.Blazor.ToolbarItemClickEventArgs, System.Threading.Tasks.Task>)(OnRemoveClick)));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(20, "\r\n\r\n    ");
            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "class", "nav-widget-content d-flex justify-content-center");
            // The large 56px font from the style block below applies to whatever Content renders
            // here.
            __builder.AddContent(23, Item.Content);
            __builder.CloseElement();
            // The footer link appears only when a navigation URL is set.
            if (!string.IsNullOrWhiteSpace(Item.NavigationUrl))
            {
                __builder.OpenElement(24, "div");
                __builder.AddAttribute(25, "class", "nav-widget-footer d-flex justify-content-end");
                __builder.OpenElement(26, "a");
                // The URL is used as given; a relative one resolves against the page's base
                // address.
                __builder.AddAttribute(27, "href", Item.NavigationUrl);
                __builder.AddContent(28, L["NavWidget.ShowAllText"]);
                // The image path is relative too, so the chevron loads only where
                // img/chevron_right.svg is served under the base address.
                __builder.AddMarkupContent(29, "\r\n                <img src=\"img/chevron_right.svg\" class=\"nav-chevron-icon\">");
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(30, "\r\n\r\n\r\n");
            // These rules use fixed class names shared by all tiles. The 56px content font suits a
            // short figure, and the filter tints the chevron image.
            __builder.AddMarkupContent(31, "<style>\r\n    .nav-widget {\r\n        padding: 12px 16px;\r\n        box-shadow: 0 0 3px 2px #eee;\r\n        border-radius: 4px;\r\n    }\r\n\r\n    .nav-widget-header span {\r\n        font-size: 12px;\r\n    }\r\n\r\n    .nav-widget-content {\r\n        font-size: 56px;\r\n        padding: 24px 0;\r\n    }\r\n\r\n    .nav-widget-footer a {\r\n        font-size: 12px;\r\n        font-weight: 600;\r\n        color: #0000ff;\r\n    }\r\n\r\n    .nav-chevron-icon {\r\n        width: 15px;\r\n        height: 15px;\r\n        filter: invert(38%) sepia(86%) saturate(2975%) hue-rotate(189deg) brightness(104%) contrast(105%);\r\n    }\r\n</style>");
        }

        /// <summary>
        /// The argument is unused; removal always targets this tile's Item.
        /// </summary>
        private async Task OnRemoveClick(DevExpress.Blazor.ToolbarItemClickEventArgs obj)
        {
            // Passes the tile's Id so the parent knows which item to remove. With no handler
            // bound, the call does nothing.
            await OnRemove.InvokeAsync(Item.Id);
        }
    }
}
