/*
 * Shows a report's name beside an icon chosen by its report type, linking to the report's view
 * page unless its data status marks it unavailable. OnParametersSet derives the icon, alt text,
 * URL and enabled flag from Context and localized strings, and BuildRenderTree draws from those
 * fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Shared.Components
{
    public class ReportNameWithIcon : ComponentBase
    {
        /// <summary>
        /// Dereferenced without a null check in both OnParametersSet and rendering, so it has to be
        /// set.
        /// </summary>
        [Parameter]
        public WebReportBrowserDto Context { get; set; }

        protected string Icon;
        protected string IconAlternativeText;
        protected string ReportUrl;
        protected bool Enabled;

        [Inject]
        public INavLocalizer L { get; set; }

        protected override void OnParametersSet()
        {
            // A relative URL built from the report Id, for example "reports/view/42".
            ReportUrl = $"reports/view/{Context.Id}";
            // Disabled when the status equals the localized Creating or NotCreated text, so the
            // DTO must carry status text in the current culture.
            Enabled = !Context.DataStatusType.In(new string[] { L["Report.DataStatus.Creating"], L["Report.DataStatus.NotCreated"] });

            // ReportType is compared with localized type names and the first match wins. An
            // unmatched type leaves Icon as it was, which is null on the first set, so no image
            // appears.
            if (Context.ReportType == L["Report.Types.Table"])
            {
                Icon = "img/report-table.svg";
                IconAlternativeText = L["Report.Types.Table"];
            }
            else if (Context.ReportType == L["Report.Types.QueryTable"])
            {
                Icon = "img/report-query-table.svg";
                IconAlternativeText = L["Report.Types.QueryTable"];
            }
            else if (Context.ReportType == L["Report.Types.PivotTable"])
            {
                Icon = "img/report-pivot.svg";
                IconAlternativeText = L["Report.Types.PivotTable"];
            }
            else if (Context.ReportType == L["Report.Types.PivotChart"])
            {
                Icon = "img/report-pivot-chart.svg";
                IconAlternativeText = L["Report.Types.PivotChart"];
            }
            else if (Context.ReportType == L["Report.Types.Chart"])
            {
                Icon = "img/report-chart.svg";
                IconAlternativeText = L["Report.Types.Chart"];
            }
        }


        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex justify-content-start align-items-center");
            if (!string.IsNullOrWhiteSpace(Icon))
            {
                __builder.OpenElement(2, "div");
                __builder.OpenElement(3, "img");
                __builder.AddAttribute(4, "src", Icon);
                // A disabled report's icon gets the disabled-icon class, whose filter is defined
                // in the style block below.
                __builder.AddAttribute(5, "class", Enabled ? string.Empty : "disabled-icon");
                __builder.AddAttribute(6, "title", IconAlternativeText);
                __builder.AddAttribute(7, "alt", IconAlternativeText);
                __builder.AddAttribute(8, "style", "width: 20px; height: 20px;");
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "ml-1");
            // Only enabled reports get a link; others show the name in a gray span that cannot be
            // clicked.
            if (Enabled)
            {
                __builder.OpenElement(11, "a");
                __builder.AddAttribute(12, "href", ReportUrl);
                __builder.AddContent(13, Context.Name);
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(14, "span");
                __builder.AddAttribute(15, "style", "color: var(--gray);");
                __builder.AddContent(16, Context.Name);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(17, "\r\n\r\n\r\n");
            __builder.AddMarkupContent(18, "<style>\r\n    .disabled-icon {\r\n        filter: invert(99%) sepia(7%) saturate(6%) hue-rotate(274deg) brightness(113%) contrast(73%);\r\n    }\r\n</style>");
        }
    }
}
