/*
 * Renders the embeddable view of a report as three nested Bootstrap divs. The inner column takes
 * its top margin from TopMargin and shows a preloader while IsLoading. Otherwise it shows a
 * localized error when ErrorMessage has text, or else the component built from
 * ReportInfo.Template; when none of these apply, the column stays empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Extensions;
using TelleRel.Store.WebReportUseCase;
using TelleRel.Shared.Components;

namespace TelleRel.Pages.WebReports;

[Route("/reports/view/{ReportId:int}/embed")]
public class Embed : EmbedBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid pt-2");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col");
        builder.AddAttribute(6, "style", $"margin-top: {TopMargin};");

        if (IsLoading)
        {
            builder.OpenComponent<NavPreloader>(7);
            builder.CloseComponent();
        }
        else if (!string.IsNullOrWhiteSpace(ErrorMessage))
        {
            builder.OpenElement(8, "p");
            builder.AddContent(9, string.Format(L["Common.Error"], ErrorMessage));
            builder.CloseElement();
        }
        else if (ReportInfo != null)
        {
            builder.AddContent(10, RenderReportComponent(ReportInfo.Template));
        }

        // Closes the col, row and container divs in the reverse of the order they were opened.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
