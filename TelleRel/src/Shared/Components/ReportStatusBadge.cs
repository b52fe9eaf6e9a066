/*
 * Renders a status text inside a span whose Bootstrap badge class and tooltip are chosen by
 * comparing the status with localized status names.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;

namespace TelleRel.Shared.Components
{
    public class ReportStatusBadge : ComponentBase
    {

        /// <summary>
        /// Every status comparison goes through this localizer, so Status must arrive as text in
        /// the current culture.
        /// </summary>
        [Inject]
        public INavLocalizer _localizer { get; set; }
        [Parameter]
        public string Status { get; set; }
        protected string Tooltip { get; set; }
        protected string CssClass { get; set; }

        /// <summary>
        /// Classes follow each Status handed in (a grid hands a kept badge the status of another
        /// row). A status matching none of these gets no badge class.
        /// </summary>
        protected override void OnParametersSet()
        {
            // Both values are cleared before matching, which is what lets a reused badge drop the
            // class of an earlier status.
            CssClass = null;
            Tooltip = null;
            if (Status == _localizer["Report.DataStatus.Updated"])
            {
                CssClass = "badge badge-success";
            }
            // The checks are independent ifs, not else-ifs, so where localized texts coincide the
            // later match wins: danger overrides warning, which overrides success.
            if (Status.In(_localizer["Report.DataStatus.Updating"], _localizer["Report.DataStatus.Creating"]))
            {
                CssClass = "badge badge-warning";
            }
            if (Status.In(_localizer["Report.DataStatus.NotCreated"], _localizer["Report.DataStatus.NotUpdated"]))
            {
                CssClass = "badge badge-danger";
            }

            // Only NotCreated gets a tooltip. For example, a NotUpdated status gets badge-danger
            // and no title.
            if (Status == _localizer["Report.DataStatus.NotCreated"])
            {
                Tooltip = _localizer["Report.DataStatus.NotCreatedTooltip"];
            }

            base.OnParametersSet();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "span");
            // Blazor omits an attribute whose value is null, so an unmatched status renders a
            // plain span with no class or title.
            __builder.AddAttribute(1, "class", CssClass);
            __builder.AddAttribute(2, "title", Tooltip);
            __builder.AddContent(3, Status);
            __builder.CloseElement();
        }
    }
}
