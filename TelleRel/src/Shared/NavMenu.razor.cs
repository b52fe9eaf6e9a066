/*
 * Serves as the base for the DevExpress tree-view menu. It subscribes to the side-menu state,
 * starts the folder fetch, and copies loaded TreeNodes into the list the derived class renders. It
 * also supplies the expressions and the chevron CSS helper used by the tree and its node template.
 */
using System.Collections;
using System.Linq.Expressions;
using DevExpress.Blazor;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase;

namespace TelleRel.Shared;

public class NavMenuBase: FluxorComponent
{
    [Inject] public IState<SideMenuState> SideMenuState { get; set; }
    [Inject] public SideMenuFacade SideMenuFacade { get; set; }

    protected override void OnInitialized()
    {
        SideMenuState.StateChanged += OnSideMenuStateChanged;
        SideMenuFacade.FetchFolders();
        base.OnInitialized();
    }

    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        // This runs after every render, not only the first, and is skipped while no tree has been
        // captured.
        SideMenuTreeView?.ExpandToNode(node => node.Level == 1);
        return base.OnAfterRenderAsync(firstRender);
    }

    private void OnSideMenuStateChanged(object sender, SideMenuState e)
    {
        // States without loaded tree nodes leave the current list and the view untouched.
        if(SideMenuState.Value.TreeNodes == null) return;
        SideMenuTreeNodes = SideMenuState.Value.TreeNodes;
        StateHasChanged();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        SideMenuState.StateChanged -= OnSideMenuStateChanged;
    }

    protected DxTreeView SideMenuTreeView;
    protected IEnumerable<NavMenuItem> SideMenuTreeNodes;

    protected string GetExpandButtonCssClass(NavMenuItem dataItem)
    {
        // Gives chevron-bottom when the tree reports this item's node as expanded, otherwise
        // chevron-right.
        return $"oi oi-chevron-{(SideMenuTreeView.GetNodeExpanded(n => n.DataItem == dataItem) ? "bottom" : "right")}";
    }

    protected Expression<Func<object, string>> WebFoldersTreeViewTextExpression =
        item => ((NavMenuItem) item).Title;

    protected Expression<Func<object, bool>> WebFoldersTreeViewHasChildrenExpression = item =>
        ((NavMenuItem) item).SubNodes.Count > 0;

    protected Expression<Func<object, IEnumerable>> WebFoldersTreeViewChildrenExpression = item =>
        ((NavMenuItem) item).SubNodes;
}
