/*
 * Builds the side navigation menu as a tree from the side-menu store. On initialization it
 * subscribes to side-menu state changes and then asks the facade to fetch folders. Each state
 * change with a non-null node list is copied into SideMenuTreeNodes and triggers a re-render.
 * After every render, the tree is expanded to level-1 nodes. The three expressions tell the tree
 * view how to read titles and children from each NavMenuItem.
 */
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TelleRel.Shared
{
    public class NavMenuBase : FluxorComponent
    {
        /// <summary>
        /// Reference to the rendered tree view; it stays null until the component has rendered it.
        /// </summary>
        protected DevExpress.Blazor.DxTreeView SideMenuTreeView;

        [Inject]
        public Fluxor.IState<SideMenuState> SideMenuState { get; set; }

        [Inject]
        public SideMenuFacade SideMenuFacade { get; set; }

        protected System.Collections.Generic.IEnumerable<NavMenuItem> SideMenuTreeNodes;

        protected override void OnInitialized()
        {
            // Subscribes before FetchFolders so that a state change raised by the fetch reaches
            // the handler.
            SideMenuState.StateChanged += OnSideMenuStateChanged;
            SideMenuFacade.FetchFolders();
            base.OnInitialized();
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs after every render, not only the first; the null-conditional skips the call
            // while the tree view reference is not yet set.
            SideMenuTreeView?.ExpandToNode(p => p.Level == 1);
            return base.OnAfterRenderAsync(firstRender);
        }

        private void OnSideMenuStateChanged(object sender, EventArgs args)
        {
            // A null node list is ignored, so the menu keeps showing the last non-null nodes.
            if (SideMenuState.Value.TreeNodes == null) return;
            SideMenuTreeNodes = SideMenuState.Value.TreeNodes;
            StateHasChanged();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removes the handler added in OnInitialized so the state no longer holds this
            // component after disposal.
            SideMenuState.StateChanged -= OnSideMenuStateChanged;
        }


        protected string GetExpandButtonCssClass(NavMenuItem dataItem)
        {
            // SideMenuTreeView is used without a null check, so this must only be called once the
            // tree view reference is set.
            var nodeExpanded = SideMenuTreeView.GetNodeExpanded(n => n.DataItem == dataItem);
            return "oi oi-chevron-" + (nodeExpanded ? "bottom" : "right");
        }

        protected Expression<Func<object, string>> WebFoldersTreeViewTextExpression = item => ((NavMenuItem)item).Title;
        /// <summary>
        /// SubNodes is read without a null check, so every item needs a non-null SubNodes list.
        /// </summary>
        protected Expression<Func<object, bool>> WebFoldersTreeViewHasChildrenExpression = item => ((NavMenuItem)item).SubNodes.Count > 0;
        protected Expression<Func<object, System.Collections.IEnumerable>> WebFoldersTreeViewChildrenExpression = item => ((NavMenuItem)item).SubNodes;
    }
}
