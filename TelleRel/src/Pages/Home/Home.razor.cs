/*
 * Renders the home page as a hand-written Blazor render tree rather than Razor markup. It shows a
 * localized greeting header, then either a preloader while the home state is loading or, once
 * loading is done without errors, the dashboard. The dashboard has three report widgets, a
 * favorites grid, side-by-side authorized and published report grids, and an optional report info
 * modal. The data and the click handlers used here (`HomeState`, the report lists, the widgets,
 * `L`, `User`, `HandleFavoriteButtonClick`, `HandleInfoButtonClick`) come from `HomeBase`. Small
 * helpers emit each widget, grid, column and button, taking a starting sequence number so that
 * every frame keeps a fixed number per source position.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DevExpress.Blazor;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Common.Models;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Shared.Components.NavWidget;
using TelleRel.Shared.Components.Popups.InfoModal;

namespace TelleRel.Pages.Home
{
    [Route("/")]
    public class Home : HomeBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavHeader>(0);
            // A null `User` passes a null argument to `string.Format`, which formats it as an
            // empty string, so the greeting still renders without a name.
            builder.AddAttribute(1, "Text", string.Format(L["Index.WelcomeText"], User?.FirstName));
            builder.CloseComponent();

            // With `HasErrors` set and loading finished, neither branch runs, so only the header
            // is shown.
            if (HomeState.Value.IsLoading)
            {
                builder.OpenComponent<NavPreloader>(2);
                builder.CloseComponent();
            }
            else if (!HomeState.Value.HasErrors)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "row");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "col");
                builder.OpenComponent<NavWidgetContainer>(7);
                builder.AddAttribute(8, "NavWidgetItems", (RenderFragment)(widgets =>
                {
                    // `AddWidget` consumes three sequence numbers (start, +1, +2), so starts of 9,
                    // 13 and 17 keep the three widgets' frames distinct inside this fragment.
                    AddWidget(widgets, 9, AuthorizedReportsWidget);
                    AddWidget(widgets, 13, FavoriteReportsWidget);
                    AddWidget(widgets, 17, PublishedReportsWidget);
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row mt-4");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "col");
                // The row and column divs are emitted even when the list is null, so the page
                // layout stays the same and only the grid is left out.
                if (FavoriteReports != null)
                {
                    // The column helpers use fixed sequence ranges inside the Columns fragment.
                    // The two date columns start at 40 and 45, using 40–44 and 45–49, so they fit
                    // between the link column (20–26) and the folder column (50–56) without
                    // overlapping.
                    AddReportGrid(builder, 24, FavoriteReports, "Favorites.MyFavoriteReports", "Report.NotFoundFavorite", columns =>
                    {
                        AddFavoriteButtonColumn(columns);
                        AddReportLinkColumn(columns);
                        AddDateColumn(columns, 40, "SyncDate", "Report.Grid.Captions.SyncDate");
                        AddDateColumn(columns, 45, "LastUpdDate", "Report.Grid.Captions.LastUpdateDate");
                        AddFolderColumn(columns);
                        AddInfoButtonColumn(columns);
                    });
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(83, "div");
                builder.AddAttribute(84, "class", "row mt-4");
                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "class", "col-6");
                if (AuthorizedReports != null)
                {
                    // The authorized and published results are wrapped objects whose `Items` list
                    // feeds the grid, while `FavoriteReports` is passed to the grid directly as a
                    // list.
                    AddReportGrid(builder, 87, AuthorizedReports.Items, "Home.Widgets.AllowedReportsTitle", "Report.MyAuthorizedReports.EmptyText", columns =>
                    {
                        AddReportNameWithFavoriteColumn(columns);
                        AddFolderColumn(columns);
                        AddInfoButtonColumn(columns);
                    });
                }
                builder.CloseElement();
                builder.OpenElement(136, "div");
                builder.AddAttribute(137, "class", "col-6");
                if (PublishedReports != null)
                {
                    AddReportGrid(builder, 138, PublishedReports.Items, "Report.MyPublishedReports", "Report.MyPublishedReports.EmptyText", columns =>
                    {
                        AddReportNameWithFavoriteColumn(columns);
                        AddDateColumn(columns, 40, "LastUpdDate", "Report.Grid.Captions.LastUpdateDate");
                        AddInfoButtonColumn(columns);
                    });
                }
                builder.CloseElement();
                builder.CloseElement();

                // The modal is created only once info data exists; after that,
                // `IsReportInfoModalVisible` alone controls whether it is shown.
                if (ReportInfoModalData != null)
                {
                    builder.OpenComponent<InfoModal>(182);
                    builder.AddAttribute(183, "Visible", IsReportInfoModalVisible);
                    builder.AddAttribute(184, "Data", ReportInfoModalData);
                    builder.CloseComponent();
                }
            }
        }

        /// <summary>
        /// Emits one widget with its action menu turned off and uses three consecutive sequence
        /// numbers starting at `sequence`.
        /// </summary>
        private static void AddWidget(RenderTreeBuilder builder, int sequence, NavWidgetItem item)
        {
            builder.OpenComponent<NavWidget>(sequence);
            builder.AddAttribute(sequence + 1, "Item", item);
            builder.AddAttribute(sequence + 2, "ShowActionMenu", false);
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a five-rows-per-page report grid and uses six sequence numbers, `sequence` through
        /// `sequence + 5`. The header and empty-list texts are resource keys that are resolved here
        /// through `L`. `columns` is a fragment that runs against the grid's own builder, so its
        /// sequence numbers are separate from the page's.
        /// </summary>
        private void AddReportGrid(RenderTreeBuilder builder, int sequence, IReadOnlyList<WebReportBrowserDto> items, string headerKey, string emptyKey, RenderFragment columns)
        {
            builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(sequence);
            builder.AddAttribute(sequence + 1, "Items", items);
            builder.AddAttribute(sequence + 2, "HeaderText", L[headerKey].Value);
            builder.AddAttribute(sequence + 3, "EmptyText", L[emptyKey].Value);
            builder.AddAttribute(sequence + 4, "PageSize", 5);
            builder.AddAttribute(sequence + 5, "Columns", columns);
            builder.CloseComponent();
        }

        /// <summary>
        /// An icon-only, 35-pixel column whose cell template receives the row's report and renders
        /// that report's favorite toggle.
        /// </summary>
        private void AddFavoriteButtonColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(10);
            builder.AddAttribute(11, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(12, "Width", (int?)35);
            builder.AddAttribute(13, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                AddFavoriteButton(cell, 0, report);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The `Field` "Name" drives filtering and sorting, while the custom template renders each
        /// cell as a link to the report's view page.
        /// </summary>
        private void AddReportLinkColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(20);
            builder.AddAttribute(21, "Field", "Name");
            builder.AddAttribute(22, "Caption", L["Report.Grid.Captions.ReportName"].Value);
            builder.AddAttribute(23, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(24, "Filterable", true);
            builder.AddAttribute(25, "Sortable", true);
            builder.AddAttribute(26, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
            {
                AddReportLink(cell, 0, context);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Same name field as the link column, but each cell lays out the favorite toggle and the
        /// link in a flex row. Inside the cell, the button takes sequences 3–7 and the link 12–14,
        /// with gaps left between the two blocks.
        /// </summary>
        private void AddReportNameWithFavoriteColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(30);
            builder.AddAttribute(31, "Field", "Name");
            builder.AddAttribute(32, "Caption", L["Report.Grid.Captions.ReportName"].Value);
            builder.AddAttribute(33, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(34, "Filterable", true);
            builder.AddAttribute(35, "Sortable", true);
            builder.AddAttribute(36, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "d-flex justify-content-start align-items-center");
                cell.OpenElement(2, "div");
                AddFavoriteButton(cell, 3, report);
                cell.CloseElement();
                cell.OpenElement(10, "div");
                cell.AddAttribute(11, "class", "ml-2");
                AddReportLink(cell, 12, report);
                cell.CloseElement();
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shared by the favorites and published grids with different fields. It uses five sequence
        /// numbers from `sequence`; for example, a start of 45 uses 45–49. Date columns are
        /// sortable but, unlike the other text columns, are not marked filterable.
        /// </summary>
        private void AddDateColumn(RenderTreeBuilder builder, int sequence, string field, string captionKey)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(sequence);
            builder.AddAttribute(sequence + 1, "Field", field);
            builder.AddAttribute(sequence + 2, "Caption", L[captionKey].Value);
            builder.AddAttribute(sequence + 3, "Type", NavDataGridColumnType.Date);
            builder.AddAttribute(sequence + 4, "Sortable", true);
            builder.CloseComponent();
        }

        private void AddFolderColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(50);
            builder.AddAttribute(51, "Field", "FolderName");
            builder.AddAttribute(52, "Caption", L["Report.Grid.Captions.FolderName"].Value);
            builder.AddAttribute(53, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(54, "Filterable", true);
            builder.AddAttribute(55, "Sortable", true);
            builder.AddAttribute(56, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
            {
                // The trailing space in the markup separates the folder icon from the name;
                // `AddContent` emits the folder name as encoded text, not markup.
                cell.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
                cell.AddContent(1, context.FolderName);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Every row gets a borderless button whose only content is the info icon. Clicking it
        /// passes that row's report to `HandleInfoButtonClick`.
        /// </summary>
        private void AddInfoButtonColumn(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(60);
            builder.AddAttribute(61, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(62, "Width", (int?)35);
            builder.AddAttribute(63, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenComponent<DxButton>(0);
                cell.AddAttribute(1, "RenderStyle", ButtonRenderStyle.None);
                cell.AddAttribute(2, "Title", L["Report.InfoButtonTitle"].Value);
                // The lambda captures the `report` of the row being rendered, so each button
                // reports its own row. Passing `this` as the receiver makes Blazor re-render this
                // component after the handler runs.
                cell.AddAttribute(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
                cell.AddAttribute(4, "ChildContent", (RenderFragment<RenderFragment>)(infoButton => content =>
                {
                    content.AddMarkupContent(0, "<span class=\"le-info\"></span>");
                }));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The button's look reflects the report's current `Favorite` flag: a favorite gets the
        /// Secondary style and a star icon, and a non-favorite gets the Primary style and the
        /// `iconUnFavorite` class. It uses five sequence numbers from `sequence`.
        /// </summary>
        private void AddFavoriteButton(RenderTreeBuilder builder, int sequence, WebReportBrowserDto report)
        {
            builder.OpenComponent<DxButton>(sequence);
            builder.AddAttribute(sequence + 1, "RenderStyle", report.Favorite ? ButtonRenderStyle.Secondary : ButtonRenderStyle.Primary);
            builder.AddAttribute(sequence + 2, "IconPosition", ButtonIconPosition.AfterText);
            builder.AddAttribute(sequence + 3, "IconCssClass", report.Favorite ? "oi oi-star" : "iconUnFavorite");
            // The click hands the captured report to `HandleFavoriteButtonClick`. The new state
            // appears only when the page re-renders with the updated flag.
            builder.AddAttribute(sequence + 4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
            builder.CloseComponent();
        }

        private static void AddReportLink(RenderTreeBuilder builder, int sequence, WebReportBrowserDto report)
        {
            // A relative URL built from the report id; for example, id 42 gives "reports/view/42",
            // resolved against the page's base address.
            var href = $"reports/view/{report.Id}";

            builder.OpenElement(sequence, "a");
            builder.AddAttribute(sequence + 1, "href", href);
            // The report name is added as text content, so any markup characters in it are encoded
            // rather than rendered.
            builder.AddContent(sequence + 2, report.Name);
            builder.CloseElement();
        }
    }
}
