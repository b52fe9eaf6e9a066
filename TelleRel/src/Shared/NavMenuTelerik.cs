/*
 * Renders the side navigation. When SideMenuTreeNodes holds any item, a Telerik drawer in push,
 * mini mode lists the visible items through a custom template and hosts the breadcrumb and the
 * page content inside an error boundary. The drawer's Expanded state is two-way bound to
 * DrawerExpanded, and both the drawer's selection event and each item's click go to OnItemSelect.
 * When expanded, each item shows an indented icon, a NavLink or a plain title, and a chevron if it
 * has visible sub-nodes; when collapsed, it shows only an icon link. The drawer and error boundary
 * instances are captured into Drawer and ErrorBoundary, and a style block is emitted in every
 * case.
 */
using NavSmartLib.Shared.Extensions;
using TelleRel.Common.Models;
using Telerik.Blazor.Components;

namespace TelleRel.Shared
{
    public class NavMenuTelerik : NavMenuTelerikBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // A null sequence yields null, and null > 0 is false. With no nodes, neither the
            // drawer nor BodyContent is rendered; only the style block below is.
            if (SideMenuTreeNodes?.Count() > 0)
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "style", "width:100%");
                __builder.OpenComponent<Telerik.Blazor.Components.TelerikDrawer<TelleRel.Common.Models.NavMenuItem>>(2);
                __builder.AddAttribute(3, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<TelleRel.Common.Models.NavMenuItem>>(SideMenuTreeNodes));
                // Mini mode keeps a narrow strip visible while collapsed, and the icon-only branch
                // of the template fills that strip.
                __builder.AddAttribute(4, "MiniMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // Push mode moves the content area aside when the drawer opens instead of
                // overlaying it.
                __builder.AddAttribute(5, "Mode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.Components.DrawerMode>(DrawerMode.Push));
                // Selections raised by the drawer itself go to OnItemSelect, the same handler each
                // list item's click uses.
                __builder.AddAttribute<TelleRel.Common.Models.NavMenuItem>(6, "SelectedItemChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<TelleRel.Common.Models.NavMenuItem>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TelleRel.Common.Models.NavMenuItem>((object)this, new System.Action<TelleRel.Common.Models.NavMenuItem>(OnItemSelect))));
                __builder.AddAttribute(7, "Width", "320px");
                __builder.AddAttribute(8, "Expanded", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(DrawerExpanded));
                // Two-way binding: when the drawer opens or closes it writes the new value into
                // DrawerExpanded, and the template reads that value on the next render to choose
                // expanded or collapsed markup.
                __builder.AddAttribute<bool>(9, "ExpandedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, (System.Action<bool>)(__value => DrawerExpanded = __value), DrawerExpanded))));
                // Replaces the drawer's default item rendering. The context is the whole Data
                // sequence, which the ancestor lookups below also search.
                __builder.AddAttribute(10, "Template", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment<IEnumerable<TelleRel.Common.Models.NavMenuItem>>)((context) => (__builder2) =>
                {
                    __builder2.OpenElement(11, "div");
                    __builder2.AddAttribute(12, "class", "k-drawer-items");
                    __builder2.AddAttribute(13, "role", "menubar");
                    __builder2.AddAttribute(14, "aria-orientation", "vertical");
                    __builder2.OpenElement(15, "ul");

                    // Only items with Visible set produce an li, in the order of Data. Hidden
                    // items can still be found as ancestors, because the lookups below search the
                    // unfiltered context.
                    foreach (var itemData in context.ToList().FindAll(n => n.Visible))
                    {
                        // This copy is what the click lambda and the child-content fragments
                        // capture.
                        var dataItem = itemData;
                        __builder2.OpenElement(16, "li");
                        // The li's own click also calls OnItemSelect with this item, so clicks
                        // anywhere in the row select it.
                        __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(17, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (System.Action)(() => this.OnItemSelect(dataItem))));
                        __builder2.AddAttribute(18, "class", "k-drawer-item");

                        if (DrawerExpanded)
                        {
                            // Items with navigation render a NavLink. The others get only an
                            // optional icon and plain text.
                            if (dataItem.HasNavigation)
                            {
                                // True only when the parent, the grandparent and the
                                // great-grandparent are all found in context by Id. For item D
                                // with parent C, C's parent B and B's parent A, the level-3 branch
                                // is taken. The && order matters, because each later clause reads
                                // ParentId from a lookup that an earlier clause has already shown
                                // to be non-null.
                                if (dataItem.ParentId != null && context.FirstOrDefault(x => x.Id == dataItem.ParentId) != null && context.FirstOrDefault(x => x.Id == context.FirstOrDefault(e => e.Id == dataItem.ParentId).ParentId) != null && context.FirstOrDefault(x => x.Id == context.FirstOrDefault(e => e.Id == context.FirstOrDefault(f => f.Id == dataItem.ParentId).ParentId).ParentId) != null)
                                {
                                    __builder2.OpenElement(19, "div");
                                    // Level 3 is fixed here rather than taken from
                                    // GetLevelCssClass, giving the 60px indent defined in the
                                    // style block.
                                    __builder2.AddAttribute(20, "class", "k-level-3 pr-1");
                                    __builder2.OpenComponent<Telerik.Blazor.Components.TelerikIcon>(21);
                                    __builder2.AddAttribute(22, "IconClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(dataItem.Icon));
                                    __builder2.CloseComponent();
                                    __builder2.CloseElement();
                                    __builder2.AddMarkupContent(23, "\r\n                                            ");
                                    __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(24);
                                    // Only deepest-level links get inline ellipsis styling, on top
                                    // of the menu-item class.
                                    __builder2.AddAttribute(25, "style", "overflow:hidden;text-overflow:ellipsis");
                                    __builder2.AddAttribute(26, "title", dataItem.Title);
                                    __builder2.AddAttribute(27, "href", dataItem.NavigateUrl);
                                    // NavLinkMatch.All marks a link active only when the whole
                                    // current URL matches its href, so parent URLs are not
                                    // highlighted on child pages.
                                    __builder2.AddAttribute(28, "Match", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
                                    __builder2.AddAttribute(29, "class", "menu-item");
                                    __builder2.AddAttribute(30, "ChildContent", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                                    {
                                        __builder3.AddContent(31, dataItem.Title);
                                    }));
                                    __builder2.CloseComponent();
                                }
                                else
                                {
                                    __builder2.OpenElement(32, "div");
                                    // For shallower items, GetLevelCssClass picks the indent
                                    // class, and pr-1 adds a little right padding.
                                    __builder2.AddAttribute(33, "class", GetLevelCssClass(dataItem) + " pr-1");
                                    __builder2.OpenComponent<Telerik.Blazor.Components.TelerikIcon>(34);
                                    __builder2.AddAttribute(35, "IconClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(dataItem.Icon));
                                    __builder2.CloseComponent();
                                    __builder2.CloseElement();
                                    __builder2.AddMarkupContent(36, "\r\n                                            ");
                                    __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(37);
                                    __builder2.AddAttribute(38, "title", dataItem.Title);
                                    __builder2.AddAttribute(39, "href", dataItem.NavigateUrl);
                                    __builder2.AddAttribute(40, "Match", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
                                    __builder2.AddAttribute(41, "class", "menu-item");
                                    __builder2.AddAttribute(42, "ChildContent", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                                    {
                                        __builder3.AddContent(43, dataItem.Title);
                                    }));
                                    __builder2.CloseComponent();
                                }
                            }
                            else
                            {
                                // Items without navigation get an icon wrapper only when Icon is
                                // non-empty, then the title as plain text. Selecting them relies
                                // on the li click above.
                                if (!string.IsNullOrEmpty(dataItem.Icon))
                                {
                                    __builder2.OpenElement(44, "div");
                                    __builder2.AddAttribute(45, "class", GetLevelCssClass(dataItem) + " pr-1");
                                    __builder2.OpenComponent<Telerik.Blazor.Components.TelerikIcon>(46);
                                    __builder2.AddAttribute(47, "IconClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(dataItem.Icon));
                                    __builder2.CloseComponent();
                                    __builder2.CloseElement();
                                }

                                __builder2.AddContent(48, dataItem.Title);
                            }

                            // A down chevron means expanded with at least one visible sub-node,
                            // and a right chevron means collapsed with one. Because of ?. and ==
                            // true, a null SubNodes or no visible sub-nodes shows no chevron.
                            if (dataItem.Expanded && dataItem.SubNodes?.FindAll(s => s.Visible)?.Any() == true)
                            {
                                // Absolute positioning pins the chevron to the right edge of the
                                // item.
                                __builder2.AddMarkupContent(49, "<span class=\"k-icon k-i-arrow-chevron-down\" style=\"position:absolute; right:0; line-height: inherit; margin: 0 8px\"></span>");
                            }
                            else if (!dataItem.Expanded && dataItem.SubNodes?.FindAll(s => s.Visible)?.Any() == true)
                            {
                                __builder2.AddMarkupContent(50, "<span class=\"k-icon k-i-arrow-chevron-right\" style=\"position:absolute; right:0; line-height: inherit; margin: 0 8px\"></span>");
                            }
                        }
                        else
                        {
                            // Collapsed, every visible item becomes an icon-only NavLink to
                            // NavigateUrl, with the title attribute as hover text, whatever its
                            // HasNavigation or depth.
                            __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.NavLink>(51);
                            __builder2.AddAttribute(52, "title", dataItem.Title);
                            __builder2.AddAttribute(53, "href", dataItem.NavigateUrl);
                            __builder2.AddAttribute(54, "Match", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All));
                            __builder2.AddAttribute(55, "class", "menu-item");
                            __builder2.AddAttribute(56, "ChildContent", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                            {
                                __builder3.OpenComponent<Telerik.Blazor.Components.TelerikIcon>(57);
                                __builder3.AddAttribute(58, "IconClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(dataItem.Icon));
                                __builder3.CloseComponent();
                            }));
                            __builder2.CloseComponent();
                        }

                        // Closes the li opened for this item.
                        __builder2.CloseElement();
                    }

                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                // The content region shows the breadcrumb first, then the page body in a padded
                // container.
                __builder.AddAttribute(59, "Content", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.OpenComponent<TelleRel.Shared.Components.NavBreadcrumb>(60);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(61, "\r\n                ");
                    __builder2.OpenElement(62, "div");
                    __builder2.AddAttribute(63, "class", "content px-4");
                    // If rendering BodyContent throws, the boundary replaces it with a
                    // NavErrorCard that shows the exception's message, and the drawer and
                    // breadcrumb stay in place.
                    __builder2.OpenComponent<Microsoft.AspNetCore.Components.Web.ErrorBoundary>(64);
                    __builder2.AddAttribute(65, "ChildContent", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.AddContent(66, BodyContent);
                    }));
                    __builder2.AddAttribute(67, "ErrorContent", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.RenderFragment<System.Exception>>((Microsoft.AspNetCore.Components.RenderFragment<System.Exception>)(e => (__builder3) =>
                    {
                        __builder3.OpenComponent<TelleRel.Shared.Components.NavErrorCard>(68);
                        __builder3.AddAttribute(69, "ErrorMessage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(e.Message));
                        __builder3.CloseComponent();
                    })));
                    // Stores the rendered boundary instance in ErrorBoundary.
                    __builder2.AddComponentReferenceCapture(70, (__value) => ErrorBoundary = (Microsoft.AspNetCore.Components.Web.ErrorBoundary)__value);
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }));
                // Stores the rendered drawer instance in Drawer.
                __builder.AddComponentReferenceCapture(71, (__value) => Drawer = (Telerik.Blazor.Components.TelerikDrawer<TelleRel.Common.Models.NavMenuItem>)__value);
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            // Emitted even when the drawer is skipped. It defines the 20, 40 and 60 px indents
            // behind the k-level-1, k-level-2 and k-level-3 classes used above, and the nowrap and
            // ellipsis rules for items.
            __builder.AddMarkupContent(72, "<style>\r\n\r\n    .k-drawer-content {\r\n        padding: 25px;\r\n        font-size: 18px;\r\n    }\r\n\r\n    .k-drawer-container {\r\n        position: relative;\r\n        width: 100%;\r\n        height: 95%;\r\n    }\r\n\r\n    .k-drawer .k-drawer-item {\r\n        white-space: nowrap;\r\n        overflow: hidden;\r\n    }\r\n\r\n    .k-level-1 {\r\n        padding-left: 20px;\r\n    }\r\n\r\n    .k-level-2 {\r\n        padding-left: 40px;\r\n    }\r\n\r\n    .k-level-3 {\r\n        padding-left: 60px;\r\n    }\r\n\r\n    .menu-item {\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n    }\r\n</style>");
        }
    }
}
