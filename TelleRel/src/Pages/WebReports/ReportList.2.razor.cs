/*
 * Renders the web report list on two routes: the report root, and a folder given by an integer id.
 * It uses inherited members for the state, the report data, the info modal data and the click
 * handlers. The render tree chooses a loading line, an error line or the report grid from
 * WebReportState, in that order. The info modal can appear only in the grid branch. RenderColumns
 * defines six grid columns. Two of them are button columns that pass the clicked row's report to
 * the inherited handlers.
 */
using System;
using System.Collections.Generic;
using DevExpress.Blazor;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.Constants;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.NavDataGrid;
using TelleRel.Shared.Components.Popups.InfoModal;
using TelleRel.Store.WebReportActions;
using TelleRel.Store.WebReportFoldersUseCase;
using TelleRel.Store.WebReportUseCase;

namespace TelleRel.Pages.WebReports
{
    [Route("/reports")]
    [Route("/reports/list/{FolderId:int}")]
    public class ReportList : ReportListBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");
            builder.AddAttribute(4, "style", "margin-bottom:50%");

            // Loading takes priority over errors, and both take priority over data; each branch
            // has distinct sequence numbers so diffing can tell them apart.
            if (WebReportState.Value.IsLoading)
            {
                builder.OpenElement(5, "p");
                builder.AddContent(6, L["Common.Loading"]);
                builder.CloseElement();
            }
            else if (WebReportState.Value.HasErrors)
            {
                builder.OpenElement(7, "p");
                builder.AddContent(8, string.Format(L["Common.Error"], WebReportState.Value.ErrorMessage));
                builder.CloseElement();
            }
            else if (Reports != null)
            {
                builder.OpenComponent<NavDataGrid<WebReportBrowserDto>>(9);
                builder.AddAttribute(10, "Items", (IReadOnlyList<WebReportBrowserDto>)Reports);
                // The header shows the current folder's name from the state rather than a fixed
                // localized title.
                builder.AddAttribute(11, "HeaderText", WebReportState.Value.CurrentReportsFolderName);
                builder.AddAttribute(12, "HeaderSizeMode", HeaderSizeMode.Large);
                builder.AddAttribute(13, "EmptyText", L["Report.NotFound"]);
                builder.AddAttribute(14, "PageSize", 12);
                builder.AddAttribute(15, "Columns", (RenderFragment)RenderColumns);
                // The grid instance is captured into ReportsGridRef only on renders that take this
                // branch; the loading and error branches do not touch it.
                builder.AddComponentReferenceCapture(16, value => ReportsGridRef = (NavDataGrid<WebReportBrowserDto>)value);
                builder.CloseComponent();

                // The modal is emitted only when ReportInfoModalData exists, and
                // IsReportInfoModalVisible is passed as its Visible parameter. The cast fixes the
                // value's static type to InfoBaseDto for the Data attribute.
                if (ReportInfoModalData != null)
                {
                    builder.OpenComponent<InfoModal>(17);
                    builder.AddAttribute(18, "Visible", IsReportInfoModalVisible);
                    builder.AddAttribute(19, "Data", (InfoBaseDto)ReportInfoModalData);
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(0);
            builder.AddAttribute(1, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(2, "Width", (int?)35);
            // The Favorite flag selects both the button style and the icon: a favorite report gets
            // the Primary style with the star icon, and any other report gets no style with the
            // unfavorite icon. The callback's receiver is this page, so the page re-renders after
            // HandleFavoriteButtonClick runs. The lambda captures that row's own report.
            builder.AddAttribute(3, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenComponent<DxButton>(0);
                cell.AddAttribute(1, "RenderStyle", report.Favorite ? ButtonRenderStyle.Primary : ButtonRenderStyle.None);
                cell.AddAttribute(2, "IconPosition", ButtonIconPosition.AfterText);
                cell.AddAttribute(3, "IconCssClass", report.Favorite ? "oi oi-star" : "iconUnFavorite");
                cell.AddAttribute(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleFavoriteButtonClick(report)));
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(4);
            builder.AddAttribute(5, "Field", "Name");
            builder.AddAttribute(6, "Caption", L["Report.Grid.Captions.ReportName"]);
            builder.AddAttribute(7, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(8, "Filterable", true);
            builder.AddAttribute(9, "Sortable", true);
            // The name cell passes the report's id, name and report type to ReportNameWithIcon
            // instead of showing plain text.
            builder.AddAttribute(10, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
            {
                cell.OpenComponent<ReportNameWithIcon>(0);
                cell.AddAttribute(1, "Id", context.Id);
                cell.AddAttribute(2, "Name", context.Name);
                cell.AddAttribute(3, "Type", context.ReportType);
                cell.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(11);
            // Both date columns are sortable but are not set as filterable, unlike the name and
            // folder columns.
            builder.AddAttribute(12, "Field", "SyncDate");
            builder.AddAttribute(13, "Caption", L["Report.Grid.Captions.SyncDate"]);
            builder.AddAttribute(14, "Type", NavDataGridColumnType.Date);
            builder.AddAttribute(15, "Sortable", true);
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(16);
            builder.AddAttribute(17, "Field", "LastUpdDate");
            builder.AddAttribute(18, "Caption", L["Report.Grid.Captions.LastUpdateDate"]);
            builder.AddAttribute(19, "Type", NavDataGridColumnType.Date);
            builder.AddAttribute(20, "Sortable", true);
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(21);
            builder.AddAttribute(22, "Field", "FolderName");
            builder.AddAttribute(23, "Caption", L["Report.Grid.Captions.FolderName"]);
            builder.AddAttribute(24, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(25, "Filterable", true);
            builder.AddAttribute(26, "Sortable", true);
            builder.AddAttribute(27, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(context => cell =>
            {
                // AddMarkupContent inserts the folder icon span as raw markup, while AddContent
                // below text-encodes the folder name.
                cell.AddMarkupContent(0, "<span class=\"le-folder_empty pr-1\"></span> ");
                cell.AddContent(1, context.FolderName);
            }));
            builder.CloseComponent();

            builder.OpenComponent<NavDataGridColumn<WebReportBrowserDto>>(28);
            builder.AddAttribute(29, "Type", NavDataGridColumnType.Custom);
            builder.AddAttribute(30, "Width", (int?)35);
            // The info button passes that row's report to HandleInfoButtonClick, with this page as
            // receiver so the page re-renders afterwards.
            builder.AddAttribute(31, "DisplayTemplate", (RenderFragment<WebReportBrowserDto>)(report => cell =>
            {
                cell.OpenComponent<DxButton>(0);
                cell.AddAttribute(1, "RenderStyle", ButtonRenderStyle.Light);
                cell.AddAttribute(2, "Title", L["Report.InfoButtonTitle"]);
                cell.AddAttribute(3, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleInfoButtonClick(report)));
                // The child content fragment ignores its argument and emits only the info icon, so
                // the icon is the button's whole content and Title carries the localized text.
                cell.AddAttribute(4, "ChildContent", (RenderFragment<RenderFragment>)(infoButton => content =>
                {
                    content.AddMarkupContent(0, "<span class=\"le-info\"></span>");
                }));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
