/*
 * Renders a pivot chart from a template and a page of dynamic rows. The template must be a
 * NavPivotChart whose Source is a NavPivotTable; both casts are redone each time parameters are
 * set. The DevExpress data provider is built only once, from the current page's items, so later
 * DataSource changes do not rebuild it. The template's chart type is mapped to a DevExpress series
 * type through GetChartSeriesType.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using TelleRel.Common.Extensions;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Dynamic;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Grids
{
    public partial class PivotChart
    {
        private NavPivotChart? _template;
        private NavPivotTable? _source;
        private DxPivotGridDataProvider<ExpandoObject>? _pivotGridDataProvider;

        [Parameter]
        public NavObjectTemplateBase Template { get; set; } = null!;

        [Parameter]
        public PaginatedList<ExpandoObject> DataSource { get; set; } = null!;

        [Inject]
        public INavLocalizer L { get; set; } = null!;

        protected override void OnParametersSet()
        {
            // Both casts throw InvalidCastException if Template is not a NavPivotChart or its
            // Source is not a NavPivotTable.
            _template = ((NavPivotChart)Template);
            _source = (NavPivotTable)_template.Source;
        }

        protected override void OnInitialized()
        {
            // Blazor runs OnInitialized before the first OnParametersSet, so this step uses
            // DataSource but not _template. It runs only once per component instance.
            _pivotGridDataProvider = DxPivotGridDataProvider<ExpandoObject>.Create(Task.FromResult(DataSource.Items));
        }

        private ChartSeriesType GetChartSeriesType(ChartType chartType)
        {
            // The 3D, column and bar variants collapse onto one 2D series kind; for example,
            // ColumnStacked3D and BarStacked both map to StackedBar. The switch has no default
            // arm, so any unlisted ChartType throws SwitchExpressionException.
            return chartType switch
            {
                ChartType.Column => ChartSeriesType.Bar,
                ChartType.Column3D => ChartSeriesType.Bar,
                ChartType.Bar => ChartSeriesType.Bar,
                ChartType.Bar3D => ChartSeriesType.Bar,
                ChartType.ColumnStacked => ChartSeriesType.StackedBar,
                ChartType.ColumnStacked3D => ChartSeriesType.StackedBar,
                ChartType.BarStacked => ChartSeriesType.StackedBar,
                ChartType.BarStacked3D => ChartSeriesType.StackedBar,
                ChartType.ColumnFullStacked => ChartSeriesType.FullStackedBar,
                ChartType.ColumnFullStacked3D => ChartSeriesType.FullStackedBar,
                ChartType.BarFullStacked => ChartSeriesType.FullStackedBar,
                ChartType.BarFullStacked3D => ChartSeriesType.FullStackedBar,
                ChartType.Line => ChartSeriesType.Line,
                ChartType.Line3D => ChartSeriesType.Line,
                ChartType.LineStacked => ChartSeriesType.StackedLine,
                ChartType.LineFullStacked => ChartSeriesType.FullStackedLine,
                ChartType.Area => ChartSeriesType.Area,
                ChartType.Area3D => ChartSeriesType.Area,
                ChartType.AreaStacked => ChartSeriesType.StackedArea,
                ChartType.AreaStacked3D => ChartSeriesType.StackedArea,
                ChartType.AreaFullStacked => ChartSeriesType.FullStackedArea,
                ChartType.AreaFullStacked3D => ChartSeriesType.FullStackedArea,
                ChartType.Pie => ChartSeriesType.Pie,
                ChartType.Pie3D => ChartSeriesType.Pie,
                ChartType.Doughnut => ChartSeriesType.Donut,
                ChartType.Scatter => ChartSeriesType.Scatter,
                ChartType.Bubble => ChartSeriesType.Bubble,
                ChartType.Bubble3D => ChartSeriesType.Bubble
            };
        }
    }
}
