/*
 * Builds the page served at "/" by writing a Blazor render tree directly in code. The page shows a
 * welcome header, then either a loading paragraph or, when the state reports no errors, a row of
 * three widgets, a favorite-reports grid, side-by-side authorized and published grids, and an info
 * modal once modal data exists. Report lists, widget items, modal fields and the click handlers
 * are not declared here, so they come from HomeBase. Grids and columns go through shared helpers
 * that wrap each child in a region, and per-row cells come from template methods that build a
 * fragment around one report.
 */
using System.Collections.Generic;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Shared.Components.NavWidget;
using TelleRel.Shared.Components.Popups.InfoModal;

namespace TelleRel.Pages.Home
{
    /// <summary>
    /// Home class
    /// </summary>
    [Route("/")]
    public class Home : HomeBase
    {
        /// <summary>
        /// The {0} slot takes the report Id, so Id 42 gives the relative link "reports/view/42".
        /// </summary>
        private const string ReportViewUrlFormat = "reports/view/{0}";
        /// <summary>
        /// Number of rows per page in each of the three report grids.
        /// </summary>
        private const int ReportGridPageSize = 5;
        /// <summary>
        /// Width given to the narrow icon-only columns that hold the favorite and info buttons.
        /// </summary>
        private const int ActionColumnWidth = 35;

        /// <summary>
        /// Sequence numbers here are literal constants that rise in source order, because the
        /// renderer diffs frames by these positions. New elements need new unique literals rather
        /// than computed or reused ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavHeader>(0);
            // If User is null, string.Format treats the null argument as an empty string, so the
            // welcome text still renders without a name.
            builder.AddAttribute(1, "Text", string.Format(L["Index.WelcomeText"], User?.FirstName));
            builder.CloseComponent();

            // Loading wins over everything else. When loading has finished but HasErrors is true,
            // only the header above is rendered.
            if (HomeState.Value.IsLoading)
            {
                builder.OpenElement(2, "p");
                builder.AddContent(3, L["Common.Loading"]);
                builder.CloseElement();
            }
            else if (!HomeState.Value.HasErrors)
            {
                // Widgets
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "col");
                builder.OpenComponent<NavWidgetContainer>(8);
                // The method group is cast to RenderFragment so the container receives all three
                // widgets as one fragment it can render.
                builder.AddAttribute(9, "NavWidgetItems", (RenderFragment)RenderWidgets);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                // Favorite reports
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "row mt-4");
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "col");
                // A null list skips only the grid, so the row and column divs are still emitted
                // and the layout keeps its place.
                if (FavoriteReports != null)
                {
                    // Favorites are passed as the list itself, while the authorized and published
                    // results below pass their Items property.
                    RenderReportGrid(builder, 14, FavoriteReports,
                        L["Favorites.MyFavoriteReports"], L["Report.NotFoundFavorite"], RenderFavoriteReportColumns);
                }
                builder.CloseElement();
                builder.CloseElement();

                // Authorized and published reports
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "row mt-4");
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "col-6");
                if (AuthorizedReports != null)
                {
                    RenderReportGrid(builder, 19, AuthorizedReports.Items,
                        L["Home.Widgets.AllowedReportsTitle"], L["Report.MyAuthorizedReports.EmptyText"], RenderAuthorizedReportColumns);
                }
                builder.CloseElement();
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "col-6");
                if (PublishedReports != null)
                {
                    RenderReportGrid(builder, 22, PublishedReports.Items,
                        L["Report.MyPublishedReports"], L["Report.MyPublishedReports.EmptyText"], RenderPublishedReportColumns);
                }
                builder.CloseElement();
                builder.CloseElement();

                // The modal is mounted only after data has been set. From then on its Visible
                // attribute, not its presence, decides whether it shows.
                if (ReportInfoModalData != null)
                {
                    builder.OpenComponent<InfoModal>(23);
                    builder.AddAttribute(24, "Visible", IsReportInfoModalVisible);
                    builder.AddAttribute(25, "Data", ReportInfoModalData);
                    builder.CloseComponent();
                }
            }
        }

        private void RenderWidgets(RenderTreeBuilder builder)
        {
            // These 0 to 2 numbers belong to the widget fragment's own sequence space, separate
            // from BuildRenderTree's numbers.
            RenderWidget(builder, 0, AuthorizedReportsWidget);
            RenderWidget(builder, 1, FavoriteReportsWidget);
            RenderWidget(builder, 2, PublishedReportsWidget);
        }

        /// <summary>
        /// The region lets the inner frames restart at 0 for every widget without clashing with the
        /// caller's sequence numbers. ShowActionMenu is fixed to false, so widgets on this page
        /// never offer their menu.
        /// </summary>
        private static void RenderWidget(RenderTreeBuilder builder, int sequence, object item)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<NavWidget>(0);
            builder.AddAttribute(1, "Item", item);
            builder.AddAttribute(2, "ShowActionMenu", false);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The caller's sequence becomes the region number, 14, 19 or 22 in BuildRenderTree, so the
        /// three grids diff independently. Every grid gets the same page size.
        /// </summary>
        private static void RenderReportGrid(RenderTreeBuilder builder, int sequence, IReadOnlyList<WebReportBrowserDto> items,
            string headerText, string emptyText, RenderFragment columns)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(0);
            builder.AddAttribute(1, "Items", items);
            builder.AddAttribute(2, "HeaderText", headerText);
            builder.AddAttribute(3, "EmptyText", emptyText);
            builder.AddAttribute(4, "PageSize", ReportGridPageSize);
            builder.AddAttribute(5, "Columns", columns);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each optional attribute is emitted only when supplied, so the column keeps its own
        /// default otherwise. For example, an action column passes only width and template, so no
        /// Field, Caption, Filterable or Sortable is set. Fixed numbers inside the region stay
        /// stable whichever attributes are skipped.
        /// </summary>
        private static void RenderColumn(RenderTreeBuilder builder, int sequence, NavDataGridColumnType type,
            string field = null, string caption = null, bool? filterable = null, bool? sortable = null,
            int? width = null, RenderFragment<WebReportBrowserDto> displayTemplate = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(0);
            if (field != null)
            {
                builder.AddAttribute(1, "Field", field);
            }
            if (caption != null)
            {
                builder.AddAttribute(2, "Caption", caption);
            }
            builder.AddAttribute(3, "Type", type);
            if (width.HasValue)
            {
                builder.AddAttribute(4, "Width", width);
            }
            if (filterable.HasValue)
            {
                builder.AddAttribute(5, "Filterable", filterable.Value);
            }
            if (sortable.HasValue)
            {
                builder.AddAttribute(6, "Sortable", sortable.Value);
            }
            if (displayTemplate != null)
            {
                builder.AddAttribute(7, "DisplayTemplate", displayTemplate);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Favorites grid columns: star button, linked name, sync date, update date, folder and
        /// info button. The positional true, true arguments set filterable and sortable.
        /// </summary>
        private void RenderFavoriteReportColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, 0, NavDataGridColumnType.Custom, width: ActionColumnWidth, displayTemplate: FavoriteButtonTemplate);
            RenderColumn(builder, 1, NavDataGridColumnType.Custom, "Name", L["Report.Grid.Captions.ReportName"], true, true, displayTemplate: ReportLinkTemplate);
            RenderColumn(builder, 2, NavDataGridColumnType.Date, "SyncDate", L["Report.Grid.Captions.SyncDate"], sortable: true);
            RenderColumn(builder, 3, NavDataGridColumnType.Date, "LastUpdDate", L["Report.Grid.Captions.LastUpdateDate"], sortable: true);
            RenderColumn(builder, 4, NavDataGridColumnType.Custom, "FolderName", L["Report.Grid.Captions.FolderName"], true, true, displayTemplate: FolderTemplate);
            RenderColumn(builder, 5, NavDataGridColumnType.Custom, width: ActionColumnWidth, displayTemplate: InfoButtonTemplate);
        }

        /// <summary>
        /// Authorized reports show the star and the link together in the name cell instead of in a
        /// separate star column.
        /// </summary>
        private void RenderAuthorizedReportColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, 0, NavDataGridColumnType.Custom, "Name", L["Report.Grid.Captions.ReportName"], true, true, displayTemplate: ReportNameWithFavoriteTemplate);
            RenderColumn(builder, 1, NavDataGridColumnType.Custom, "FolderName", L["Report.Grid.Captions.FolderName"], true, true, displayTemplate: FolderTemplate);
            RenderColumn(builder, 2, NavDataGridColumnType.Custom, width: ActionColumnWidth, displayTemplate: InfoButtonTemplate);
        }

        /// <summary>
        /// Published reports follow the same layout as authorized ones but add an update-date
        /// column in place of the folder.
        /// </summary>
        private void RenderPublishedReportColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, 0, NavDataGridColumnType.Custom, "Name", L["Report.Grid.Captions.ReportName"], true, true, displayTemplate: ReportNameWithFavoriteTemplate);
            RenderColumn(builder, 1, NavDataGridColumnType.Date, "LastUpdDate", L["Report.Grid.Captions.LastUpdateDate"], sortable: true);
            RenderColumn(builder, 2, NavDataGridColumnType.Custom, width: ActionColumnWidth, displayTemplate: InfoButtonTemplate);
        }

        /// <summary>
        /// Returns a fragment that closes over this row's report. A favorite gets the secondary
        /// style with the "oi oi-star" icon, any other report gets the primary style with
        /// "iconUnFavorite". Creating the callback with this as receiver lets the page re-render
        /// after the click handler runs.
        /// </summary>
        private RenderFragment FavoriteButtonTemplate(WebReportBrowserDto report) => builder =>
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddAttribute(1, "RenderStyle", report.Favorite ? ButtonRenderStyle.Secondary : ButtonRenderStyle.Primary);
            builder.AddAttribute(2, "IconPosition", ButtonIconPosition.AfterText);
            builder.AddAttribute(3, "IconCssClass", report.Favorite ? "oi oi-star" : "iconUnFavorite");
            builder.AddAttribute(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
            builder.CloseComponent();
        };

        /// <summary>
        /// Static because it needs only the report and the URL format constant. The name is added
        /// as content, so it is encoded as text.
        /// </summary>
        private static RenderFragment ReportLinkTemplate(WebReportBrowserDto report) => builder =>
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", string.Format(ReportViewUrlFormat, report.Id));
            builder.AddContent(2, report.Name);
            builder.CloseElement();
        };

        /// <summary>
        /// Places the star button and the report link side by side in a flex row by nesting the
        /// other two templates as child fragments. The link gets left margin.
        /// </summary>
        private RenderFragment ReportNameWithFavoriteTemplate(WebReportBrowserDto report) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-start align-items-center");
            builder.OpenElement(2, "div");
            builder.AddContent(3, FavoriteButtonTemplate(report));
            builder.CloseElement();
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "ml-2");
            builder.AddContent(6, ReportLinkTemplate(report));
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// The folder icon is inserted as raw markup, while the folder name goes through AddContent
        /// and is therefore encoded as text.
        /// </summary>
        private static RenderFragment FolderTemplate(WebReportBrowserDto report) => builder =>
        {
            builder.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
            builder.AddContent(1, report.FolderName);
        };

        /// <summary>
        /// An icon-only button. The Title attribute carries the localized hover text, and the click
        /// hands this row's report to HandleInfoButtonClick.
        /// </summary>
        private RenderFragment InfoButtonTemplate(WebReportBrowserDto report) => builder =>
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddAttribute(1, "RenderStyle", ButtonRenderStyle.None);
            builder.AddAttribute(2, "Title", L["Report.InfoButtonTitle"]);
            builder.AddAttribute(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
            // ChildContent is cast to RenderFragment<RenderFragment>, and whatever fragment the
            // button passes in, the content is only the info icon span.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<RenderFragment>)(infoButton => contentBuilder =>
                contentBuilder.AddMarkupContent(0, "<span class=\"le-info\"></span>")));
            builder.CloseComponent();
        };
    }
}
