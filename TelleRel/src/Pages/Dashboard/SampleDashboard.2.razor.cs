/*
 * Draws a dashboard page of four resizable, reorderable tiles in a Telerik tile layout. The tiles
 * hold a DevExpress data grid of orders, a bar chart of those orders, and two pivot grids over a
 * shared pivot data source, the first topped by a chart. The data come from members of
 * SampleDashboardBase: OrderData.Items feeds the first two tiles and PivotGridDataProvider the
 * last two. Rendering is gated on OrderData alone, so the page stays empty until it is set. Each
 * DevExpress grid, chart and pivot grid is built by a CreateDx helper that receives its data
 * source, settings and a child fragment listing its columns, series or fields.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using System.Linq;

namespace TelleRel.Pages.Dashboard
{
    /// <summary>
    /// Routed page at /sample-dashboard; its data members are inherited from SampleDashboardBase,
    /// and this class only describes the markup.
    /// </summary>
    [Route("/sample-dashboard")]
    public class SampleDashboard : SampleDashboardBase
    {
        /// <summary>
        /// Blazor calls this on every render and diffs the new tree against the old one by sequence
        /// number. Each integer passed first to a builder call is a fixed position in this method,
        /// so it must stay constant and unique and never be computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // With OrderData null nothing is emitted, including tiles 3 and 4, which never read
            // OrderData; OrderData.Items itself is not checked here.
            if (OrderData != null)
            {
                // Tile grid of 8 columns, each 100px wide, with 100px rows; every ColSpan and
                // RowSpan below counts these units, so 6 by 8 asks for 600px by 800px before any
                // spacing.
                __builder.OpenComponent<Telerik.Blazor.Components.TelerikTileLayout>(0);
                __builder.AddAttribute(1, "Columns", 8);
                __builder.AddAttribute(2, "ColumnWidth", "100px");
                __builder.AddAttribute(3, "RowHeight", "100px");
                // Users may resize and drag tiles, so the spans set below give only the initial
                // size of each tile.
                __builder.AddAttribute(4, "Resizable", true);
                __builder.AddAttribute(5, "Reorderable", true);
                // The four tiles are added inside this fragment in display order; the markup
                // strings between components add only line breaks and spaces as text.
                __builder.AddAttribute(6, "TileLayoutItems", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddMarkupContent(7, "\r\n        ");
                    // Tile 1 takes all 8 columns and 4 rows, so it fills its row band alone.
                    __builder2.OpenComponent<Telerik.Blazor.Components.TileLayoutItem>(8);
                    __builder2.AddAttribute(9, "HeaderText", "Rapor 01");
                    __builder2.AddAttribute(10, "ColSpan", 8);
                    __builder2.AddAttribute(11, "RowSpan", 4);
                    // Content is a fragment that the tile invokes to draw its body, and the grid
                    // inside reads OrderData.Items at that time.
                    __builder2.AddAttribute(12, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(13, "\r\n                ");
                        // Data grid over OrderData.Items with standard scroll bars; its child
                        // fragment declares ten columns in display order.
                        __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxDataGrid_0(__builder3, 14, 15, 
        OrderData.Items, 16, 
        ScrollBarMode.Standard, 17, 
        10, 18, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.AddMarkupContent(19, "\r\n                    ");
            // Columns bind by property name given as a string, so each Field must match a property
            // of the order items; the compiler does not check these, and renaming a property needs
            // the same change here.
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(20);
            __builder4.AddAttribute(21, "Field", "ProductName");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(22, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(23);
            __builder4.AddAttribute(24, "Field", "Quantity");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(25, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(26);
            __builder4.AddAttribute(27, "Field", "QuantityPerUnit");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(28, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(29);
            __builder4.AddAttribute(30, "Field", "UnitsInStock");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(31, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(32);
            __builder4.AddAttribute(33, "Field", "ShipCity");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(34, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(35);
            __builder4.AddAttribute(36, "Field", "UnitPrice");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(37, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(38);
            __builder4.AddAttribute(39, "Field", "ShipCountry");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(40, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(41);
            __builder4.AddAttribute(42, "Field", "Discount");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(43, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(44);
            __builder4.AddAttribute(45, "Field", "UnitPriceProducts");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(46, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(47);
            __builder4.AddAttribute(48, "Field", "UnitsOnOrder");
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(49, "\r\n                ");
        }));
                        __builder3.AddMarkupContent(50, "\r\n            ");
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(51, "\r\n        ");
                    // Tiles 2, 3 and 4 each span 6 of the 8 columns, so no two fit in one 8-column
                    // row; tile 2 is 4 rows high, and tiles 3 and 4 are 8.
                    __builder2.OpenComponent<Telerik.Blazor.Components.TileLayoutItem>(52);
                    __builder2.AddAttribute(53, "HeaderText", "Rapor 02");
                    __builder2.AddAttribute(54, "ColSpan", 6);
                    __builder2.AddAttribute(55, "RowSpan", 4);
                    __builder2.AddAttribute(56, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(57, "\r\n                ");
                        // Bar chart over the same OrderData.Items as the grid above, so both tiles
                        // show the same order list.
                        __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxChart_1(__builder3, 58, 59, 
        OrderData.Items, 60, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.AddMarkupContent(61, "\r\n                    ");
            // Series built from three lambdas on OrderItem, ProductName and ShipCountry as strings
            // and Quantity as an int, drawn as bars; being expressions, they are compiler-checked,
            // unlike the grid's column names.
            __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxChartCommonSeries_2(__builder4, 62, 63, 
            (System.Linq.Expressions.Expression<System.Func<SampleDashboardBase.OrderItem, string>>)(s => s.ProductName), 64, 
            (System.Linq.Expressions.Expression<System.Func<SampleDashboardBase.OrderItem, string>>)(s => s.ShipCountry), 65, 
            (System.Linq.Expressions.Expression<System.Func<SampleDashboardBase.OrderItem, int>>)(s => s.Quantity), 66, 
            ChartSeriesType.Bar);
            __builder4.AddMarkupContent(67, "\r\n                ");
        }));
                        __builder3.AddMarkupContent(68, "\r\n            ");
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(69, "\r\n        ");
                    // Tile 3 stacks a chart above a pivot grid, both fed from
                    // PivotGridDataProvider: the chart from ChartDataSource, the grid from
                    // PivotGridDataSource.
                    __builder2.OpenComponent<Telerik.Blazor.Components.TileLayoutItem>(70);
                    __builder2.AddAttribute(71, "HeaderText", "Rapor 03");
                    __builder2.AddAttribute(72, "ColSpan", 6);
                    __builder2.AddAttribute(73, "RowSpan", 8);
                    __builder2.AddAttribute(74, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(75, "\r\n                ");
                        __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxChart_3(__builder3, 76, 77, 
        PivotGridDataProvider.ChartDataSource, 78, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.AddMarkupContent(79, "\r\n                    ");
            // The chart items are IChartDataItem rather than OrderItem, so the lambdas read
            // SeriesName, Argument, Value and ValueFieldName from that interface.
            __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxChartCommonSeries_4(__builder4, 80, 81, 
            (System.Linq.Expressions.Expression<System.Func<DevExpress.Blazor.IChartDataItem, string>>)(s => s.SeriesName), 82, 
            (System.Linq.Expressions.Expression<System.Func<DevExpress.Blazor.IChartDataItem, string>>)(s => s.Argument), 83, 
            (System.Linq.Expressions.Expression<System.Func<DevExpress.Blazor.IChartDataItem, object>>)(s => s.Value), 84, 
            (System.Linq.Expressions.Expression<System.Func<DevExpress.Blazor.IChartDataItem, string>>)(s => s.ValueFieldName), 85, 
            ChartSeriesType.Bar);
            __builder4.AddMarkupContent(86, "\r\n                ");
        }));
                        __builder3.AddMarkupContent(87, "\r\n                ");
                        // Pivot grid over PivotGridDataSource; unlike the one in tile 4, it also
                        // receives the string "mw-1100".
                        __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxPivotGrid_5(__builder3, 88, 89, 
        PivotGridDataProvider.PivotGridDataSource, 90, "mw-1100", 91, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.AddMarkupContent(92, "\r\n                    ");
            // ShipCountry then ShipCity go to the column area, nesting city headers under each
            // country, while ProductName in the row area gives one row per product.
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(93);
            __builder4.AddAttribute(94, "Field", "ShipCountry");
            // Only ShipCountry has an explicit ascending sort; the other fields keep the pivot
            // grid's default order.
            __builder4.AddAttribute(95, "SortOrder", DevExpress.Blazor.PivotGridSortOrder.Ascending);
            __builder4.AddAttribute(96, "Area", DevExpress.Blazor.PivotGridFieldArea.ColumnArea);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(97, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(98);
            __builder4.AddAttribute(99, "Field", "ShipCity");
            __builder4.AddAttribute(100, "Area", DevExpress.Blazor.PivotGridFieldArea.ColumnArea);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(101, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(102);
            __builder4.AddAttribute(103, "Field", "ProductName");
            __builder4.AddAttribute(104, "Area", DevExpress.Blazor.PivotGridFieldArea.RowArea);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(105, "\r\n                    ");
            // Each cell sums Quantity and averages UnitPrice over the orders for that product and
            // city: two orders of 3 and 5 units at prices 10 and 20 show 8 and 15.
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(106);
            __builder4.AddAttribute(107, "Field", "Quantity");
            __builder4.AddAttribute(108, "Area", DevExpress.Blazor.PivotGridFieldArea.DataArea);
            __builder4.AddAttribute(109, "SummaryType", DevExpress.Blazor.PivotGridSummaryType.Sum);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(110, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(111);
            __builder4.AddAttribute(112, "Field", "UnitPrice");
            __builder4.AddAttribute(113, "Area", DevExpress.Blazor.PivotGridFieldArea.DataArea);
            __builder4.AddAttribute(114, "SummaryType", DevExpress.Blazor.PivotGridSummaryType.Average);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(115, "\r\n                ");
        }));
                        __builder3.AddMarkupContent(116, "\r\n            ");
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(117, "\r\n        ");
                    // Tile 4 repeats tile 3's pivot grid with the same five fields over the same
                    // PivotGridDataSource, but without the chart or the "mw-1100" string; a change
                    // to the field list in one tile is not copied to the other.
                    __builder2.OpenComponent<Telerik.Blazor.Components.TileLayoutItem>(118);
                    __builder2.AddAttribute(119, "HeaderText", "Rapor 04");
                    __builder2.AddAttribute(120, "ColSpan", 6);
                    __builder2.AddAttribute(121, "RowSpan", 8);
                    __builder2.AddAttribute(122, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(123, "\r\n                ");
                        __Blazor.TelleRel.Pages.Dashboard.SampleDashboard.TypeInference.CreateDxPivotGrid_6(__builder3, 124, 125, 
        PivotGridDataProvider.PivotGridDataSource, 126, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
            __builder4.AddMarkupContent(127, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(128);
            __builder4.AddAttribute(129, "Field", "ShipCountry");
            __builder4.AddAttribute(130, "SortOrder", DevExpress.Blazor.PivotGridSortOrder.Ascending);
            __builder4.AddAttribute(131, "Area", DevExpress.Blazor.PivotGridFieldArea.ColumnArea);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(132, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(133);
            __builder4.AddAttribute(134, "Field", "ShipCity");
            __builder4.AddAttribute(135, "Area", DevExpress.Blazor.PivotGridFieldArea.ColumnArea);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(136, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(137);
            __builder4.AddAttribute(138, "Field", "ProductName");
            __builder4.AddAttribute(139, "Area", DevExpress.Blazor.PivotGridFieldArea.RowArea);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(140, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(141);
            __builder4.AddAttribute(142, "Field", "Quantity");
            __builder4.AddAttribute(143, "Area", DevExpress.Blazor.PivotGridFieldArea.DataArea);
            __builder4.AddAttribute(144, "SummaryType", DevExpress.Blazor.PivotGridSummaryType.Sum);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(145, "\r\n                    ");
            __builder4.OpenComponent<DevExpress.Blazor.DxPivotGridField>(146);
            __builder4.AddAttribute(147, "Field", "UnitPrice");
            __builder4.AddAttribute(148, "Area", DevExpress.Blazor.PivotGridFieldArea.DataArea);
            __builder4.AddAttribute(149, "SummaryType", DevExpress.Blazor.PivotGridSummaryType.Average);
            __builder4.CloseComponent();
            __builder4.AddMarkupContent(150, "\r\n                ");
        }));
                        __builder3.AddMarkupContent(151, "\r\n            ");
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(152, "\r\n    ");
                }));
                // Closes the tile layout opened at the start; every OpenComponent above has a
                // matching CloseComponent in nesting order, which the builder needs to produce a
                // well-formed tree.
                __builder.CloseComponent();
                __builder.AddMarkupContent(153, "\r\n");
            }
        }
    }
}
