using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Models.NavTemplates;
using TelleRel.Common.Extensions;
using TelleRel.Shared.Layouts;

namespace TelleRel.Pages.WebReports
{
    /// <summary>
    /// The report page without the main frame, to embed in another page: the report is loaded and
    /// drawn as on its own page; "topMargin" of the query string moves it down.
    /// </summary>
    [Layout(typeof(EmptyLayout))]
    public class EmbedBase : ReportBase
    {
        protected bool IsLoading => WebReportState.Value.IsLoading;

        protected string ErrorMessage => WebReportState.Value.ErrorMessage;

        protected string TopMargin => NavigationManager.GetQueryString<string>("topMargin");

        protected RenderFragment RenderReportComponent(NavObjectTemplateBase template) => RenderReportComponent(template, ReportData, GetGridData);
    }
}
