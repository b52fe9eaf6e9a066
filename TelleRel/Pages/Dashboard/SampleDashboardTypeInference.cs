/*
 * Each helper is generic in the item type, so a call with a typed data sequence or typed field
 * expressions lets C# infer T, and for series the group, argument and value types, without the
 * caller writing them. The caller passes a sequence number for the component and one for every
 * attribute. The helper opens the component under the first number, adds each attribute under its
 * own number and then closes the component.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace __Blazor.TelleRel.Pages.Dashboard.SampleDashboard
{
    /// <summary>
    /// The helpers the Razor compiler makes for the sample dashboard's generic components, which the
    /// hand-compiled page (SampleDashboard.2.razor.cs) calls: each opens the component with the item
    /// type taken from its data and sets the parameters in the order of the page's markup.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Blazor matches frames between renders by these sequence numbers, so the caller must pass
        /// the same number for the same attribute on every render.
        /// </summary>
        public static void CreateDxDataGrid_0<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> data, int seq1, ScrollBarMode scrollBarMode, int seq2, int pageSize, int seq3, RenderFragment columns)
        {
            builder.OpenComponent<DxDataGrid<T>>(seq);
            builder.AddAttribute(seq0, "Data", data);
            builder.AddAttribute(seq1, "VerticalScrollBarMode", scrollBarMode);
            builder.AddAttribute(seq2, "PageSize", pageSize);
            builder.AddAttribute(seq3, "Columns", columns);
            builder.CloseComponent();
        }

        /// <summary>
        /// _1 and _3 have the same signature and both forward to the private CreateDxChart, so a
        /// change there affects both charts.
        /// </summary>
        public static void CreateDxChart_1<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> data, int seq1, RenderFragment childContent) =>
            CreateDxChart(builder, seq, seq0, data, seq1, childContent);

        public static void CreateDxChart_3<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> data, int seq1, RenderFragment childContent) =>
            CreateDxChart(builder, seq, seq0, data, seq1, childContent);

        private static void CreateDxChart<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> data, int seq1, RenderFragment childContent)
        {
            builder.OpenComponent<DxChart<T>>(seq);
            builder.AddAttribute(seq0, "Data", data);
            builder.AddAttribute(seq1, "ChildContent", childContent);
            builder.CloseComponent();
        }

        public static void CreateDxChartCommonSeries_2<T, TGroup, TArgument, TValue>(RenderTreeBuilder builder, int seq, int seq0, Expression<Func<T, TGroup>> nameField, int seq1, Expression<Func<T, TArgument>> argumentField, int seq2, Expression<Func<T, TValue>> valueField, int seq3, ChartSeriesType seriesType)
        {
            // The component's type parameters run T, TGroup, TValue, TArgument, while this
            // method's run T, TGroup, TArgument, TValue. The reordering makes valueField match the
            // component's ValueField and argumentField its ArgumentField. Swapping them would stop
            // compiling as soon as the two types differ.
            builder.OpenComponent<DxChartCommonSeries<T, TGroup, TValue, TArgument>>(seq);
            builder.AddAttribute(seq0, "NameField", nameField);
            builder.AddAttribute(seq1, "ArgumentField", argumentField);
            builder.AddAttribute(seq2, "ValueField", valueField);
            builder.AddAttribute(seq3, "SeriesType", seriesType);
            builder.CloseComponent();
        }

        public static void CreateDxChartCommonSeries_4<T, TGroup, TArgument, TValue>(RenderTreeBuilder builder, int seq, int seq0, Expression<Func<T, TGroup>> nameField, int seq1, Expression<Func<T, TArgument>> argumentField, int seq2, Expression<Func<T, TValue>> valueField, int seq3, Expression<Func<T, string>> paneField, int seq4, ChartSeriesType seriesType)
        {
            builder.OpenComponent<DxChartCommonSeries<T, TGroup, TValue, TArgument>>(seq);
            builder.AddAttribute(seq0, "NameField", nameField);
            builder.AddAttribute(seq1, "ArgumentField", argumentField);
            builder.AddAttribute(seq2, "ValueField", valueField);
            // The same as _2 plus PaneField, which splits the series over panes by a string taken
            // from each item.
            builder.AddAttribute(seq3, "PaneField", paneField);
            builder.AddAttribute(seq4, "SeriesType", seriesType);
            builder.CloseComponent();
        }

        public static void CreateDxPivotGrid_5<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> data, int seq1, string cssClass, int seq2, RenderFragment childContent)
        {
            builder.OpenComponent<DxPivotGrid<T>>(seq);
            builder.AddAttribute(seq0, "Data", data);
            // Only _5 sets CssClass; _6 leaves the pivot grid's own default.
            builder.AddAttribute(seq1, "CssClass", cssClass);
            builder.AddAttribute(seq2, "ChildContent", childContent);
            builder.CloseComponent();
        }

        public static void CreateDxPivotGrid_6<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> data, int seq1, RenderFragment childContent)
        {
            builder.OpenComponent<DxPivotGrid<T>>(seq);
            builder.AddAttribute(seq0, "Data", data);
            builder.AddAttribute(seq1, "ChildContent", childContent);
            builder.CloseComponent();
        }
    }
}
