/*
 * Drives a drawer-style side menu that keeps its own flat list of visible nodes. On init it
 * subscribes to the side-menu state and asks the facade to fetch folders, and each state change
 * replaces the node list and the drawer flag. Selecting an item flips its Expanded flag and
 * rebuilds the list as the roots plus their expanded descendants in depth-first order. The new
 * list is handed to the facade as the current nodes, and the handler shows that list while the
 * state says the menu is expanded.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using TelleRel.Common.Models;
using TelleRel.Store.SideMenuUseCase;
using Telerik.Blazor.Components;

namespace TelleRel.Shared;

public class NavMenuTelerikBase: FluxorComponent
{
    [Parameter] public RenderFragment Body { get; set; }
    [Inject] public IState<SideMenuState> SideMenuState { get; set; }
    [Inject] public SideMenuFacade SideMenuFacade { get; set; }
    public TelerikDrawer<NavMenuItem> Drawer { get; set; }
    protected IEnumerable<NavMenuItem> SideMenuTreeNodes;
    public bool DrawerExpanded { get; set; } = true;
    protected RenderFragment BodyContent;
    protected ErrorBoundary? ErrorBoundary;

    protected override async Task OnInitializedAsync()
    {
        // Subscribing before fetching keeps a state change caused by FetchFolders from being
        // missed.
        SideMenuState.StateChanged += OnSideMenuStateChanged;
        SideMenuFacade.FetchFolders();
        await base.OnInitializedAsync();
    }

    protected override void OnParametersSet()
    {
        // The page the layout hands on now, after each navigation.
        BodyContent = Body;
        // Resets the error boundary so an error on one page does not keep hiding the next page's
        // content.
        ErrorBoundary?.Recover();
    }


    public void OnItemSelect(NavMenuItem selectedItem)
    {
        if (!DrawerExpanded)
        {
            SideMenuFacade.ToggleSideMenu(true);
        }

        SetChildNodes(selectedItem);
        SideMenuFacade.SetCurrentTreeNodes(SideMenuTreeNodes);
    }

    private void SetChildNodes(NavMenuItem selectedItem)
    {
        // The flip happens before the rebuild, so the list reflects the new state. Example: root A
        // expanded with children B and C; selecting A collapses it, so the list gets A alone and B
        // and C are collapsed as well.
        selectedItem.Expanded = !selectedItem.Expanded;
        var list = new List<NavMenuItem>();
        // Only roots are walked; children come back through AddChildNodes, so roots missing from
        // the current list drop out.
        foreach (var node in SideMenuTreeNodes.Where(x => !x.ParentId.HasValue))
        {
            if (!list.Contains(node))
            {
                list.Add(node);
            }

            if (node.Expanded && node.SubNodes?.Any() == true)
            {
                AddChildNodes(list, node);
            }

            // Collapsing the selected node also collapses every descendant, so reopening it shows
            // only its direct children.
            if (node == selectedItem && !node.Expanded && node.SubNodes?.Any() == true)
            {
                SetChildNodesExpanded(node, false);
            }
        }

        SideMenuTreeNodes = list;
    }

    private void AddChildNodes(List<NavMenuItem> list, NavMenuItem parent)
    {
        foreach (var child in parent.SubNodes)
        {
            list.Add(child);
            if (child.Expanded)
                AddChildNodes(list, child);
        }
    }

    /// <summary>
    /// Direct children get the given value, but all deeper levels are always set to false.
    /// </summary>
    private void SetChildNodesExpanded(NavMenuItem parent, bool expanded)
    {
        foreach (var child in parent.SubNodes)
        {
            child.Expanded = expanded;
            SetChildNodesExpanded(child, false);
        }
    }

    /// <summary>
    /// Depth comes from a parent lookup in the flat list. With no parent found the result is level
    /// 0, a root parent gives level 1, and anything deeper is capped at level 2, so a
    /// great-grandchild is also k-level-2.
    /// </summary>
    protected string GetLevelCssClass(NavMenuItem dataItem)
    {
        var node = SideMenuTreeNodes?.FirstOrDefault(p => p.Id == dataItem.ParentId);
        if (node == null) return "k-level-0";
        if(node.ParentId == null) return "k-level-1";
        return "k-level-2";
    }

    private void OnSideMenuStateChanged(object sender, EventArgs args)
    {
        // State that arrives before the tree nodes are loaded is ignored.
        if(SideMenuState.Value.TreeNodes == null) return;
        if (this.SideMenuState.Value.ExpandMenu && this.SideMenuState.Value.CurrentTreeNodes != null)
            SideMenuTreeNodes = this.SideMenuState.Value.CurrentTreeNodes;
        else
            SideMenuTreeNodes = this.SideMenuState.Value.TreeNodes;
        DrawerExpanded = this.SideMenuState.Value.ExpandMenu;
        StateHasChanged();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Unsubscribing stops the state store from calling into a disposed component.
        SideMenuState.StateChanged -= OnSideMenuStateChanged;
    }
}
