// Stand-in for DevExpress.XtraGrid.Views: the grid view over a GridControl (see GridControl.cs);
// its editable columns take input, a click on a cell with a button editor presses its button.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => _gridControl;
            set { if (_gridControl != value) { _gridControl = value; Attach(value); } }
        }

        protected virtual void Attach(GridControl grid) { }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : BaseView
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private int _focusedRowHandle = InvalidRowHandle;

        public GridView() { }

        public GridView(IContainer container) { container?.Add(this); }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public BorderStyles BorderStyle { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event RowStyleEventHandler RowStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event KeyEventHandler KeyDown;

        protected override void Attach(GridControl grid)
        {
            grid.DataBindingComplete += (s, e) => ShowColumns();
            grid.CurrentCellChanged += (s, e) => FocusedRowHandle = grid.CurrentCell?.RowIndex ?? InvalidRowHandle;
            grid.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            grid.RowPrePaint += (s, e) =>
            {
                var args = new RowStyleEventArgs(e.RowIndex);
                RowStyle?.Invoke(this, args);
                // Only the Appearance's fore color is applied to the row; a back color or font set
                // by a RowStyle handler has no effect here, unlike DevExpress.
                if (args.Appearance.Options.UseForeColor || args.Appearance.ForeColor != Color.Empty)
                    grid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = args.Appearance.ForeColor;
            };
            grid.CellClick += (s, e) =>
            {
                // A click anywhere in a cell whose column edits with a RepositoryItemButtonEdit
                // raises ButtonClick for its first button, whereas DevExpress needs the button
                // itself to be pressed.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[grid.Columns[e.ColumnIndex].DataPropertyName]?.ColumnEdit is RepositoryItemButtonEdit buttonEdit)
                    buttonEdit.RaiseButtonClick(this, buttonEdit.Buttons.FirstOrDefault());
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.Button != MouseButtons.Right) return;
                var point = grid.PointToClient(Cursor.Position);
                PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(new GridHitInfo(e.RowIndex), point, new DXPopupMenu()));
            };
        }

        /// <summary>The focused row's handle (its index), or InvalidRowHandle when the grid has no rows.</summary>
        public int FocusedRowHandle
        {
            get
            {
                if (GridControl == null) return _focusedRowHandle;
                // With rows but no current cell this gives 0, and handles are plain row indices
                // here, so the negative handles DevExpress uses for group and new-item rows never
                // come back.
                return GridControl.Rows.Count == 0 ? InvalidRowHandle : GridControl.CurrentCell?.RowIndex ?? 0;
            }
            set
            {
                int previous = _focusedRowHandle;
                _focusedRowHandle = value;
                if (GridControl != null && value >= 0 && value < GridControl.Rows.Count && GridControl.CurrentCell?.RowIndex != value)
                    GridControl.CurrentCell = GridControl.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (previous != value) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, value));
            }
        }

        /// <summary>The column of the focused cell, or the first visible column while a row is focused.</summary>
        public GridColumn FocusedColumn
        {
            get
            {
                if (FocusedRowHandle < 0) return null;
                string fieldName = GridControl?.CurrentCell?.OwningColumn?.DataPropertyName;
                return Columns[fieldName] ?? Columns.FirstOrDefault(c => c.Visible);
            }
        }

        /// <summary>The data item of the row (a DataRowView for a DataTable), or null.</summary>
        public object GetRow(int rowHandle)
        {
            return GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count ? GridControl.Rows[rowHandle].DataBoundItem : null;
        }

        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (GridControl == null || column == null || rowHandle < 0 || rowHandle >= GridControl.Rows.Count) return string.Empty;
            var gridColumn = GridControl.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == column.FieldName);
            return gridColumn == null ? string.Empty : Convert.ToString(GridControl.Rows[rowHandle].Cells[gridColumn.Index].FormattedValue);
        }

        public void RefreshRow(int rowHandle)
        {
            if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count) GridControl.InvalidateRow(rowHandle);
        }

        /// <summary>Ends the cell edit in progress, keeping its value.</summary>
        public void PostEditor() => GridControl?.EndEdit();

        /// <summary>Shows the view's columns with their captions; fields the view does not name are hidden.</summary>
        private void ShowColumns()
        {
            if (Columns.Count == 0) return;
            GridControl.ReadOnly = !OptionsBehavior.Editable;
            foreach (DataGridViewColumn gridColumn in GridControl.Columns)
            {
                GridColumn column = Columns[gridColumn.DataPropertyName];
                gridColumn.Visible = column != null && column.Visible;
                if (column == null) continue;
                gridColumn.ReadOnly = !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly;
                gridColumn.HeaderText = column.Caption ?? column.FieldName;
                gridColumn.Width = column.Width;
                if (column.VisibleIndex >= 0) gridColumn.DisplayIndex = Math.Min(column.VisibleIndex, GridControl.Columns.Count - 1);
            }
        }
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridHitInfo hitInfo, Point point, DXPopupMenu menu)
        {
            HitInfo = hitInfo;
            Point = point;
            Menu = menu;
        }

        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public DXPopupMenu Menu { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What a point of the grid hits: here, its row.</summary>
    public class GridHitInfo
    {
        public GridHitInfo(int rowHandle) { RowHandle = rowHandle; }

        public int RowHandle { get; }
    }
}
