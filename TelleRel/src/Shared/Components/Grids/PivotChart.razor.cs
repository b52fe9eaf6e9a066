/*
 * Renders a chart above a pivot grid, both bound to one DevExpress DxPivotGridDataProvider, so the
 * chart plots the grid's summarized cells. Blazor runs OnInitialized, then OnParametersSet, then
 * BuildRenderTree, so the provider is built from the first DataSource page and both template casts
 * are done before anything renders. The template's source pivot table decides which fields become
 * rows, columns and data values, and the template's chart type picks the series type. An
 * unsupported chart type renders only a localized message in place of the chart and grid.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Shared.Components.Grids;

public class PivotChart: ComponentBase
{
    /// <summary>
    /// Set by OnParametersSet from Template; BuildRenderTree relies on it being non-null.
    /// </summary>
    private NavPivotChart _template;
    /// <summary>
    /// The pivot table nested in the chart template, whose fields lay out the grid.
    /// </summary>
    private NavPivotTable _source;
    /// <summary>
    /// Created once in OnInitialized, so later DataSource values do not reach the chart or grid.
    /// </summary>
    private DxPivotGridDataProvider<ExpandoObject> _pivotGridDataProvider;

    [Parameter]
    public NavObjectTemplateBase Template { get; set; }

    [Parameter]
    public PaginatedList<ExpandoObject> DataSource { get; set; }

    [Inject]
    public INavLocalizer L { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning here skips both the chart and the grid.
        if (_template.Type == ChartType.Unsupported)
        {
            builder.OpenElement(0, "p");
            builder.AddContent(1, L["Chart.UnSupportedChartTypeMessage"]);
            builder.CloseElement();
            return;
        }

        builder.OpenComponent<DxChart<IChartDataItem>>(2);
        // ChartDataSource and PivotGridDataSource come from the same provider, which is how the
        // chart follows the grid's summaries.
        builder.AddAttribute(3, "Data", _pivotGridDataProvider.ChartDataSource);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(chart =>
        {
            // Computed inside the fragment, so it runs each time the chart content renders.
            var seriesType = GetChartSeriesType(_template.Type);

            chart.OpenComponent<DxChartTooltip>(5);
            chart.AddAttribute(6, "Enabled", true);
            chart.AddAttribute(7, "Position", RelativePosition.Outside);
            // Tooltip body: the series name in bold, then one "ValueFieldName: Value" line per
            // data item of the hovered point.
            chart.AddAttribute(8, "ChildContent", (RenderFragment<ChartTooltipData>)(tooltip => content =>
            {
                content.OpenElement(9, "div");
                content.AddAttribute(10, "class", "p-3");
                content.OpenElement(11, "p");
                content.OpenElement(12, "b");
                content.AddContent(13, tooltip.Point.SeriesName);
                content.CloseElement();
                content.CloseElement();
                // Reusing sequence numbers 14 to 17 on every pass is allowed because they are
                // fixed in the code, which keeps Blazor's diffing stable.
                foreach (IChartDataItem item in tooltip.Point.DataItems)
                {
                    content.OpenElement(14, "p");
                    content.AddContent(15, item.ValueFieldName);
                    content.AddContent(16, ": ");
                    content.AddContent(17, item.Value);
                    content.CloseElement();
                }
                content.CloseElement();
            }));
            chart.CloseComponent();

            chart.OpenComponent<DxChartCommonSeries<IChartDataItem, string, object, string>>(19);
            // Each distinct SeriesName becomes its own series.
            chart.AddAttribute(20, "NameField", RuntimeHelpers.TypeCheck<Expression<Func<IChartDataItem, string>>>(s => s.SeriesName));
            chart.AddAttribute(21, "ArgumentField", RuntimeHelpers.TypeCheck<Expression<Func<IChartDataItem, string>>>(s => s.Argument));
            chart.AddAttribute(22, "ValueField", RuntimeHelpers.TypeCheck<Expression<Func<IChartDataItem, object>>>(s => s.Value));
            // Each value field is drawn in its own pane, keeping different measures on separate
            // axes.
            chart.AddAttribute(23, "PaneField", RuntimeHelpers.TypeCheck<Expression<Func<IChartDataItem, string>>>(s => s.ValueFieldName));
            chart.AddAttribute(24, "SeriesType", seriesType);
            chart.CloseComponent();

            chart.OpenComponent<DxChartLegend>(26);
            // Hidden, since series names already appear in the tooltip.
            chart.AddAttribute(27, "Visible", false);
            chart.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DxPivotGrid<ExpandoObject>>(28);
        // Binds the grid to the provider's side, not to DataSource.Items, so it shares state with
        // the chart.
        builder.AddAttribute(29, "Data", _pivotGridDataProvider.PivotGridDataSource);
        builder.AddAttribute(30, "ShowFieldHeaders", false);
        builder.AddAttribute(31, "ChildContent", (RenderFragment)(fields =>
        {
            // Row fields sort ascending and use the field name with no caption.
            foreach (var row in _source.Rows)
            {
                fields.OpenComponent<DxPivotGridField>(32);
                fields.AddAttribute(33, "Field", row.Name);
                fields.AddAttribute(34, "SortOrder", PivotGridSortOrder.Ascending);
                fields.AddAttribute(35, "Area", PivotGridFieldArea.Row);
                fields.CloseComponent();
            }

            foreach (var column in _source.Columns)
            {
                // ConvertTo maps the template's interval value onto the DevExpress enum; the
                // result also drives the header formatting below.
                var groupIntervalType = column.GroupIntervalType.ConvertTo<PivotGridGroupInterval>(false);
                fields.OpenComponent<DxPivotGridField>(36);
                fields.AddAttribute(37, "Field", column.FieldName);
                fields.AddAttribute(38, "Area", PivotGridFieldArea.Column);
                fields.AddAttribute(39, "GroupInterval", groupIntervalType);
                fields.AddAttribute(40, "Caption", column.Caption);
                fields.AddAttribute(41, "HeaderTemplate", (RenderFragment<object>)(header => content =>
                {
                    // Quarter headers are passed as argument {0} to the localized pattern;
                    // DateTime headers are shown as day-month-four-digit year; anything else is
                    // shown unchanged.
                    if (header != null && groupIntervalType == PivotGridGroupInterval.DateQuarter)
                        content.AddContent(42, string.Format(L["PivotTable.QuarterAbbr"], header));
                    else if (header is DateTime date)
                        content.AddContent(43, $"{date:dd-MM-yyyy}");
                    else
                        content.AddContent(44, header);
                }));
                fields.CloseComponent();
            }

            foreach (var dataField in _source.DataFields)
            {
                // The converted summary type is captured by the data template below and picks its
                // number format.
                var summaryType = dataField.SummaryType.ConvertTo<PivotGridSummaryType>(false);
                fields.OpenComponent<DxPivotGridField>(45);
                fields.AddAttribute(46, "Field", dataField.FieldName);
                fields.AddAttribute(47, "Caption", dataField.Caption);
                fields.AddAttribute(48, "Area", PivotGridFieldArea.Data);
                fields.AddAttribute(49, "SummaryType", summaryType);
                fields.AddAttribute(50, "DataTemplate", (RenderFragment<object>)(value => content =>
                {
                    // Only non-null Sum cells are converted to double and shown with N2, so 1234.5
                    // becomes "1,234.50" in an en-US culture; other summaries and nulls render
                    // raw.
                    if (value != null && summaryType == PivotGridSummaryType.Sum)
                    {
                        content.OpenElement(51, "span");
                        content.AddContent(52, $"{Convert.ToDouble(value):N2}");
                        content.CloseElement();
                    }
                    else
                    {
                        content.AddContent(53, value);
                    }
                }));
                fields.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        // Direct casts throw InvalidCastException if Template is not a NavPivotChart or its Source
        // is not a NavPivotTable.
        _template = (NavPivotChart) Template;
        _source = (NavPivotTable) _template.Source;
    }

    protected override void OnInitialized()
    {
        // Wraps the current page's items in a completed task because the provider factory takes a
        // task.
        _pivotGridDataProvider = DxPivotGridDataProvider<ExpandoObject>.Create(Task.FromResult(DataSource.Items));
    }

    /// <summary>
    /// Folds the template's many chart variants onto fewer DevExpress series types; stacked and
    /// full-stacked variants lose that distinction, and Doughnut renders as Pie. A value with no
    /// arm, including Unsupported, throws SwitchExpressionException, but BuildRenderTree returns
    /// before calling this for Unsupported.
    /// </summary>
    private ChartSeriesType GetChartSeriesType(ChartType chartType)
    {
        return chartType switch
        {
            ChartType.Area => ChartSeriesType.Area,
            ChartType.FullStackedArea => ChartSeriesType.Area,
            ChartType.SplineArea => ChartSeriesType.Area,
            ChartType.SplineFullStackedArea => ChartSeriesType.Area,

            ChartType.Bar => ChartSeriesType.Bar,
            ChartType.FullStackedBar => ChartSeriesType.Bar,
            ChartType.StepBar => ChartSeriesType.Bar,
            ChartType.SteppedFullStackedBar => ChartSeriesType.Bar,

            ChartType.Line => ChartSeriesType.Line,
            ChartType.FullStackedLine => ChartSeriesType.Line,
            ChartType.Step => ChartSeriesType.Line,
            ChartType.SteppedFullStackedLine => ChartSeriesType.Line,

            ChartType.Scatter => ChartSeriesType.Scatter,
            ChartType.Spline => ChartSeriesType.Spline,
            ChartType.Pie => ChartSeriesType.Pie,

            ChartType.HorizontalBar => ChartSeriesType.HorizontalBar,
            ChartType.HorizontalFullStackedBar => ChartSeriesType.HorizontalBar,
            ChartType.HorizontalStepBar => ChartSeriesType.HorizontalStackedBar,
            ChartType.HorizontalSteppedFullStackedBar => ChartSeriesType.HorizontalStackedBar,

            ChartType.Doughnut => ChartSeriesType.Pie,

            ChartType.ThreeDStackedArea => ChartSeriesType.Area3D,
            ChartType.ThreeDSplineArea => ChartSeriesType.Area3D,

            ChartType.HorizontalThreeDStackedBar => ChartSeriesType.HorizontalStackedBar3D,

            ChartType.Line3D => ChartSeriesType.Line3D,
            ChartType.HorizontalLine => ChartSeriesType.HorizontalLine,

            ChartType.Point => ChartSeriesType.Scatter,

            ChartType.HorizontalPoint => ChartSeriesType.HorizontalLine,

            ChartType.Bubble => ChartSeriesType.Bubble
        };
    }
}
