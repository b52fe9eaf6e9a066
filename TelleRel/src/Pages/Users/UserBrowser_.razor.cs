/*
 * Shows a paged list of users in a data grid, with its data coming from a Fluxor store. On
 * initialization the page subscribes to the store's change event and then dispatches the fetch
 * action. Each state change copies the browser data into a field and requests a re-render. The
 * render tree is built by hand: a preloader while loading, an error paragraph on failure,
 * otherwise the grid, whose columns and name cells come from the helper methods below.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavAvatar;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Store.UserBrowserUseCase;

namespace TelleRel.Pages.Users;

[Route("/authorization/users")]
public class UserBrowser : AuthorizedPageBase
{
    [Inject]
    public INavLocalizer L { get; set; }

    [Inject]
    public IDispatcher Dispatcher { get; set; }

    [Inject]
    public IState<UserBrowserState> UserBrowserState { get; set; }

    /// <summary>
    /// Stays null until the first state change arrives, and the grid is drawn only once it is set.
    /// </summary>
    protected PaginatedList<UserBrowserItemDto> Users = null;

    protected override async Task OnInitializedAsync()
    {
        // Subscribing before dispatching means a state change raised by the fetch reaches the
        // handler.
        this.UserBrowserState.StateChanged += OnUserBrowserStateChanged;
        this.Dispatcher.Dispatch(new FetchUsers.FetchUserBrowserAction());
        await base.OnInitializedAsync();
    }

    private void OnUserBrowserStateChanged(object sender, UserBrowserState e)
    {
        // Copies the store's browser data so that the grid branch of the render tree has items to
        // show.
        this.Users = e.BrowserData;
        this.StateHasChanged();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Unsubscribes so that later store changes no longer reach this disposed page.
        this.UserBrowserState.StateChanged -= OnUserBrowserStateChanged;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var state = this.UserBrowserState.Value;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");

        // The branches are exclusive in this order, so loading takes precedence over errors. If
        // neither holds and no state change has yet set the field, the column div stays empty.
        if (state.IsLoading)
        {
            builder.OpenComponent<NavPreloader>(4);
            builder.CloseComponent();
        }
        else if (state.HasErrors)
        {
            builder.OpenElement(5, "p");
            // The localized Common.Error string is the format template, and the state's error
            // message is its argument.
            builder.AddContent(6, string.Format(L["Common.Error"], state.ErrorMessage));
            builder.CloseElement();
        }
        else if (this.Users != null)
        {
            builder.OpenComponent<NavDataGrid<UserBrowserItemDto>>(7);
            builder.AddAttribute(8, "Items", (IReadOnlyList<UserBrowserItemDto>)this.Users.Items);
            builder.AddAttribute(9, "HeaderText", (string)L["UserBrowser.Grid.Title"]);
            builder.AddAttribute(10, "HeaderSizeMode", HeaderSizeMode.Large);
            builder.AddAttribute(11, "AllowFiltering", true);
            builder.AddAttribute(12, "AllowSorting", false);
            // The method group becomes a render fragment that the grid invokes to declare its
            // columns.
            builder.AddAttribute(13, "Columns", (RenderFragment)RenderColumns);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<NavDataGridColumn<UserBrowserItemDto>>(14);
        builder.AddAttribute(15, "Field", "FullName");
        builder.AddAttribute(16, "Caption", (string)L["UserBrowser.Grid.Captions.FullName"]);
        builder.AddAttribute(17, "Type", NavDataGridColumnType.Custom);
        builder.AddAttribute(18, "Filterable", true);
        builder.AddAttribute(19, "DisplayTemplate", (RenderFragment<UserBrowserItemDto>)RenderUserNameCell);
        builder.CloseComponent();

        // Each helper call takes four sequence numbers, from the base to the base plus three.
        // Bases 35, 40 and 45 therefore give 35–38, 40–43 and 45–48, which do not overlap each
        // other or 14–19 above.
        AddTextColumn(builder, 35, "Groups", "UserBrowser.Grid.Captions.Groups");
        AddTextColumn(builder, 40, "EmailAddress", "UserBrowser.Grid.Captions.EmailAddress");
        AddTextColumn(builder, 45, "Type", "UserBrowser.Grid.Captions.Type");
    }

    private void AddTextColumn(RenderTreeBuilder builder, int sequence, string field, string captionKey)
    {
        builder.OpenComponent<NavDataGridColumn<UserBrowserItemDto>>(sequence);
        builder.AddAttribute(sequence + 1, "Field", field);
        builder.AddAttribute(sequence + 2, "Caption", (string)L[captionKey]);
        builder.AddAttribute(sequence + 3, "Filterable", true);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a separate fragment for each row, so its sequence numbers 20–33 only need to be
    /// unique within this cell.
    /// </summary>
    private RenderFragment RenderUserNameCell(UserBrowserItemDto user) => builder =>
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "d-flex justify-content-start align-items-center");

        builder.OpenElement(22, "div");
        builder.OpenComponent<NavAvatar>(23);
        builder.AddAttribute(24, "Size", 28);
        builder.AddAttribute(25, "Source", user.ProfilePhoto);
        builder.AddAttribute(26, "Initials", GetInitial(user.FullName));
        builder.AddAttribute(27, "AlternativeText", user.FullName);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "ml-2");
        builder.OpenElement(31, "a");
        // Links each name to the user's detail route under this page's path, keyed by the user's
        // id.
        builder.AddAttribute(32, "href", $"/authorization/users/{user.Id}");
        builder.AddContent(33, user.FullName);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    };

    private static string GetInitial(string fullName)
    {
        // Takes only the first character, so "Ada Lovelace" yields "A". A null or empty name
        // yields an empty string rather than an index error.
        return string.IsNullOrEmpty(fullName) ? string.Empty : fullName[0].ToString();
    }
}
