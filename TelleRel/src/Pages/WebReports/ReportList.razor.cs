/*
 * Renders the web report list page at /reports or, with an integer folder id, at
 * /reports/list/{FolderId}. The :int constraint stops non-numeric segments from matching the
 * second route. The state, report data, localizer and click handlers come from ReportListBase, and
 * this class only builds markup from them. The render tree shows a preloader, an error paragraph
 * or a paged grid of WebReportBrowserDto rows. Alongside the grid it captures the grid instance
 * into ReportsGridRef and adds an info modal when ReportInfoModalData is set. BuildColumns defines
 * the columns, and its per-row buttons call back into the base class with that row's report.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Shared.Components.Popups.InfoModal;
using TelleRel.Store;
using System;
using System.Collections.Generic;
using HeaderSizeMode = TelleRel.Shared.Components.NavDataGrid.HeaderSizeMode;

namespace TelleRel.Pages.WebReports;

[Route("/reports")]
[Route("/reports" + "/list" + "/{" + nameof(FolderId) + ":int}")]
public class ReportList : ReportListBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");

        // Loading wins over errors and errors over data, so Reports is hidden while a load runs or
        // after one has failed.
        if (WebReportState.Value.IsLoading)
        {
            builder.OpenComponent<NavPreloader>(4);
            builder.CloseComponent();
        }
        else if (WebReportState.Value.HasErrors)
        {
            builder.OpenElement(5, "p");
            // The localized text is used as a composite format string with ErrorMessage as its
            // argument.
            builder.AddContent(6, string.Format(L["Common.Error"], WebReportState.Value.ErrorMessage));
            builder.CloseElement();
        }
        else if (Reports != null)
        {
            builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(7);
            builder.AddAttribute(8, "Items", (IReadOnlyList<WebReportBrowserDto>)Reports);
            // The header shows the current folder name from the store rather than a fixed
            // localized title.
            builder.AddAttribute(9, "HeaderText", WebReportState.Value.CurrentReportsFolderName);
            builder.AddAttribute(10, "HeaderSizeMode", HeaderSizeMode.Large);
            // EmptyText covers an empty Reports list. A null Reports renders nothing inside the
            // column div.
            builder.AddAttribute(11, "EmptyText", L["Report.NotFound"]);
            builder.AddAttribute(12, "PageSize", 12);
            builder.AddAttribute(13, "Columns", (RenderFragment)BuildColumns);
            // Stores the rendered grid instance in ReportsGridRef, giving code outside this render
            // method a handle on the live grid.
            builder.AddComponentReferenceCapture(75, value => ReportsGridRef = (NavDataGrid<WebReportBrowserDto>)value);
            builder.CloseComponent();

            // The modal sits inside the data branch, so it renders only when Reports is non-null
            // and ReportInfoModalData exists. Visible then decides whether it is shown.
            if (ReportInfoModalData != null)
            {
                builder.OpenComponent<InfoModal>(76);
                builder.AddAttribute(77, "Visible", IsReportInfoModalVisible);
                builder.AddAttribute(78, "Data", (InfoBaseDto)ReportInfoModalData);
                builder.CloseComponent();
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void BuildColumns(RenderTreeBuilder columns)
    {
        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(14);
        columns.AddAttribute(15, "Type", NavDataGridColumnType.Custom);
        columns.AddAttribute(16, "Width", (int?)35);
        // This first, captionless column holds a favorite toggle per row. A favorite report gets
        // the secondary style with the oi-star icon, and any other report gets the primary style
        // with the iconUnFavorite class.
        columns.AddAttribute(17, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
        {
            cell.OpenComponent<DxButton>(18);
            cell.AddAttribute(19, "RenderStyle", report.Favorite ? ButtonRenderStyle.Secondary : ButtonRenderStyle.Primary);
            cell.AddAttribute(20, "IconPosition", ButtonIconPosition.AfterText);
            cell.AddAttribute(21, "IconCssClass", report.Favorite ? "oi oi-star" : "iconUnFavorite");
            // FavoriteEnabled decides, row by row, whether the button can be clicked.
            cell.AddAttribute(22, "Enabled", FavoriteEnabled(report));
            // The lambda captures this row's report, so a click passes exactly that row to
            // HandleFavoriteButtonClick. Creating the callback with this as receiver makes the
            // component re-render after the handler runs.
            cell.AddAttribute(23, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
            cell.CloseComponent();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(24, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(25);
        columns.AddAttribute(26, "Field", "Name");
        columns.AddAttribute(27, "Caption", L["Report.Grid.Captions.ReportName"]);
        columns.AddAttribute(28, "Type", NavDataGridColumnType.Custom);
        columns.AddAttribute(29, "Filterable", true);
        columns.AddAttribute(30, "Sortable", true);
        // Filtering and sorting use the Name field, while the cell itself is drawn by
        // ReportNameWithIcon, which receives the whole row.
        columns.AddAttribute(31, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
        {
            cell.OpenComponent<ReportNameWithIcon>(32);
            cell.AddAttribute(33, "Context", context);
            cell.CloseComponent();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(34, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(35);
        columns.AddAttribute(36, "Type", NavDataGridColumnType.Custom);
        columns.AddAttribute(37, "Width", (int?)35);
        columns.AddAttribute(38, "Caption", L["Report.Grid.Captions.DataStatus"]);
        columns.AddAttribute(39, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
        {
            // Only DataStatusType reaches the badge. The column keeps the same fixed width of 35
            // as the other icon columns.
            cell.OpenComponent<ReportStatusBadge>(40);
            cell.AddAttribute(41, "Status", report.DataStatusType);
            cell.CloseComponent();
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(42, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(43);
        columns.AddAttribute(44, "Field", "SyncDate");
        columns.AddAttribute(45, "Caption", L["Report.Grid.Captions.SyncDate"]);
        // The date columns bind straight to their field, and their display is left to the grid's
        // Date column type.
        columns.AddAttribute(46, "Type", NavDataGridColumnType.Date);
        columns.AddAttribute(47, "Sortable", true);
        columns.CloseComponent();
        columns.AddMarkupContent(48, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(49);
        columns.AddAttribute(50, "Field", "LastUpdDate");
        columns.AddAttribute(51, "Caption", L["Report.Grid.Captions.LastUpdateDate"]);
        columns.AddAttribute(52, "Type", NavDataGridColumnType.Date);
        columns.AddAttribute(53, "Sortable", true);
        columns.CloseComponent();
        columns.AddMarkupContent(54, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(55);
        columns.AddAttribute(56, "Field", "FolderName");
        columns.AddAttribute(57, "Caption", L["Report.Grid.Captions.FolderName"]);
        columns.AddAttribute(58, "Type", NavDataGridColumnType.Custom);
        columns.AddAttribute(59, "Filterable", true);
        columns.AddAttribute(60, "Sortable", true);
        columns.AddAttribute(61, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
        {
            // The folder icon is static markup, but the name goes through AddContent, so it is
            // HTML-encoded rather than parsed as markup.
            cell.AddMarkupContent(62, "<span class=\"le-folder_empty pr-1\"></span> ");
            cell.AddContent(63, context.FolderName);
        }));
        columns.CloseComponent();
        columns.AddMarkupContent(64, "\r\n                    ");

        columns.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(65);
        columns.AddAttribute(66, "Type", NavDataGridColumnType.Custom);
        columns.AddAttribute(67, "Width", (int?)35);
        // The last, captionless column holds an info button whose click passes this row's report
        // to HandleInfoButtonClick.
        columns.AddAttribute(68, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
        {
            cell.OpenComponent<DxButton>(69);
            cell.AddAttribute(70, "RenderStyle", ButtonRenderStyle.None);
            cell.AddAttribute(71, "Title", L["Report.InfoButtonTitle"]);
            cell.AddAttribute(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
            // The button's content is a fixed le-info icon span, and the fragment's argument is
            // not used.
            cell.AddAttribute(73, "ChildContent", (RenderFragment<RenderFragment>)(infoButton => content =>
            {
                content.AddMarkupContent(74, "<span class=\"le-info\"></span>");
            }));
            cell.CloseComponent();
        }));
        columns.CloseComponent();
    }
}
