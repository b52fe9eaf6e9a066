/*
 * Renders the authorization group list as a routed page backed by a Fluxor store. On
 * initialization it subscribes to the group browser state and then dispatches a fetch action. Each
 * later state change copies the browser data into Groups and asks for a re-render. The render tree
 * chooses a loading line, an error line or the data grid, in that order, and RenderColumns
 * supplies the grid's columns. Dispose removes the subscription so the store stops calling into a
 * disposed page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Store.GroupBrowserUseCase;
using TelleRel.Store.UserBrowser.Users;

namespace TelleRel.Pages.Users
{
    [Route("/authorization/groups")]
    public class GroupBrowser : AuthorizedPageBase
    {
        /// <summary>
        /// Only OnGroupBrowserStateChanged sets this, so it stays null until the store reports a
        /// change, and until then the grid branch in BuildRenderTree is skipped.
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
            // Subscribing before dispatching lets a state change raised in response to the fetch
            // action reach the handler.
            GroupBrowserState.StateChanged += OnGroupBrowserStateChanged;
            Dispatcher.Dispatch(new FetchGroupBrowserAction());
        }

        private void OnGroupBrowserStateChanged(object sender, GroupBrowserState e)
        {
            Groups = e.BrowserData;
            // The event comes from the store rather than from a UI event, so Blazor does not
            // re-render on its own and the page must request it.
            StateHasChanged();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            GroupBrowserState.StateChanged -= OnGroupBrowserStateChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");

            // Loading takes priority over errors, and both take priority over data: a state that
            // is loading and also has errors shows only the loading text. Each branch has its own
            // sequence numbers, so the renderer can tell the branches apart when diffing.
            if (GroupBrowserState.Value.IsLoading)
            {
                builder.OpenElement(4, "p");
                builder.AddContent(5, L["Common.Loading"]);
                builder.CloseElement();
            }
            else if (GroupBrowserState.Value.HasErrors)
            {
                builder.OpenElement(6, "p");
                // The localized Common.Error text is used as a format string, with ErrorMessage as
                // its first argument.
                builder.AddContent(7, string.Format(L["Common.Error"], GroupBrowserState.Value.ErrorMessage));
                builder.CloseElement();
            }
            else if (Groups != null)
            {
                builder.OpenComponent<NavDataGrid<GroupBrowserItemDto>>(8);
                builder.AddAttribute(9, "Items", (IReadOnlyList<GroupBrowserItemDto>)Groups.Items);
                builder.AddAttribute(10, "HeaderText", L["GroupBrowser.Grid.Title"]);
                builder.AddAttribute(11, "HeaderSizeMode", HeaderSizeMode.Large);
                builder.AddAttribute(12, "AllowFiltering", true);
                builder.AddAttribute(13, "AllowSorting", false);
                builder.AddAttribute(14, "Columns", (RenderFragment)RenderColumns);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<GroupBrowserItemDto>>(0);
            builder.AddAttribute(1, "Field", "Name");
            builder.AddAttribute(2, "Caption", L["GroupBrowser.Grid.Captions.Name"]);
            builder.AddAttribute(3, "Filterable", true);
            builder.AddAttribute(4, "Type", NavDataGridColumnType.Custom);
            // Each row's Name cell becomes a link to that group's page, so a group with Id 7 links
            // to /authorization/groups/7. Sequence numbers restart at 0 because the cell has its
            // own builder.
            builder.AddAttribute(5, "DisplayTemplate", (RenderFragment<GroupBrowserItemDto>)(group => cell =>
            {
                cell.OpenElement(0, "a");
                cell.AddAttribute(1, "href", string.Format("/authorization/groups/{0}", group.Id));
                cell.AddContent(2, group.Name);
                cell.CloseElement();
            }));
            builder.CloseComponent();

            // Only Field and Caption are set here, so filtering and column type are left to the
            // column's defaults.
            builder.OpenComponent<NavDataGridColumn<GroupBrowserItemDto>>(6);
            builder.AddAttribute(7, "Field", "UserCount");
            builder.AddAttribute(8, "Caption", L["GroupBrowser.Grid.Captions.UserCount"]);
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<GroupBrowserItemDto>>(9);
            builder.AddAttribute(10, "Field", "Type");
            builder.AddAttribute(11, "Caption", L["GroupBrowser.Grid.Captions.Type"]);
            builder.AddAttribute(12, "Filterable", true);
            builder.CloseComponent();
        }
    }
}
