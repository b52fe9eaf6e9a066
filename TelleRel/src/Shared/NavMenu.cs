/*
 * Renders the side menu as a DevExpress tree view, and only when the inherited node list holds at
 * least one item. The tree gets each node's text, children and has-children flag through the base
 * class expressions. A node template casts each data item to NavMenuItem and draws an icon, the
 * title (a link when the item navigates) and a chevron when the item has sub-nodes. The rendered
 * tree is stored in a base field so the base can expand nodes after render and read each node's
 * expansion state.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using TelleRel.Common.Models;

namespace TelleRel.Shared;

public class NavMenu : NavMenuBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // A null list makes the comparison null, which is not greater than zero, so nothing
        // renders until the state handler has set nodes.
        if (SideMenuTreeNodes?.Count() > 0)
        {
            __builder.OpenComponent<global::DevExpress.Blazor.DxTreeView>(0);
            __builder.AddAttribute(1, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.IEnumerable>((System.Collections.IEnumerable)(SideMenuTreeNodes)));
            // Nodes cannot be selected; the only click behaviour is the expand or collapse set
            // next.
            __builder.AddAttribute(2, "AllowSelectNodes", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(false));
            __builder.AddAttribute(3, "NodeExpandCollapseAction", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.TreeViewNodeExpandCollapseAction>((DevExpress.Blazor.TreeViewNodeExpandCollapseAction)(DevExpress.Blazor.TreeViewNodeExpandCollapseAction.Click)));
            // These expressions receive plain objects and cast them to NavMenuItem, so every item
            // in the data and in SubNodes must be a NavMenuItem or the cast throws.
            __builder.AddAttribute(4, "HasChildrenExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Object, global::System.Boolean>>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Object, global::System.Boolean>>)(WebFoldersTreeViewHasChildrenExpression)));
            __builder.AddAttribute(5, "ChildrenExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Object, global::System.Collections.IEnumerable>>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Object, global::System.Collections.IEnumerable>>)(WebFoldersTreeViewChildrenExpression)));
            __builder.AddAttribute(6, "TextExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::System.Object, global::System.String>>>((global::System.Linq.Expressions.Expression<global::System.Func<global::System.Object, global::System.String>>)(WebFoldersTreeViewTextExpression)));
            __builder.AddAttribute(7, "NodeTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.ITreeViewNodeInfo>)((context) => (__builder2) => {
                // The same cast the expressions rely on; DataItem is a root item or one reached
                // through SubNodes.
                var dataItem = (NavMenuItem) context.DataItem;

                __builder2.OpenElement(8, "div");
                __builder2.AddAttribute(9, "class", "d-flex justify-content-between align-items-center px-2");
                __builder2.OpenElement(10, "div");
                __builder2.AddAttribute(11, "class", "pr-1");
                __builder2.OpenElement(12, "span");
                // The item's Icon string becomes the span's CSS class; aria-hidden keeps screen
                // readers from reading the decorative icon.
                __builder2.AddAttribute(13, "class", dataItem.Icon);
                __builder2.AddAttribute(14, "aria-hidden", "true");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(15, "\r\n                ");
                __builder2.OpenElement(16, "div");
                __builder2.AddAttribute(17, "class", "flex-grow-1");
                // Long titles stay on one line and end with an ellipsis instead of wrapping.
                __builder2.AddAttribute(18, "style", "white-space: nowrap; overflow: hidden; text-overflow: ellipsis;");
                if (dataItem.HasNavigation)
                {
                    __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.Routing.NavLink>(19);
                    // The full title is also given as a tooltip because the visible text may be
                    // cut off.
                    __builder2.AddAttribute(20, "title", dataItem.Title);
                    __builder2.AddAttribute(21, "href", dataItem.NavigateUrl);
                    // With Match All the link is marked active only when the whole current URL
                    // matches, not a prefix.
                    __builder2.AddAttribute(22, "Match", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
                    __builder2.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddContent(24, dataItem.Title);
                    }
                    ));
                    __builder2.CloseComponent();
                }
                else
                {
                    __builder2.AddContent(25, dataItem.Title);
                }

                __builder2.CloseElement();
                __builder2.AddMarkupContent(26, "\r\n                ");
                __builder2.OpenElement(27, "div");
                // The third div is always emitted, even when empty, so the flex layout keeps the
                // same three columns; the chevron appears only when SubNodes is non-null and
                // non-empty.
                if (dataItem.SubNodes?.Count > 0)
                {
                    __builder2.OpenElement(28, "i");
                    __builder2.AddAttribute(29, "class", GetExpandButtonCssClass(dataItem));
                    __builder2.AddAttribute(30, "style", "top: 0");
                    __builder2.CloseElement();
                }

                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            // Stores the tree instance so the base's after-render expansion and chevron lookup can
            // call it.
            __builder.AddComponentReferenceCapture(31, (__value) => {
                SideMenuTreeView = (DevExpress.Blazor.DxTreeView)__value;
            }
            );
            __builder.CloseComponent();
        }
    
    }
}
