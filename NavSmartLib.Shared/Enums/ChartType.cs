namespace NavSmartLib.Shared.Enums
{
    /// <summary>
    /// A chart's kind as a report template names it: the names the chart and pivot-chart
    /// components know (None and Unsupported draw no chart).
    /// </summary>
    public enum ChartType
    {
        None,
        Unsupported,
        Area, Bright_Area, Fluent_Area, Gradient_Area, Pastel_Area, Soft_Pastel_Area, FullStackedArea,
        SplineArea, SplineFullStackedArea, ThreeDSplineArea, ThreeDStackedArea,
        Bar, Fluent_Bar, Gradient_Bar, FullStackedBar, HorizontalBar, HorizontalFullStackedBar, HorizontalStepBar,
        HorizontalSteppedFullStackedBar, HorizontalThreeDStackedBar, StepBar, SteppedFullStackedBar,
        Line, Line3D, FullStackedLine, HorizontalLine, Step, Step_Line, SteppedFullStackedLine,
        Spline, Bright_Spline, Fluent_Spline,
        Point, HorizontalPoint, Scatter,
        Pie, Semi_Pie, Donut, Doughnut,
        Bubble, Bubble_Pastel,
        Bright, Harmony_Light, Materal, Material_Colors, Nature_Colors, Ocean, Office, Pastel, Soft_Pastel
    }
}
