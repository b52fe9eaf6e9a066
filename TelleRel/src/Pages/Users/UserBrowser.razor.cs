/*
 * Renders the authorization users page from a Fluxor store. On initialization it subscribes to the
 * user browser state and dispatches a fetch action. Each later state change copies the browser
 * data into Users and requests a re-render. BuildRenderTree picks a loading line, an error line or
 * a data grid from the current state, checked in that order. The grid's columns come from
 * BuildColumns, and its full-name column draws each row through BuildUserCell as an avatar beside
 * a link to that user's detail page.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Store.UserBrowserUseCase;
using TelleRel.Store.UserBrowserUseCase.FetchUsers;
using System;
using System.Threading.Tasks;

namespace TelleRel.Pages.Users
{
    [Route("/authorization/users")]
    public class UserBrowser : Shared.Components.AuthorizedPageBase
    {
        [Inject] public INavLocalizer L { get; set; }
        [Inject] public IDispatcher Dispatcher { get; set; }
        [Inject] public IState<UserBrowserState> UserBrowserState { get; set; }

        /// <summary>
        /// Holds the user rows copied from the store. It stays null until the first state change
        /// after subscription, so no grid is rendered before then.
        /// </summary>
        protected PaginatedList<UserBrowserItemDto> Users;

        protected override async Task OnInitializedAsync()
        {
            // Subscribing before dispatching lets a state change caused by the fetch reach the
            // handler instead of being missed.
            UserBrowserState.StateChanged += OnUserBrowserStateChanged;
            Dispatcher.Dispatch(new FetchUserBrowserAction());
            await base.OnInitializedAsync();
        }

        private void OnUserBrowserStateChanged(object sender, EventArgs args)
        {
            var state = UserBrowserState.Value;
            Users = state.BrowserData;
            // Store changes arrive outside Blazor's own event handling, so the component has to
            // request the re-render itself.
            StateHasChanged();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removing the handler stops the store from calling back into a disposed component.
            UserBrowserState.StateChanged -= OnUserBrowserStateChanged;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");

            // Loading takes precedence over errors, and errors over data, so an error message
            // appears only once IsLoading is false.
            if (UserBrowserState.Value.IsLoading)
            {
                string loadingText = L["Common.Loading"];
                // Each branch uses its own sequence numbers (4-5, 6-7 and 8-14), which lets the
                // renderer's diff tell the branches apart when the state switches between them.
                builder.OpenElement(4, "p");
                builder.AddContent(5, loadingText);
                builder.CloseElement();
            }
            else if (UserBrowserState.Value.HasErrors)
            {
                // The localized text serves as a composite format string, so ErrorMessage fills
                // any {0} placeholder it contains.
                string errorFormat = L["Common.Error"];
                builder.OpenElement(6, "p");
                builder.AddContent(7, string.Format(errorFormat, UserBrowserState.Value.ErrorMessage));
                builder.CloseElement();
            }
            else if (Users != null)
            {
                string headerText = L["UserBrowser.Grid.Title"];
                builder.OpenComponent<NavDataGrid<UserBrowserItemDto>>(8);
                builder.AddAttribute(9, "Items", Users.Items);
                builder.AddAttribute(10, "HeaderText", headerText);
                builder.AddAttribute(11, "HeaderSizeMode", HeaderSizeMode.Large);
                builder.AddAttribute(12, "AllowFiltering", true);
                builder.AddAttribute(13, "AllowSorting", false);
                // Columns is handed over as a fragment, so the grid renders the column components
                // produced by BuildColumns as its own content.
                builder.AddAttribute(14, "Columns", new RenderFragment(BuildColumns));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            string fullNameCaption = L["UserBrowser.Grid.Captions.FullName"];
            builder.OpenComponent<NavDataGridColumn<UserBrowserItemDto>>(0);
            builder.AddAttribute(1, "Field", "FullName");
            builder.AddAttribute(2, "Caption", fullNameCaption);
            // Only this column is set to Custom with a display template. The other three columns
            // set no Type or template, which leaves their display to the grid's defaults.
            builder.AddAttribute(3, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(4, "Filterable", true);
            builder.AddAttribute(5, "DisplayTemplate", new RenderFragment<UserBrowserItemDto>(BuildUserCell));
            builder.CloseComponent();

            string groupsCaption = L["UserBrowser.Grid.Captions.Groups"];
            builder.OpenComponent<NavDataGridColumn<UserBrowserItemDto>>(6);
            builder.AddAttribute(7, "Field", "Groups");
            builder.AddAttribute(8, "Caption", groupsCaption);
            builder.AddAttribute(9, "Filterable", true);
            builder.CloseComponent();

            string emailCaption = L["UserBrowser.Grid.Captions.EmailAddress"];
            builder.OpenComponent<NavDataGridColumn<UserBrowserItemDto>>(10);
            builder.AddAttribute(11, "Field", "EmailAddress");
            builder.AddAttribute(12, "Caption", emailCaption);
            builder.AddAttribute(13, "Filterable", true);
            builder.CloseComponent();

            string typeCaption = L["UserBrowser.Grid.Captions.Type"];
            builder.OpenComponent<NavDataGridColumn<UserBrowserItemDto>>(14);
            builder.AddAttribute(15, "Field", "Type");
            builder.AddAttribute(16, "Caption", typeCaption);
            builder.AddAttribute(17, "Filterable", true);
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns a per-row fragment that closes over user. The grid invokes it through the
        /// RenderFragment&lt;UserBrowserItemDto&gt; created in BuildColumns.
        /// </summary>
        private RenderFragment BuildUserCell(UserBrowserItemDto user) => builder =>
        {
            // The initials are only the first character of the full name, so "Sam Lee" gives "S".
            // A null or empty name gives an empty string instead of an index error.
            string initials = string.IsNullOrEmpty(user.FullName) ? string.Empty : user.FullName[0].ToString();
            // For example, an Id of 42 produces "/authorization/users/42", the same base path as
            // this page's route.
            string detailLink = string.Format("/authorization/users/{0}", user.Id);

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-start align-items-center");

            builder.OpenElement(2, "div");
            builder.OpenComponent<Shared.Components.NavAvatar.NavAvatar>(3);
            builder.AddAttribute(4, "Size", 28);
            builder.AddAttribute(5, "Source", user.ProfilePhoto);
            builder.AddAttribute(6, "Initials", initials);
            builder.AddAttribute(7, "AlternativeText", user.FullName);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "ml-2");
            builder.OpenElement(10, "a");
            builder.AddAttribute(11, "href", detailLink);
            builder.AddContent(12, user.FullName);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        };
    }
}
