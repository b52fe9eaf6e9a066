/*
 * Renders a DevExpress grid of ExpandoObject rows whose columns come from the given template and
 * whose rows are fetched on demand through the caller's CustomData callback. OnInitialized reads
 * the template as a NavTableBase and fills in a default height. OnInitializedAsync then hands the
 * component to the parent through AfterChildInitialized, so the parent can later call RenderChild.
 * RenderChild refreshes the grid through the reference captured during rendering. Each column's
 * editor and display format is chosen from the type name stored on the template column.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Models.NavTemplates;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Grids
{
    public class DataGrid : ComponentBase
    {
        #region Params
        [Parameter]
        public NavObjectTemplateBase Template { get; set; }
        [Parameter]
        public int Height { get; set; }
        [Parameter]
        public Func<DevExtreme.AspNet.Data.DataSourceLoadOptionsBase, CancellationToken, Task<DevExtreme.AspNet.Data.ResponseModel.LoadResult>> CustomData { get; set; }
        [Parameter]
        public EventCallback<DataGrid> AfterChildInitialized { get; set; }


        #endregion

        #region Variables



        private NavTableBase _template;
        private DxDataGrid<ExpandoObject> refGrid;
        #endregion

        #region Init
        protected override void OnInitialized()
        {
            // The cast throws InvalidCastException for any other template type. A null Template
            // stays null, and then RenderColumns fails on _template.Columns.
            _template = (NavTableBase)Template;
            // An unset int parameter arrives as 0, so 0 is treated as "not given" and replaced by
            // 450.
            if (Height == 0) { Height = 450; }
        }
        protected override async Task OnInitializedAsync()
        {
            // Runs after OnInitialized, so _template and Height are already set when the parent
            // receives this instance.
            await AfterChildInitialized.InvokeAsync(this);
        }
        #endregion

        #region Displays
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so Blazor's diff can match frames between
            // renders. The grid uses 0–14, the column fragment uses 15–50, and the reference
            // capture uses 51.
            builder.OpenComponent<DxDataGrid<ExpandoObject>>(0);
            builder.AddAttribute(1, "CustomData", CustomData);
            builder.AddAttribute(2, "ShowFilterRow", true);
            builder.AddAttribute(3, "AllowColumnDragDrop", false);
            builder.AddAttribute(4, "AllowSort", true);
            builder.AddAttribute(5, "VerticalScrollableHeight", Height);
            builder.AddAttribute(6, "VerticalScrollBarMode", ScrollBarMode.Auto);
            builder.AddAttribute(7, "HorizontalScrollBarMode", ScrollBarMode.Auto);
            builder.AddAttribute(8, "PagerNavigationMode", PagerNavigationMode.InputBox);
            builder.AddAttribute(9, "ShowPager", true);
            builder.AddAttribute(10, "PagerPageSizeSelectorVisible", true);
            // Only one page size, 50, is offered, which matches PageSize below.
            builder.AddAttribute(11, "PagerAllowedPageSizes", (IEnumerable<int>)new[] { 50 });
            builder.AddAttribute(12, "PageSize", 50);
            builder.AddAttribute(13, "ColumnResizeMode", DataGridColumnResizeMode.Component);
            builder.AddAttribute(14, "ChildContent", (RenderFragment)RenderColumns);
            // Keeps the live grid instance for RenderChild; it is assigned only once the grid has
            // been rendered.
            builder.AddComponentReferenceCapture(51, value => refGrid = (DxDataGrid<ExpandoObject>)value);
            builder.CloseComponent();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            // Columns are emitted in template order. FieldType is matched as a full .NET type name
            // string, and every other name falls through to the plain 100px column.
            foreach (var column in _template.Columns)
            {
                switch (column.FieldType)
                {
                    case "System.Int32":
                    case "System.Int64":
                        builder.OpenComponent<DxDataGridColumn>(15);
                        builder.AddAttribute(16, "Field", column.FieldName);
                        builder.AddAttribute(17, "Caption", column.Caption);
                        builder.AddAttribute(18, "Width", "30px");
                        // Passing 20 gives the spin editor sequences 20–24. The double branch
                        // passes 30 for 30–34 and 36 for its display template's 36–38, so the
                        // ranges of different branches never overlap.
                        builder.AddAttribute(19, "EditTemplate", SpinEditTemplate(column, 20));
                        builder.CloseComponent();
                        break;
                    case "System.Double":
                        builder.OpenComponent<DxDataGridColumn>(25);
                        builder.AddAttribute(26, "Field", column.FieldName);
                        builder.AddAttribute(27, "Caption", column.Caption);
                        builder.AddAttribute(28, "Width", "30px");
                        builder.AddAttribute(29, "EditTemplate", SpinEditTemplate(column, 30));
                        // N2 gives two decimals with group separators in the current culture; for
                        // example, 1234.5 shows as "1,234.50" under en-US.
                        builder.AddAttribute(35, "DisplayTemplate", ValueTemplate(column, 36, value => $"{Convert.ToDouble(value):N2}"));
                        builder.CloseComponent();
                        break;
                    case "System.DateTime":
                        builder.OpenComponent<DxDataGridDateEditColumn>(39);
                        builder.AddAttribute(40, "Field", column.FieldName);
                        builder.AddAttribute(41, "Caption", column.Caption);
                        builder.AddAttribute(42, "Width", "80px");
                        // Shows two-digit day and month, then the four-digit year, joined by
                        // hyphens.
                        builder.AddAttribute(43, "DisplayTemplate", ValueTemplate(column, 44, value => $"{Convert.ToDateTime(value):dd-MM-yyyy}"));
                        builder.CloseComponent();
                        break;
                    default:
                        builder.OpenComponent<DxDataGridColumn>(47);
                        builder.AddAttribute(48, "Field", column.FieldName);
                        builder.AddAttribute(49, "Caption", column.Caption);
                        builder.AddAttribute(50, "Width", "100px");
                        builder.CloseComponent();
                        break;
                }
            }
        }

        /// <summary>
        /// The small string spin editor is two-way bound to column.FieldName through Value,
        /// ValueChanged and ValueExpression. The row passed as context is not read.
        /// </summary>
        private RenderFragment<object> SpinEditTemplate(NavTableColumn column, int sequence) => context => builder =>
        {
            builder.OpenComponent<DxSpinEdit<string>>(sequence);
            builder.AddAttribute(sequence + 1, "SizeMode", (SizeMode?)SizeMode.Small);
            builder.AddAttribute(sequence + 2, "Value", column.FieldName);
            // Creating the callback with this as receiver makes this component re-render after the
            // handler runs.
            builder.AddAttribute(sequence + 3, "ValueChanged", EventCallback.Factory.Create<string>(this, value => column.FieldName = value));
            builder.AddAttribute(sequence + 4, "ValueExpression", (Expression<Func<string>>)(() => column.FieldName));
            builder.CloseComponent();
        };

        /// <summary>
        /// Reads the cell by viewing the ExpandoObject row as IDictionary&lt;string, object&gt;.
        /// The indexer throws KeyNotFoundException when the row has no member named FieldName.
        /// </summary>
        private static RenderFragment<object> ValueTemplate(NavTableColumn column, int sequence, Func<object, string> format) => context => builder =>
        {
            var value = ((IDictionary<string, object>)context)[column.FieldName];
            if (value == null)
            {
                // A null cell still renders an empty span, using the sequence number itself. The
                // non-null path uses sequence + 1 and + 2.
                builder.AddMarkupContent(sequence, "<span></span>");
            }
            else
            {
                builder.OpenElement(sequence + 1, "span");
                builder.AddContent(sequence + 2, format(value));
                builder.CloseElement();
            }
        };
        #endregion

        #region Public Methods
        public void RenderChild()
        {
            // Throws NullReferenceException if refGrid has not been captured yet, that is, before
            // the grid's first render.
            refGrid.Refresh();
        }
        #endregion
    }
}
