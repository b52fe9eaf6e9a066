/*
 * Renders a page listing authorization groups from a Fluxor store. On initialization it subscribes
 * to the GroupBrowserState change event and then dispatches FetchGroupBrowserAction. Each state
 * change copies the store's BrowserData into Groups and asks for a re-render, and Dispose removes
 * the subscription. BuildRenderTree shows a preloader, an error paragraph or a data grid depending
 * on the current state, and BuildColumns supplies the grid's columns.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components;
using TelleRel.Store.GroupBrowserUseCase;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelleRel.Shared.Components.NavDataGrid;
using Fluxor;
using TelleRel.Store;
using TelleRel.Store.GroupBrowserUseCase.FetchGroups;

namespace TelleRel.Pages.Users;

[Route(template: "/authorization/groups")]
public class GroupBrowser : AuthorizedPageBase
{
    /// <summary>
    /// Set only in OnGroupBrowserStateChanged, so it stays null until the store first raises
    /// StateChanged; while it is null and the state is neither loading nor failed, only the two
    /// empty wrapper divs render.
    /// </summary>
    protected PaginatedList<GroupBrowserItemDto> Groups;

    [Inject]
    public INavLocalizer L { get; set; }

    [Inject]
    public IState<GroupBrowserState> GroupBrowserState { get; set; }

    [Inject]
    public IDispatcher Dispatcher { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // The subscription is made before the dispatch so that state changes caused by the fetch
        // are not missed.
        GroupBrowserState.StateChanged += OnGroupBrowserStateChanged;
        Dispatcher.Dispatch(new FetchGroupBrowserAction());
    }

    private void OnGroupBrowserStateChanged(object sender, EventArgs args)
    {
        var state = GroupBrowserState.Value;
        Groups = state.BrowserData;
        // StateHasChanged is needed because the trigger is a store event, not a component event
        // the renderer already tracks.
        StateHasChanged();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Unsubscribing stops the store from keeping this disposed page alive and calling
        // StateHasChanged on it.
        GroupBrowserState.StateChanged -= OnGroupBrowserStateChanged;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers identify source positions for the renderer's diffing, so keep them as
        // constant literals in increasing order.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");

        // Loading wins over errors and errors over data, so a stale Groups list is hidden during a
        // refetch or after a failure.
        if (GroupBrowserState.Value.IsLoading)
        {
            builder.OpenComponent<NavPreloader>(4);
            builder.CloseComponent();
        }
        else if (GroupBrowserState.Value.HasErrors)
        {
            builder.OpenElement(5, "p");
            // The localized text is used as a composite format string with ErrorMessage as its
            // argument.
            builder.AddContent(6, string.Format(L["Common.Error"], GroupBrowserState.Value.ErrorMessage));
            builder.CloseElement();
        }
        else if (Groups != null)
        {
            builder.OpenComponent<NavDataGrid<GroupBrowserItemDto>>(7);
            // Only the Items of the paginated list go to the grid. Filtering is on for the grid,
            // but sorting is off for every column.
            builder.AddAttribute(8, "Items", (IReadOnlyList<GroupBrowserItemDto>)Groups.Items);
            builder.AddAttribute(9, "HeaderText", L["GroupBrowser.Grid.Title"]);
            builder.AddAttribute(10, "HeaderSizeMode", HeaderSizeMode.Large);
            builder.AddAttribute(11, "AllowFiltering", true);
            builder.AddAttribute(12, "AllowSorting", false);
            builder.AddAttribute(13, "Columns", (RenderFragment)BuildColumns);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildColumns(RenderTreeBuilder columns)
    {
        columns.OpenComponent<NavDataGridColumn<GroupBrowserItemDto>>(14);
        columns.AddAttribute(15, "Field", "Name");
        columns.AddAttribute(16, "Caption", L["GroupBrowser.Grid.Captions.Name"]);
        columns.AddAttribute(17, "Filterable", true);
        columns.AddAttribute(18, "Type", NavDataGridColumnType.Custom);
        // The Name cell renders a link built from the group's Id, so Id 7 gives
        // /authorization/groups/7.
        columns.AddAttribute(19, "DisplayTemplate", (RenderFragment<GroupBrowserItemDto>)(group => cell =>
        {
            cell.OpenElement(20, "a");
            cell.AddAttribute(21, "href", $"/authorization/groups/{group.Id}");
            cell.AddContent(22, group.Name);
            cell.CloseElement();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(23, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<GroupBrowserItemDto>>(24);
        // No Type or DisplayTemplate is set here, so this column uses the grid's own defaults and
        // is not filterable.
        columns.AddAttribute(25, "Field", "UserCount");
        columns.AddAttribute(26, "Caption", L["GroupBrowser.Grid.Captions.UserCount"]);
        columns.CloseComponent();
        columns.AddMarkupContent(27, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<GroupBrowserItemDto>>(28);
        columns.AddAttribute(29, "Field", "Type");
        columns.AddAttribute(30, "Caption", L["GroupBrowser.Grid.Captions.Type"]);
        columns.AddAttribute(31, "Filterable", true);
        columns.CloseComponent();
    }
}
