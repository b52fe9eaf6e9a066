/*
 * Renders the full report page for a numeric report id, reading loading and error status from the
 * WebReportState store and the report itself from the ReportInfo kept by ReportBase. Once a report
 * is present the page is built in three steps: a header with status badge, title and outline
 * buttons, then a card with the report component and last update time, then the info or filter
 * popup. Button clicks and popup callbacks go to ReportBase handlers, which flip the visibility
 * flags that BuildPopups reads on the next render. Each helper writes into its own range of
 * sequence numbers, so numbers stay unique across the whole tree.
 */
using DevExpress.Blazor;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Shared.Components.Popups.Filter;
using TelleRel.Shared.Components.Popups.InfoModal;
using TelleRel.Store;
using TelleRel.Store.WebReportUseCase;
using System.Dynamic;
using TelleRel.Shared.Components;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.Shared.Enums;
using System;

namespace TelleRel.Pages.WebReports;

[Route("/reports/view/{ReportId:int}")]
public class Report  : ReportBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col");

        // Loading wins over errors and errors win over content, so an earlier ReportInfo is not
        // shown while a fetch runs or after it fails.
        var state = WebReportState.Value;
        if (state.IsLoading)
        {
            builder.OpenComponent<NavPreloader>(4);
            builder.CloseComponent();
        }
        else if (state.HasErrors)
        {
            builder.OpenElement(5, "p");
            builder.AddContent(6, string.Format(L["Common.Error"], state.ErrorMessage));
            builder.CloseElement();
        }
        else if (ReportInfo != null)
        {
            BuildHeader(builder);
            BuildBody(builder);
            BuildPopups(builder);
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Writes attributes at sequence, sequence + 1 and sequence + 2, so each caller skips three
    /// numbers: called with 25, the next attribute uses 28.
    /// </summary>
    private static void AddOutlineButtonStyle(RenderTreeBuilder builder, int sequence)
    {
        builder.AddAttribute(sequence, "SizeMode", SizeMode.Small);
        builder.AddAttribute(sequence + 1, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddAttribute(sequence + 2, "RenderStyleMode", ButtonRenderStyleMode.Outline);
    }

    /// <summary>
    /// Builds the header row: a truncating left block with the status badge above the report name,
    /// then the favorite, info and, except for charts, filter buttons aligned to the bottom edge.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "d-flex border-bottom mb-4 align-items-end");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "flex-grow-1 text-truncate");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "d-flex flex-column");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "mb-2");
        builder.OpenComponent<ReportStatusBadge>(15);
        builder.AddAttribute(16, "Status", ReportInfo.DataStatusType);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(17, "\r\n                        ");
        builder.OpenElement(18, "div");
        builder.OpenComponent<NavHeader>(19);
        builder.AddAttribute(20, "Text", ReportInfo.Name);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(21, "\r\n                ");

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "mb-2");
        builder.OpenComponent<DxButton>(24);
        AddOutlineButtonStyle(builder, 25);
        builder.AddAttribute(28, "CssClass", "font-weight-bold");
        builder.AddAttribute(29, "Text", (string)L["Report.AddFavorite"]);
        builder.AddAttribute(30, "Title", L["Report.AddFavorite"]);
        // The icon class comes from FavoriteIconClass, which ReportBase switches between full and
        // empty whenever the store delivers report info.
        builder.AddAttribute(31, "IconCssClass", FavoriteIconClass);
        builder.AddAttribute(32, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnFavoriteButtonClick));
        builder.AddAttribute(33, "IconPosition", ButtonIconPosition.AfterText);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(34, "\r\n                ");

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "ml-2 mb-2");
        builder.OpenComponent<DxButton>(37);
        AddOutlineButtonStyle(builder, 38);
        builder.AddAttribute(41, "Title", L["Report.InfoButtonTitle"]);
        builder.AddAttribute(42, "CssClass", "icon-only");
        builder.AddAttribute(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnInfoModalButtonClick));
        // The info button has no text; its content is a single icon span, and the context fragment
        // passed in is ignored.
        builder.AddAttribute(44, "ChildContent", (RenderFragment<RenderFragment>)(context => childBuilder =>
        {
            childBuilder.AddMarkupContent(45, "<span class=\"le-info\"></span>");
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // Chart reports get no filter button, so the filter popup cannot be opened for them.
        if (ReportInfo.Type != NavObjectType.Chart)
        {
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "ml-2 mb-2");
            builder.OpenComponent<DxButton>(48);
            AddOutlineButtonStyle(builder, 49);
            builder.AddAttribute(52, "Title", L["Report.FilterButtonTitle"]);
            builder.AddAttribute(53, "CssClass", "icon-only");
            builder.AddAttribute(54, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnFilterButtonClick));
            builder.AddAttribute(55, "ChildContent", (RenderFragment<RenderFragment>)(context => childBuilder =>
            {
                childBuilder.OpenElement(56, "span");
                childBuilder.AddAttribute(57, "class", "le-filter");
                childBuilder.AddAttribute(58, "title", L["Report.FilterButtonTitle"]);
                childBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Builds the card with the report component, fed by ReportData for pivot and chart types or by
    /// GetGridData for grid types. Below the card it shows the last data update as day.month.year
    /// hours:minutes.
    /// </summary>
    private void BuildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "card");
        builder.OpenElement(61, "div");
        builder.AddAttribute(62, "class", "card-body");
        builder.AddContent(63, RenderReportComponent(ReportInfo.Template, ReportData, GetGridData));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(64, "p");
        builder.AddAttribute(65, "class", "mt-3 text-right");
        builder.AddContent(66, string.Format(L["WebReport.LastUpdateDate"], ReportInfo.LastDataUpdatedAt.ToString("dd.MM.yyyy HH:mm")));
        builder.CloseElement();
    }

    /// <summary>
    /// Each popup is added only while its flag is true, so closing it removes the component from
    /// the tree rather than hiding it. The ReportBase handlers never set both flags, so at most one
    /// popup is present.
    /// </summary>
    private void BuildPopups(RenderTreeBuilder builder)
    {
        if (InfoModalVisible)
        {
            builder.OpenComponent<TelleRel.Shared.Components.Popups.InfoModal.InfoModal>(67);
            builder.AddAttribute(68, "Visible", InfoModalVisible);
            builder.AddAttribute(69, "Data", ReportInfo);
            builder.CloseComponent();
        }

        if (FilterModalVisible)
        {
            builder.OpenComponent<TelleRel.Shared.Components.Popups.Filter.Filter>(70);
            builder.AddAttribute(71, "Visible", FilterModalVisible);
            builder.AddAttribute(72, "WebReportInfo", ReportInfo);
            // The filter popup gets the current page data and the store's filter list; in
            // ReportBase its apply and cancel callbacks both only close it.
            builder.AddAttribute(73, "ReportData", ReportData);
            builder.AddAttribute(74, "ReportFilters", ReportFilters);
            builder.AddAttribute(75, "OnApplyClicked", EventCallback.Factory.Create(this, OnFilterApplied));
            builder.AddAttribute(76, "OnCancelClicked", EventCallback.Factory.Create(this, OnFilterCancelled));
            builder.CloseComponent();
        }
    }
}
