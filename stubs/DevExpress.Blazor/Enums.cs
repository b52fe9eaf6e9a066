// Stand-in for DevExpress Blazor's enums and small types: the members the portal names, nothing more.
// ChartSeriesType is declared here only (the portal also imports its own enums, ChartType among them).
namespace DevExpress.Blazor
{
    public enum SizeMode { Small, Large }
    public enum ButtonIconPosition { AfterText }
    public enum ButtonRenderStyle { Primary, Secondary, Light, None }
    public enum ButtonRenderStyleMode { Outline, Text }
    public enum DataEditorClearButtonDisplayMode { Auto, Never }
    public enum DropDownWidthMode { ContentWidth, ContentOrEditorWidth }
    public enum DataGridFilteringMode { Contains }
    public enum ListBoxSelectionMode { Multiple }
    public enum ListRenderMode { Entire }
    public enum DataGridSelectionMode { OptimizedMultipleSelection }
    public enum DataGridColumnResizeMode { Disabled, Component }
    public enum ScrollBarMode { Auto, Standard }
    public enum PagerNavigationMode { Auto, InputBox }
    public enum DropDownDisplayMode { DropDown }
    public enum ToolbarRenderStyleMode { Plain }
    public enum ToolbarItemAlignment { Right }
    public enum TreeViewNodeExpandCollapseAction { Click }
    public enum PivotGridSortOrder { Ascending }
    public enum PivotGridFieldArea { Row, Column, Data, RowArea = Row, ColumnArea = Column, DataArea = Data }
    /// <summary>Date grouping of a pivot field; templates name it by text, so the usual date parts are here.</summary>
    public enum PivotGridGroupInterval { Default, Date, DateYear, DateQuarter, DateMonth }
    /// <summary>Summary of a pivot data field; templates name it by text.</summary>
    public enum PivotGridSummaryType { Sum, Count, Average, Min, Max }
    public enum RelativePosition { Inside, Outside }
    public enum VerticalEdge { Bottom }
    public enum ChartSeriesType
    {
        Area, Area3D, Bar, HorizontalBar, HorizontalStackedBar, HorizontalStackedBar3D,
        Line, Line3D, HorizontalLine, Scatter, Spline, Pie, Bubble
    }

    public class ToolbarItemClickEventArgs : EventArgs { }

    public interface ITreeViewNodeInfo
    {
        object DataItem { get; }
        int Level { get; }
    }

    /// <summary>One summary cell of a pivot grid as a chart reads it.</summary>
    public interface IChartDataItem
    {
        string SeriesName { get; }
        string Argument { get; }
        object Value { get; }
        string ValueFieldName { get; }
    }

    public class ChartTooltipData
    {
        public ChartPoint Point { get; init; }
    }

    /// <summary>A chart point: the value (aggregated) of one series at one argument, and the rows it comes from.</summary>
    public class ChartPoint
    {
        public string SeriesName { get; init; }
        public object Argument { get; init; }
        public object Value { get; init; }
        public IEnumerable<object> DataItems { get; init; }
        internal string Pane { get; init; }
        internal object Weight { get; init; }
        internal string Text => Weight == null ? Value?.ToString() : $"{Value} ({Weight})";
    }
}
