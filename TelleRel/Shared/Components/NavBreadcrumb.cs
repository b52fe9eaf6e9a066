/*
 * Keeps the breadcrumb in step with the browser address: an initial call and two event handlers
 * all pass the base URI and the current address to NavigatedItemFacade, and the component renders
 * whatever menu items NavigatedItemState then holds. The handlers never re-render the component
 * themselves; FluxorComponent re-renders it when the injected states change. The subscriptions
 * made in OnInitialized are undone in Dispose.
 */
using System.Collections.Generic;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using TelleRel.Common.Models;
using TelleRel.Store.NavigatedItemUseCase;
using TelleRel.Store.WebReportUseCase;

namespace TelleRel.Shared.Components
{
    /// <summary>
    /// The path to the current page: on each navigation, and when a report page's report has
    /// come, it asks the navigated-item store for the side-menu nodes leading to the address, and
    /// shows what the store holds.
    /// </summary>
    public class NavBreadcrumb : FluxorComponent
    {
        [Inject]
        public IState<NavigatedItemState> NavigatedItemState { get; set; }

        [Inject]
        public IState<WebReportState> WebReportState { get; set; }

        [Inject]
        public NavigatedItemFacade NavigatedItemFacade { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            NavigationManager.LocationChanged += OnLocationChanged;
            WebReportState.StateChanged += OnWebReportStateChanged;
            // LocationChanged fires only on later navigations, so the first page load needs this
            // direct call.
            NavigatedItemFacade.SetNavigatedItem(NavigationManager.BaseUri, NavigationManager.Uri);
        }

        private void OnLocationChanged(object sender, LocationChangedEventArgs e) =>
            NavigatedItemFacade.SetNavigatedItem(NavigationManager.BaseUri, e.Location);

        private void OnWebReportStateChanged(object sender, System.EventArgs e) =>
            NavigatedItemFacade.SetNavigatedItem(NavigationManager.BaseUri, NavigationManager.Uri);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            builder.AddAttribute(1, "class", "px-4");
            builder.OpenElement(2, "ol");
            builder.AddAttribute(3, "class", "breadcrumb mb-2");
            // A null item list renders an empty ol instead of failing.
            foreach (var item in NavigatedItemState.Value.NavigatedMenuItems ?? new List<NavigatedMenuItem>())
            {
                // Frames inside the loop reuse the same sequence numbers on each pass, as Blazor
                // expects for repeated content.
                builder.OpenElement(4, "li");
                builder.AddAttribute(5, "class", "breadcrumb-item");
                builder.OpenElement(6, "a");
                builder.AddAttribute(7, "href", item.NavigationUrl);
                builder.AddContent(8, item.Title);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Without removing these handlers, the longer-lived NavigationManager and store would
            // keep calling into this component after it is disposed.
            NavigationManager.LocationChanged -= OnLocationChanged;
            WebReportState.StateChanged -= OnWebReportStateChanged;
        }
    }
}
