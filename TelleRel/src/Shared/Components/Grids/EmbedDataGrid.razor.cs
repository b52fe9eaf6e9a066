/*
 * Shows one already-loaded page of a PaginatedList in a DevExpress grid with sorting, the filter
 * row and the built-in pager turned off. A separate DxPager is placed below the grid. The list's
 * CurrentPage is one-based and the pager's index is zero-based, so the value is shifted down for
 * display and shifted back up before OnPageIndexChange reports it. The parent is expected to load
 * the requested page and pass a new DataSource. Columns are built from the template much as in
 * DataGrid, but with no double branch, and dates use the "D" display format.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Grids
{
    public class EmbedDataGrid : ComponentBase
    {
        #region Params
        [Parameter]
        public NavObjectTemplateBase Template { get; set; }
        [Parameter]
        public PaginatedList<ExpandoObject> DataSource { get; set; }
        [Parameter]
        public EventCallback<int> OnPageIndexChange { get; set; }
        [Parameter]
        public int Height { get; set; } 
        #endregion

        #region Variables
        private NavTableBase _template;
        #endregion

        #region Init
        protected override void OnInitialized()
        {
            // Throws InvalidCastException if Template is not a NavTableBase.
            _template = (NavTableBase)Template;
            // A Height of 0, the unset default, becomes 450.
            if (Height == 0) { Height = 450; }
        }
        #endregion

        #region Displays
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxDataGrid<ExpandoObject>>(0);
            // DataSource must be non-null here. Only the current page's Items are given to the
            // grid.
            builder.AddAttribute(1, "Data", (IEnumerable<ExpandoObject>)DataSource.Items);
            builder.AddAttribute(2, "ShowFilterRow", false);
            builder.AddAttribute(3, "AllowColumnDragDrop", false);
            builder.AddAttribute(4, "AllowSort", false);
            builder.AddAttribute(5, "ColumnResizeMode", DataGridColumnResizeMode.Component);
            builder.AddAttribute(6, "VerticalScrollableHeight", Height);
            builder.AddAttribute(7, "VerticalScrollBarMode", ScrollBarMode.Auto);
            builder.AddAttribute(8, "HorizontalScrollBarMode", ScrollBarMode.Auto);
            // Because the grid's page size equals the list's page size and the grid pager is
            // hidden, paging is driven entirely by the DxPager below.
            builder.AddAttribute(9, "PageSize", DataSource.PageSize);
            builder.AddAttribute(10, "ShowPager", false);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)RenderColumns);
            builder.CloseComponent();

            // Its sequence 31 follows the column fragment's range of 12–30, so no sequence number
            // is reused.
            builder.AddMarkupContent(31, "\r\n\r\n");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "pt-2");
            builder.OpenComponent<DxPager>(34);
            builder.AddAttribute(35, "PageCount", DataSource.TotalPages);
            // Converts the one-based page to the pager's zero-based index; for example,
            // CurrentPage 3 becomes index 2.
            builder.AddAttribute(36, "ActivePageIndex", DataSource.CurrentPage - 1);
            builder.AddAttribute(37, "ActivePageIndexChanged", EventCallback.Factory.Create<int>(this, OnActivePageIndexChanged));
            builder.AddAttribute(38, "NavigationMode", PagerNavigationMode.Auto);
            builder.AddAttribute(39, "SizeMode", (SizeMode?)SizeMode.Small);
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            foreach (var column in _template.Columns)
            {
                switch (column.FieldType)
                {
                    case "System.Int32":
                    case "System.Int64":
                        builder.OpenComponent<DxDataGridColumn>(12);
                        builder.AddAttribute(13, "Field", column.FieldName);
                        builder.AddAttribute(14, "Caption", column.Caption);
                        builder.AddAttribute(15, "Width", "30px");
                        // SpinEditTemplate always uses fixed sequences 17–21, which sit between
                        // this branch's 12–16 and the date branch's 22–26.
                        builder.AddAttribute(16, "EditTemplate", SpinEditTemplate(column));
                        builder.CloseComponent();
                        break;
                    case "System.DateTime":
                        builder.OpenComponent<DxDataGridDateEditColumn>(22);
                        builder.AddAttribute(23, "Field", column.FieldName);
                        builder.AddAttribute(24, "Caption", column.Caption);
                        // "D" is the long date pattern of the current culture.
                        builder.AddAttribute(25, "DisplayFormat", "D");
                        builder.AddAttribute(26, "Width", "80px");
                        builder.CloseComponent();
                        break;
                    default:
                        builder.OpenComponent<DxDataGridColumn>(27);
                        builder.AddAttribute(28, "Field", column.FieldName);
                        builder.AddAttribute(29, "Caption", column.Caption);
                        builder.AddAttribute(30, "Width", "100px");
                        builder.CloseComponent();
                        break;
                }
            }
        }

        /// <summary>
        /// The spin editor is two-way bound to column.FieldName. The row passed as context is not
        /// used.
        /// </summary>
        private RenderFragment<object> SpinEditTemplate(NavTableColumn column) => context => builder =>
        {
            builder.OpenComponent<DxSpinEdit<string>>(17);
            builder.AddAttribute(18, "SizeMode", (SizeMode?)SizeMode.Small);
            builder.AddAttribute(19, "Value", column.FieldName);
            builder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => column.FieldName = value));
            builder.AddAttribute(21, "ValueExpression", (Expression<Func<string>>)(() => column.FieldName));
            builder.CloseComponent();
        };
        #endregion

        #region Events
        private async Task OnActivePageIndexChanged(int pageIndex)
        {
            // Converts the pager's zero-based index back to a one-based page number, so index 0 is
            // reported as page 1.
            await OnPageIndexChange.InvokeAsync(pageIndex + 1);
        }
        #endregion
    }
}
