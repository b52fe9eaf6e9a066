/*
 * Renders the report page as a hand-built Blazor render tree, using state and handlers inherited
 * from ReportBase. The page shows one of three things in the same row and column wrapper: loading
 * text while WebReportState reports loading, error text when it reports errors, or the full report
 * once ReportInfo is set. The full report has a header with the title and action buttons, then a
 * card holding the component that RenderReportComponent builds from the template, data and
 * GetGridData. Under the card sit a last-update line and, when their flags are set, the info and
 * filter popups.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DevExpress.Blazor;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Shared.Components;

namespace TelleRel.Pages.WebReports
{
    /// <summary>
    /// The int constraint means only an integer segment matches this page and binds to ReportId.
    /// </summary>
    [Route("/reports/view/{ReportId:int}")]
    public class Report : ReportBase
    {
        /// <summary>
        /// Each sequence number is a fixed literal, including those inside branches and lambdas,
        /// because Blazor diffing matches frames across renders by these numbers. Changing them at
        /// run time, or reusing one for another element, breaks that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col");

            // The checks run in order, so loading wins over errors and errors win over content. If
            // neither flag is set and ReportInfo is null, only the empty row and column are
            // rendered.
            if (WebReportState.Value.IsLoading)
            {
                builder.OpenElement(4, "p");
                builder.AddContent(5, L["Common.Loading"]);
                builder.CloseElement();
            }
            else if (WebReportState.Value.HasErrors)
            {
                builder.OpenElement(6, "p");
                // The localized error text is a format string whose {0} receives ErrorMessage.
                builder.AddContent(7, string.Format(L["Common.Error"], WebReportState.Value.ErrorMessage));
                builder.CloseElement();
            }
            else if (ReportInfo != null)
            {
                var info = ReportInfo;

                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "d-flex border-bottom mb-4 align-items-end");

                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "flex-grow-1 text-truncate");
                builder.OpenComponent<NavHeader>(12);
                builder.AddAttribute(13, "Text", info.Name);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "mb-2");
                builder.OpenComponent<DxButton>(16);
                // The value is cast to a nullable SizeMode so that its type matches the component
                // parameter it is assigned to.
                builder.AddAttribute(17, "SizeMode", (SizeMode?)SizeMode.Small);
                builder.AddAttribute(18, "RenderStyle", ButtonRenderStyle.Info);
                builder.AddAttribute(19, "RenderStyleMode", ButtonRenderStyleMode.Outline);
                builder.AddAttribute(20, "CssClass", "font-weight-bold");
                // The localized value is cast to string before it is passed as the button's Text.
                builder.AddAttribute(21, "Text", (string)L["Report.AddFavorite"]);
                builder.AddAttribute(22, "Title", L["Report.AddFavorite"]);
                builder.AddAttribute(23, "IconCssClass", FavoriteIconClass);
                builder.AddAttribute(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnFavoriteButtonClick));
                builder.AddAttribute(25, "IconPosition", ButtonIconPosition.AfterText);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "ml-2 mb-2");
                builder.OpenComponent<DxButton>(28);
                builder.AddAttribute(29, "SizeMode", (SizeMode?)SizeMode.Small);
                builder.AddAttribute(30, "RenderStyle", ButtonRenderStyle.Info);
                builder.AddAttribute(31, "RenderStyleMode", ButtonRenderStyleMode.Outline);
                builder.AddAttribute(32, "Title", L["Report.InfoButtonTitle"]);
                builder.AddAttribute(33, "CssClass", "icon-only");
                builder.AddAttribute(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnInfoModalButtonClick));
                // ChildContent is a RenderFragment lambda, so the icon-only button draws just this
                // markup span. The lambda's childBuilder keeps its own sequence numbering.
                builder.AddAttribute(35, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    childBuilder.AddMarkupContent(36, "<span class=\"le-info\"></span>");
                }));
                builder.CloseComponent();
                builder.CloseElement();

                // Dashboards get no filter button, so the header then ends after the info button.
                if (ReportInfo.Type != NavObjectType.Dashboard)
                {
                    builder.OpenElement(37, "div");
                    builder.AddAttribute(38, "class", "ml-2 mb-2");
                    builder.OpenComponent<DxButton>(39);
                    builder.AddAttribute(40, "SizeMode", (SizeMode?)SizeMode.Small);
                    builder.AddAttribute(41, "RenderStyle", ButtonRenderStyle.Info);
                    builder.AddAttribute(42, "RenderStyleMode", ButtonRenderStyleMode.Outline);
                    builder.AddAttribute(43, "Title", L["Report.FilterButtonTitle"]);
                    builder.AddAttribute(44, "CssClass", "icon-only");
                    builder.AddAttribute(45, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnFilterButtonClick));
                    builder.AddAttribute(46, "ChildContent", (RenderFragment)(childBuilder =>
                    {
                        childBuilder.OpenElement(47, "span");
                        childBuilder.AddAttribute(48, "class", "le-filter");
                        childBuilder.AddAttribute(49, "title", L["Report.FilterButtonTitle"]);
                        childBuilder.CloseElement();
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                }

                // This closes the header flex container opened at sequence 8.
                builder.CloseElement();

                builder.OpenElement(50, "div");
                builder.AddAttribute(51, "class", "card");
                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "card-body");
                // The report body comes from RenderReportComponent, which receives the report's
                // template, the loaded ReportData, and the GetGridData method as a delegate.
                builder.AddContent(54, RenderReportComponent(info.Template, ReportData, GetGridData));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(55, "p");
                builder.AddAttribute(56, "class", "mt-3 text-right");
                // The last-update time uses a fixed day.month.year pattern with a 24-hour clock,
                // independent of culture. The localized text supplies the surrounding words
                // through {0}.
                builder.AddContent(57, string.Format(L["WebReport.LastUpdateDate"], info.LastDataUpdatedAt.ToString("dd.MM.yyyy HH:mm")));
                builder.CloseElement();

                // The popup is added only while the flag is true, so the Visible value it receives
                // is always true. Clearing the flag removes the component from the tree.
                if (InfoModalVisible)
                {
                    builder.OpenComponent<TelleRel.Shared.Components.Popups.InfoModal.InfoModal>(58);
                    builder.AddAttribute(59, "Visible", InfoModalVisible);
                    builder.AddAttribute(60, "Data", info);
                    builder.CloseComponent();
                }

                // The filter popup gets the report info, its data and the current ReportFilters.
                // Its apply and cancel events route back to OnFilterApplied and OnFilterCancelled
                // on this page.
                if (FilterModalVisible)
                {
                    builder.OpenComponent<TelleRel.Shared.Components.Popups.Filter.Filter>(61);
                    builder.AddAttribute(62, "Visible", FilterModalVisible);
                    builder.AddAttribute(63, "WebReportInfo", ReportInfo);
                    builder.AddAttribute(64, "ReportData", ReportData);
                    builder.AddAttribute(65, "ReportFilters", ReportFilters);
                    builder.AddAttribute(66, "OnApplyClicked", EventCallback.Factory.Create(this, OnFilterApplied));
                    builder.AddAttribute(67, "OnCancelClicked", EventCallback.Factory.Create(this, OnFilterCancelled));
                    builder.CloseComponent();
                }
            }

            // These two calls close the column and row opened at the top, which every branch
            // shares.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
