/*
 * Renders the favorites page by building the Blazor render tree by hand. A row and column wrapper
 * holds a preloader while reports load, an error paragraph if loading failed, or otherwise a data
 * grid of favorite reports plus an info modal. The grid's columns come from BuildColumns, which
 * passes each row to cell templates for the favorite toggle, name, status badge, dates, folder and
 * info button. Button clicks call handlers in FavoritesBase, which update state that in turn
 * rerenders this tree.
 */
using System.Collections.Generic;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;

namespace TelleRel.Pages.Favorite
{
    [Route("/favorites")]
    public class Favorites : FavoritesBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed per call site so that the renderer can diff frames
            // between renders, and they must not be computed at run time.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");

            // Loading takes precedence over errors, and errors over data; when FavoriteReports is
            // still null and neither flag is set, only the empty wrapper divs render.
            if (WebReportState.Value.IsLoading)
            {
                builder.OpenComponent<NavPreloader>(4);
                builder.CloseComponent();
            }
            else if (WebReportState.Value.HasErrors)
            {
                builder.OpenElement(5, "p");
                // The localized Common.Error text serves as a format string, with the error
                // message as its first argument.
                builder.AddContent(6, string.Format((string)L["Common.Error"], WebReportState.Value.ErrorMessage));
                builder.CloseElement();
            }
            else if (FavoriteReports != null)
            {
                builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(7);
                builder.AddAttribute(8, "Items", (IReadOnlyList<WebReportBrowserDto>)FavoriteReports);
                builder.AddAttribute(9, "HeaderText", (string)L["Favorites.MyFavoriteReports"]);
                builder.AddAttribute(10, "HeaderSizeMode", HeaderSizeMode.Large);
                builder.AddAttribute(11, "EmptyText", (string)L["Report.NotFoundFavorite"]);
                builder.AddAttribute(12, "PageSize", 12);
                builder.AddAttribute(13, "Columns", (RenderFragment)BuildColumns);
                builder.CloseComponent();

                // The modal is added only once modal data has arrived. Its visibility flag is set
                // separately by the base class, so after a click it can be true while nothing
                // renders yet.
                if (ReportInfoModalData != null)
                {
                    builder.OpenComponent<TelleRel.Shared.Components.Popups.InfoModal.InfoModal>(75);
                    builder.AddAttribute(76, "Visible", IsReportInfoModalVisible);
                    builder.AddAttribute(77, "Data", (InfoBaseDto)ReportInfoModalData);
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildColumns(RenderTreeBuilder columns)
        {
            // The first column holds a 35-wide star button that calls the base handler, which sets
            // the report's favorite flag to false through the facade.
            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(14);
            columns.AddAttribute(15, "Type", NavDataGridColumnType.Custom);
            columns.AddAttribute(16, "Width", (int?)35);
            // The outer lambda takes the row's report and returns the fragment that draws its
            // cell, so each closure captures its own report.
            columns.AddAttribute(17, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenComponent<DxButton>(18);
                cell.AddAttribute(19, "RenderStyle", ButtonRenderStyle.Secondary);
                cell.AddAttribute(20, "IconPosition", ButtonIconPosition.AfterText);
                cell.AddAttribute(21, "IconCssClass", "oi oi-star");
                // The button is disabled while the report's data status equals the localized
                // Creating or NotCreated text.
                cell.AddAttribute(22, "Enabled", FavoriteEnabled(report));
                // The callback is created with this component as receiver, so the page rerenders
                // after the handler runs.
                cell.AddAttribute(23, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            // The name column is filterable and sortable on Name, and ReportNameWithIcon draws it
            // from the whole row.
            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(25);
            columns.AddAttribute(26, "Field", "Name");
            columns.AddAttribute(27, "Caption", (string)L["Report.Grid.Captions.ReportName"]);
            columns.AddAttribute(28, "Type", NavDataGridColumnType.Custom);
            columns.AddAttribute(29, "Filterable", true);
            columns.AddAttribute(30, "Sortable", true);
            columns.AddAttribute(31, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
            {
                cell.OpenComponent<ReportNameWithIcon>(32);
                cell.AddAttribute(33, "Context", context);
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            // The status column shows a badge built from DataStatusType and sets no Field.
            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(35);
            columns.AddAttribute(36, "Type", NavDataGridColumnType.Custom);
            columns.AddAttribute(37, "Width", (int?)35);
            columns.AddAttribute(38, "Caption", (string)L["Report.Grid.Captions.DataStatus"]);
            columns.AddAttribute(39, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenComponent<ReportStatusBadge>(40);
                cell.AddAttribute(41, "Status", report.DataStatusType);
                cell.CloseComponent();
            }));
            columns.CloseComponent();

            // The date columns bind SyncDate and LastUpdDate directly with the Date type and need
            // no template.
            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(43);
            columns.AddAttribute(44, "Field", "SyncDate");
            columns.AddAttribute(45, "Caption", (string)L["Report.Grid.Captions.SyncDate"]);
            columns.AddAttribute(46, "Type", NavDataGridColumnType.Date);
            columns.AddAttribute(47, "Sortable", true);
            columns.CloseComponent();

            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(49);
            columns.AddAttribute(50, "Field", "LastUpdDate");
            columns.AddAttribute(51, "Caption", (string)L["Report.Grid.Captions.LastUpdateDate"]);
            columns.AddAttribute(52, "Type", NavDataGridColumnType.Date);
            columns.AddAttribute(53, "Sortable", true);
            columns.CloseComponent();

            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(55);
            columns.AddAttribute(56, "Field", "FolderName");
            columns.AddAttribute(57, "Caption", (string)L["Report.Grid.Captions.FolderName"]);
            columns.AddAttribute(58, "Type", NavDataGridColumnType.Custom);
            columns.AddAttribute(59, "Filterable", true);
            columns.AddAttribute(60, "Sortable", true);
            columns.AddAttribute(61, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
            {
                // A fixed icon span is written as raw markup, then the folder name is added as
                // text content, which Blazor encodes.
                cell.AddMarkupContent(62, "<span class=\"le-folder_empty pr-1\"></span> ");
                cell.AddContent(63, context.FolderName);
            }));
            columns.CloseComponent();

            columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(65);
            columns.AddAttribute(66, "Type", NavDataGridColumnType.Custom);
            columns.AddAttribute(67, "Width", (int?)35);
            // The last column is an icon-only info button whose ChildContent ignores its argument
            // and always emits the le-info span.
            columns.AddAttribute(68, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenComponent<DxButton>(69);
                cell.AddAttribute(70, "RenderStyle", ButtonRenderStyle.None);
                cell.AddAttribute(71, "Title", L["Report.InfoButtonTitle"]);
                // The click asks the base class to dispatch a fetch of this report's modal data.
                cell.AddAttribute(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
                cell.AddAttribute(73, "ChildContent", (RenderFragment<RenderFragment>)(infoButton => content =>
                {
                    content.AddMarkupContent(74, "<span class=\"le-info\"></span>");
                }));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }
    }
}
