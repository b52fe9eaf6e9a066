// Stand-in for DevExpress Blazor's grid columns: what a DxDataGrid shows in a column (field value,
// formatted, or the caller's template).
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxDataGridColumn : DxPart
    {
        [Parameter] public string Field { get; set; }
        [Parameter] public string Caption { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string DisplayFormat { get; set; }
        [Parameter] public RenderFragment<object> DisplayTemplate { get; set; }
        /// <summary>Accepted; the stand-in grid does not edit rows.</summary>
        [Parameter] public RenderFragment<object> EditTemplate { get; set; }

        internal virtual RenderFragment Cell(object row) =>
            DisplayTemplate != null ? DisplayTemplate(row) : b => b.AddContent(0, DxData.Format(DxData.Get(row, Field), DisplayFormat));
    }

    public class DxDataGridDateEditColumn : DxDataGridColumn { }

    public class DxDataGridSpinEditColumn : DxDataGridColumn { }

    public class DxDataGridCommandColumn : DxDataGridColumn
    {
        [Parameter] public RenderFragment<object> CellTemplate { get; set; }
        [Parameter] public RenderFragment HeaderCellTemplate { get; set; }

        internal override RenderFragment Cell(object row) => CellTemplate?.Invoke(row);
    }
}
