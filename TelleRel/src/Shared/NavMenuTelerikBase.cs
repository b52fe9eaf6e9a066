/*
 * Drives a Telerik drawer side menu from a Fluxor store, keeping a flat list of the menu items
 * currently visible. On initialization it subscribes to SideMenuState changes and asks
 * SideMenuFacade to fetch folders; each state change swaps in either the current or the full node
 * list and re-renders. Selecting an item toggles its expansion, rebuilds the flat list depth-first
 * from the roots and pushes it back through the facade. The subscription is removed on dispose.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase;
using Telerik.Blazor.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;


namespace TelleRel.Shared
{
    public class NavMenuTelerikBase : FluxorComponent
    {
        #region Parameters
        /// <summary>
        /// A flat, ordered list of the items the drawer shows, with each parent placed before its
        /// visible descendants.
        /// </summary>
        protected IEnumerable<NavMenuItem> SideMenuTreeNodes;
        protected RenderFragment BodyContent;

        [Parameter]
        public RenderFragment Body { get; set; }

        [Inject]
        public IState<SideMenuState> SideMenuState { get; set; }

        [Inject]
        public SideMenuFacade SideMenuFacade { get; set; }
        public TelerikDrawer<NavMenuItem> Drawer { get; set; }
        /// <summary>
        /// Mirrors the store's ExpandMenu flag; it starts true until the first state change with
        /// loaded nodes sets it.
        /// </summary>
        public bool DrawerExpanded { get; set; } = true;

        #endregion
        protected override async Task OnInitializedAsync()
        {
            // The handler is subscribed before the fetch, so a state change caused by the fetch is
            // not missed.
            SideMenuState.StateChanged += OnSideMenuStateChanged;
            SideMenuFacade.FetchFolders();
            BodyContent = Body;

            await base.OnInitializedAsync();
        }

        public void OnItemSelect(NavMenuItem selectedItem)
        {
            // A selection on a collapsed drawer first asks the store to open it, then still
            // toggles the item.
            if (!DrawerExpanded)
            {
                SideMenuFacade.ToggleSideMenu(true);
            }

            SetChildNodes(selectedItem);
            SideMenuFacade.SetCurrentTreeNodes(SideMenuTreeNodes);
        }

        private void SetChildNodes(NavMenuItem selectedItem)
        {
            // The clicked item is flipped first, so the rebuild below already sees its new state.
            selectedItem.Expanded = !selectedItem.Expanded;

            var list = new List<NavMenuItem>();
            // Only roots are read from the current list; everything below them is walked again
            // through SubNodes, so the result depends on the Expanded flags rather than on what
            // was visible before. Example: root A expanded, with children B (expanded, child C)
            // and D, gives A, B, C, D; collapsing A gives just A.
            foreach (var root in SideMenuTreeNodes.Where(x => x.ParentId == null))
            {
                if (!list.Contains(root))
                {
                    list.Add(root);
                }

                if (root.Expanded == true && root.SubNodes?.Any() == true)
                {
                    AddChildNodes(list, root);
                }

                // When the clicked root has just collapsed, every descendant is reset to
                // collapsed, so reopening it shows only its direct children.
                if ((root == selectedItem) && root.Expanded == false && root.SubNodes?.Any() == true)
                {
                    SetChildNodesExpanded(root, false);
                }
            }

            SideMenuTreeNodes = list;
        }

        /// <summary>
        /// Appends children in SubNodes order and recurses into those marked expanded, giving a
        /// pre-order walk of the visible subtree.
        /// </summary>
        private void AddChildNodes(List<NavMenuItem> list, NavMenuItem parent)
        {
            foreach (var childNode in parent.SubNodes)
            {
                list.Add(childNode);
                if (childNode.Expanded == true)
                    AddChildNodes(list, childNode);
            }
        }

        /// <summary>
        /// Direct children get the given flag, while all deeper levels are set to false.
        /// </summary>
        private void SetChildNodesExpanded(NavMenuItem parent, bool expanded)
        {
            foreach (var childNode in parent.SubNodes)
            {
                childNode.Expanded = expanded;
                SetChildNodesExpanded(childNode, false);
            }
        }

        /// <summary>
        /// Looks up the item's parent in the visible list: no parent found gives k-level-0, a root
        /// parent gives k-level-1, and any deeper parent gives k-level-2, so every level past the
        /// third shares one class.
        /// </summary>
        protected string GetLevelCssClass(NavMenuItem dataItem)
        {
            var node = SideMenuTreeNodes?.FirstOrDefault(p => p.Id == dataItem.ParentId);
            if (node != null)
            {
                return node.ParentId == null ? "k-level-1" : "k-level-2";
            }

            return "k-level-0";
        }

        private void OnSideMenuStateChanged(object sender, SideMenuState e)
        {
            // Changes are ignored until the full tree has been loaded.
            if (SideMenuState.Value.TreeNodes == null)
                return;

            // With the menu expanded, the flattened CurrentTreeNodes are shown if present;
            // otherwise the full TreeNodes list is used.
            if (SideMenuState.Value.ExpandMenu && SideMenuState.Value.CurrentTreeNodes != null)
                SideMenuTreeNodes = SideMenuState.Value.CurrentTreeNodes;
            else
                SideMenuTreeNodes = SideMenuState.Value.TreeNodes;

            DrawerExpanded = SideMenuState.Value.ExpandMenu;

            StateHasChanged();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Unhooks the handler so the store stops calling StateHasChanged on a disposed
            // component.
            SideMenuState.StateChanged -= OnSideMenuStateChanged;
        }
    }
}
