/*
 * Renders the side menu as a DevExpress tree view built directly on the render tree, drawing each
 * menu entry through a custom node template. The nodes, the child, has-children and text
 * expressions, and the SideMenuTreeView field all come from NavMenuBase; this class only reads the
 * nodes and writes the captured tree view reference back. Each node shows an icon, a title that
 * becomes a NavLink when the item has navigation, and an expand glyph when it has sub nodes.
 */
using System;
using System.Linq;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using TelleRel.Common.Models;

namespace TelleRel.Shared
{
    public class NavMenu : NavMenuBase
    {
        /// <summary>
        /// The sequence numbers passed to the builder are fixed literals that Blazor's diffing uses
        /// to match frames between renders, so each call site keeps its own number; reusing or
        /// computing them would make updates match the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null list yields null, which does not compare as greater than zero, so both a null
            // and an empty collection render nothing, not even an empty tree; Count() enumerates
            // the sequence on every render.
            if (!(SideMenuTreeNodes?.Count() > 0))
                return;

            builder.AddContent(0, "    ");
            builder.OpenComponent<DxTreeView>(1);
            builder.AddAttribute(2, "Data", SideMenuTreeNodes);
            // Selection is off and nodes expand only from the expand button, so clicking a title
            // follows its link rather than toggling the node.
            builder.AddAttribute(3, "AllowSelectNodes", false);
            builder.AddAttribute(4, "NodeExpandCollapseAction", TreeViewNodeExpandCollapseAction.ButtonClick);
            builder.AddAttribute(5, "HasChildrenExpression", WebFoldersTreeViewHasChildrenExpression);
            builder.AddAttribute(6, "ChildrenExpression", WebFoldersTreeViewChildrenExpression);
            builder.AddAttribute(7, "TextExpression", WebFoldersTreeViewTextExpression);
            builder.AddAttribute(8, "NodeTemplate", (RenderFragment<ITreeViewNodeInfo>)(context => nodeBuilder =>
            {
                nodeBuilder.AddMarkupContent(9, "\r\n");
                // DataItem is cast directly, so Data must hold only NavMenuItem objects; any other
                // type throws an InvalidCastException when that node renders.
                var dataItem = (NavMenuItem)context.DataItem;
                nodeBuilder.AddContent(10, "            ");
                nodeBuilder.OpenElement(11, "div");
                nodeBuilder.AddAttribute(12, "class", "d-flex justify-content-between align-items-center px-2");
                nodeBuilder.AddMarkupContent(13, "\r\n                ");

                nodeBuilder.OpenElement(14, "div");
                nodeBuilder.AddAttribute(15, "class", "pr-1");
                nodeBuilder.AddMarkupContent(16, "\r\n                    ");
                nodeBuilder.OpenElement(17, "span");
                // The item's Icon string becomes the CSS class list of an empty span that screen
                // readers skip.
                nodeBuilder.AddAttribute(18, "class", dataItem.Icon);
                nodeBuilder.AddAttribute(19, "aria-hidden", "true");
                nodeBuilder.CloseElement();
                nodeBuilder.AddMarkupContent(20, "\r\n                ");
                nodeBuilder.CloseElement();
                nodeBuilder.AddMarkupContent(21, "\r\n                ");

                nodeBuilder.OpenElement(22, "div");
                nodeBuilder.AddAttribute(23, "class", "flex-grow-1");
                // Keeps long titles on one line and cuts them off with an ellipsis, so the icon
                // and expand glyph columns stay in place.
                nodeBuilder.AddAttribute(24, "style", "white-space: nowrap; overflow: hidden; text-overflow: ellipsis;");
                nodeBuilder.AddMarkupContent(25, "\r\n");
                // Items with navigation become a NavLink whose tooltip and text are both the
                // title; NavLinkMatch.All marks the link active only when the whole current URL
                // matches NavigateUrl, not just a prefix.
                if (dataItem.HasNavigation)
                {
                    nodeBuilder.AddContent(26, "                        ");
                    nodeBuilder.OpenComponent<NavLink>(27);
                    nodeBuilder.AddAttribute(28, "title", dataItem.Title);
                    nodeBuilder.AddAttribute(29, "href", dataItem.NavigateUrl);
                    nodeBuilder.AddAttribute(30, "Match", NavLinkMatch.All);
                    nodeBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(linkBuilder =>
                    {
                        linkBuilder.AddMarkupContent(32, "\r\n                            ");
                        linkBuilder.AddContent(33, dataItem.Title);
                        linkBuilder.AddMarkupContent(34, "\r\n                        ");
                    }));
                    nodeBuilder.CloseComponent();
                    nodeBuilder.AddMarkupContent(35, "\r\n");
                }
                else
                {
                    // Items without navigation show their title as plain, non-clickable text.
                    nodeBuilder.AddContent(36, dataItem.Title);
                }
                nodeBuilder.AddContent(37, "                ");
                nodeBuilder.CloseElement();
                nodeBuilder.AddMarkupContent(38, "\r\n                ");

                nodeBuilder.OpenElement(39, "div");
                nodeBuilder.AddMarkupContent(40, "\r\n");
                // The glyph appears only when SubNodes is non-null and non-empty; its class comes
                // from GetExpandButtonCssClass in the base.
                if (dataItem.SubNodes?.Count > 0)
                {
                    nodeBuilder.AddContent(41, "                        ");
                    nodeBuilder.OpenElement(42, "i");
                    nodeBuilder.AddAttribute(43, "class", GetExpandButtonCssClass(dataItem));
                    nodeBuilder.AddAttribute(44, "style", "top: 0");
                    nodeBuilder.CloseElement();
                    nodeBuilder.AddMarkupContent(45, "\r\n");
                }
                nodeBuilder.AddContent(46, "                ");
                nodeBuilder.CloseElement();
                nodeBuilder.AddMarkupContent(47, "\r\n            ");

                nodeBuilder.CloseElement();
                nodeBuilder.AddMarkupContent(48, "\r\n        ");
            }));
            // Stores the rendered DxTreeView instance in SideMenuTreeView, so code in the base
            // class can reach the live component.
            builder.AddComponentReferenceCapture(49, reference => SideMenuTreeView = (DxTreeView)reference);
            builder.CloseComponent();
            builder.AddMarkupContent(50, "\r\n");
        }
    }
}
