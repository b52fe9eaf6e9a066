// Stand-in for DevExpress Blazor's chart parts: the series kinds the portal draws (each gives its
// points: series name, argument, value aggregated per argument), the tooltip, the legend and the
// series label.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    internal interface IChartSeries
    {
        IEnumerable<ChartPoint> Points(IEnumerable<object> data);
    }

    internal static class ChartPoints
    {
        /// <summary>One point per pane, series and argument; several values there are aggregated, or listed without an aggregation.</summary>
        public static IEnumerable<ChartPoint> Group<T, TValue>(IEnumerable<object> data, Func<T, string> pane, Func<T, string> name,
            Func<T, object> argument, Func<T, TValue> value, Func<IEnumerable<TValue>, TValue> aggregate,
            Func<T, TValue> weight = null, Func<IEnumerable<TValue>, TValue> aggregateWeight = null) =>
            data.Cast<T>().GroupBy(item => (Pane: pane(item), Name: name(item), Argument: argument(item))).Select(g => new ChartPoint
            {
                Pane = g.Key.Pane,
                SeriesName = g.Key.Name,
                Argument = g.Key.Argument,
                Value = Reduce(g.Select(value).ToList(), aggregate),
                Weight = weight == null ? null : Reduce(g.Select(weight).ToList(), aggregateWeight),
                DataItems = g.Cast<object>().ToList()
            });

        private static object Reduce<TValue>(List<TValue> values, Func<IEnumerable<TValue>, TValue> aggregate) =>
            aggregate != null ? aggregate(values) : values.Count == 1 ? values[0] : string.Join(", ", values);
    }

    /// <summary>The common part of the series kinds below, which differ only in how a real chart draws them.</summary>
    public abstract class DxChartSeriesBase<T, TArgument, TValue> : DxPart, IChartSeries
    {
        [Parameter] public string Name { get; set; }
        [Parameter] public Func<T, TArgument> ArgumentField { get; set; }
        [Parameter] public Func<T, TValue> ValueField { get; set; }
        [Parameter] public Func<IEnumerable<TValue>, TValue> AggregationMethod { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        IEnumerable<ChartPoint> IChartSeries.Points(IEnumerable<object> data) => Points(data);

        internal virtual IEnumerable<ChartPoint> Points(IEnumerable<object> data) =>
            ChartPoints.Group<T, TValue>(data, _ => null, _ => Name, item => ArgumentField(item), ValueField, AggregationMethod);
    }

    public class DxChartBarSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartStackedBarSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartFullStackedBarSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartLineSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartStackedLineSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartFullStackedLineSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartAreaSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartStackedAreaSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartFullStackedAreaSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartPieSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartDonutSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }
    public class DxChartScatterSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue> { }

    /// <summary>Shows the weight beside each value.</summary>
    public class DxChartBubbleSeries<T, TArgument, TValue> : DxChartSeriesBase<T, TArgument, TValue>
    {
        [Parameter] public Func<T, TValue> WeightField { get; set; }
        [Parameter] public Func<IEnumerable<TValue>, TValue> WeightAggregationMethod { get; set; }

        internal override IEnumerable<ChartPoint> Points(IEnumerable<object> data) =>
            ChartPoints.Group<T, TValue>(data, _ => null, _ => Name, item => ArgumentField(item), ValueField, AggregationMethod, WeightField, WeightAggregationMethod);
    }

    /// <summary>Series named per row by NameField, in one pane per PaneField value.</summary>
    public class DxChartCommonSeries<T, TGroup, TValue, TArgument> : DxPart, IChartSeries
    {
        [Parameter] public Expression<Func<T, TGroup>> NameField { get; set; }
        [Parameter] public Expression<Func<T, TArgument>> ArgumentField { get; set; }
        [Parameter] public Expression<Func<T, TValue>> ValueField { get; set; }
        [Parameter] public Expression<Func<T, string>> PaneField { get; set; }
        /// <summary>
        /// SeriesType is accepted but never read when the points are built, so every series kind
        /// gives the same points in this stub, unlike DevExpress, where it chooses how the common
        /// series is drawn.
        /// </summary>
        [Parameter] public ChartSeriesType SeriesType { get; set; }

        IEnumerable<ChartPoint> IChartSeries.Points(IEnumerable<object> data)
        {
            var name = NameField.Compile();
            var argument = ArgumentField.Compile();
            var pane = PaneField?.Compile();
            return ChartPoints.Group<T, TValue>(data, item => pane?.Invoke(item), item => name(item)?.ToString(),
                item => argument(item), ValueField.Compile(), null);
        }
    }

    public class DxChartTooltip : DxPart
    {
        [Parameter] public bool Enabled { get; set; }
        [Parameter] public RelativePosition Position { get; set; }
        [Parameter] public RenderFragment<ChartTooltipData> ChildContent { get; set; }
    }

    public class DxChartLegend : DxPart
    {
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public VerticalEdge VerticalAlignment { get; set; }
        [Parameter] public RelativePosition Position { get; set; }
    }

    /// <summary>Accepted; the table shows every value anyway.</summary>
    public class DxChartSeriesLabel : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
    }
}
