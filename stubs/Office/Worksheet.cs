// Stand-in for Excel's Worksheet and Range: a sheet keeps its cells (value, formula, number
// format) in memory; a range is a rectangle of cells addressed like "B2" or "A1:C3", or by row
// and column numbers, and reads and writes those cells.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; }
        PivotTables PivotTables(object Index = null);
        Range get_Range(object Cell1, object Cell2 = null);
    }

    [Serializable]
    public class Worksheet : _Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;

        private readonly Dictionary<long, Cell> _cells = new Dictionary<long, Cell>();
        private readonly PivotTables _pivotTables = new PivotTables();
        private readonly ChartObjects _chartObjects = new ChartObjects();
        internal int ActiveRow = 1, ActiveColumn = 1;

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            Name = name;
            QueryTables = new QueryTables();
        }

        public Workbook Parent { get; }

        public string Name { get; set; }
        public QueryTables QueryTables { get; }

        /// <summary>Every cell of the sheet; indexed by row and column, or by an address.</summary>
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);

        /// <summary>Indexed by an address such as "B2" or "A1:C3".</summary>
        public Range Range => Cells;

        public PivotTables PivotTables(object Index = null) => _pivotTables;

        public dynamic ChartObjects(object Index = null) => _chartObjects;

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range first = Cell1 as Range ?? Cells[Cell1];
            Range last = Cell2 == null || Cell2 == Type.Missing ? first : Cell2 as Range ?? Cells[Cell2];
            return new Range(this, Math.Min(first.Top, last.Top), Math.Min(first.Left, last.Left), Math.Max(first.Bottom, last.Bottom), Math.Max(first.Right, last.Right));
        }

        internal Range ActiveCell => new Range(this, ActiveRow, ActiveColumn, ActiveRow, ActiveColumn);

        internal Cell GetCell(int row, int column, bool create)
        {
            long key = (long)row * (MaxColumns + 1) + column;
            if (!_cells.TryGetValue(key, out Cell cell) && create) _cells[key] = cell = new Cell { Row = row, Column = column };
            return cell;
        }

        internal void Clear(Range range)
        {
            foreach (long key in _cells.Where(c => range.Contains(c.Value.Row, c.Value.Column)).Select(c => c.Key).ToList())
                _cells.Remove(key);
        }

        internal void Calculate(HashSet<Cell> pass)
        {
            foreach (Cell cell in _cells.Values.Where(c => c.Formula != null).ToList())
                FormulaEvaluator.Calculate(this, cell, pass);
        }
    }

    [Serializable]
    internal class Cell
    {
        public int Row, Column;
        public object Value;
        public string Formula;
        public string NumberFormat = "General";
    }

    [Serializable]
    public class Range
    {
        private enum Counting { Cells, Rows, Columns }

        internal readonly Worksheet Sheet;
        internal readonly int Top, Left, Bottom, Right;
        private readonly Counting _counting;

        internal Range(Worksheet sheet, int top, int left, int bottom, int right) : this(sheet, top, left, bottom, right, Counting.Cells)
        {
        }

        private Range(Worksheet sheet, int top, int left, int bottom, int right, Counting counting)
        {
            if (top < 1 || left < 1 || bottom > Worksheet.MaxRows || right > Worksheet.MaxColumns)
                throw new COMException("The range lies outside the sheet.");
            Sheet = sheet;
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
            _counting = counting;
        }

        public Worksheet Worksheet => Sheet;
        public int Row => Top;
        public int Column => Left;

        public int Count => _counting == Counting.Rows ? Bottom - Top + 1
            : _counting == Counting.Columns ? Right - Left + 1
            : (int)Math.Min(int.MaxValue, (long)(Bottom - Top + 1) * (Right - Left + 1));

        public Range Cells => new Range(Sheet, Top, Left, Bottom, Right, Counting.Cells);
        public Range Rows => new Range(Sheet, Top, Left, Bottom, Right, Counting.Rows);
        public Range Columns => new Range(Sheet, Top, Left, Bottom, Right, Counting.Columns);

        /// <summary>The cell at a 1-based row and column counted from this range's first cell.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = Top + Convert.ToInt32(RowIndex) - 1, column = Left + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Sheet, row, column, row, column);
            }
        }

        /// <summary>An address counted from this range's first cell, or the n-th cell row by row.</summary>
        public Range this[object Index]
        {
            get
            {
                if (Index is string address)
                {
                    Match match = Regex.Match(address.Replace("$", ""), @"^([A-Za-z]+)(\d+)(?::([A-Za-z]+)(\d+))?$");
                    if (!match.Success) throw new COMException($"'{address}' is no cell address.");
                    int top = int.Parse(match.Groups[2].Value), left = ColumnNumber(match.Groups[1].Value);
                    int bottom = match.Groups[4].Success ? int.Parse(match.Groups[4].Value) : top;
                    int right = match.Groups[3].Success ? ColumnNumber(match.Groups[3].Value) : left;
                    return new Range(Sheet, Top + Math.Min(top, bottom) - 1, Left + Math.Min(left, right) - 1, Top + Math.Max(top, bottom) - 1, Left + Math.Max(left, right) - 1);
                }
                int index = Convert.ToInt32(Index) - 1, width = Right - Left + 1;
                return this[index / width + 1, index % width + 1];
            }
        }

        /// <summary>Makes the range's first cell the sheet's active cell, as a user's click on it does.</summary>
        public void Activate()
        {
            Sheet.ActiveRow = Top;
            Sheet.ActiveColumn = Left;
        }

        public Range get_Offset(object RowOffset, object ColumnOffset)
        {
            int rows = Convert.ToInt32(RowOffset), columns = Convert.ToInt32(ColumnOffset);
            return new Range(Sheet, Top + rows, Left + columns, Bottom + rows, Right + columns);
        }

        /// <summary>The value of a single cell (dates as serial numbers), or a 1-based array of a block's values.</summary>
        public dynamic Value2 => Read(true);

        public object Value
        {
            get => Read(false);
            set => Write(value);
        }

        public void set_Value(object RangeValueDataType, object value) => Write(value);

        /// <summary>The first cell's formula, or its constant as text; setting it sets every cell.</summary>
        public object Formula
        {
            get
            {
                Cell cell = Sheet.GetCell(Top, Left, false);
                return cell?.Formula ?? Convert.ToString(cell?.Value, CultureInfo.InvariantCulture) ?? "";
            }
            set => Write(value);
        }

        /// <summary>The first cell's value as it is shown.</summary>
        public object Text => Convert.ToString(Sheet.GetCell(Top, Left, false)?.Value, CultureInfo.CurrentCulture) ?? "";

        public string NumberFormat
        {
            get => Sheet.GetCell(Top, Left, false)?.NumberFormat ?? "General";
            set
            {
                foreach (Cell cell in Each(true)) cell.NumberFormat = value;
            }
        }

        /// <summary>The pivot table this cell lies in; a cell outside every pivot table throws, as in Excel.</summary>
        public PivotTable PivotTable =>
            Sheet.PivotTables().Cast<PivotTable>().FirstOrDefault(p => p.TableRange1.Contains(Top, Left))
            ?? throw new COMException("The cell is not in a pivot table.");

        /// <summary>The query table whose data holds this cell; a cell outside every query table throws, as in Excel.</summary>
        public QueryTable QueryTable =>
            Sheet.QueryTables.Cast<QueryTable>().FirstOrDefault(q => q.ResultRange != null && q.ResultRange.Contains(Top, Left))
            ?? throw new COMException("The cell is not in a query table.");

        internal bool Contains(int row, int column) => row >= Top && row <= Bottom && column >= Left && column <= Right;

        private IEnumerable<Cell> Each(bool create)
        {
            for (int row = Top; row <= Bottom; row++)
                for (int column = Left; column <= Right; column++)
                    yield return Sheet.GetCell(row, column, create);
        }

        private object Read(bool serialDates)
        {
            Func<Cell, object> value = cell => serialDates && cell?.Value is DateTime date ? date.ToOADate() : cell?.Value;
            if (Top == Bottom && Left == Right) return value(Sheet.GetCell(Top, Left, false));
            var values = Array.CreateInstance(typeof(object), new[] { Bottom - Top + 1, Right - Left + 1 }, new[] { 1, 1 });
            for (int row = Top; row <= Bottom; row++)
                for (int column = Left; column <= Right; column++)
                    values.SetValue(value(Sheet.GetCell(row, column, false)), row - Top + 1, column - Left + 1);
            return values;
        }

        /// <summary>A text starting with "=" becomes the cells' formula and is calculated at once; anything else is their value.</summary>
        private void Write(object value)
        {
            string formula = value is string text && text.StartsWith("=") ? text : null;
            foreach (Cell cell in Each(true))
            {
                cell.Formula = formula;
                cell.Value = formula == null ? CellValue(value) : null;
                if (formula != null) FormulaEvaluator.Calculate(Sheet, cell, new HashSet<Cell>());
            }
        }

        /// <summary>Numbers are kept as doubles, as Excel keeps them.</summary>
        internal static object CellValue(object value)
        {
            if (value == null || value is DBNull) return null;
            if (value is string || value is bool || value is DateTime) return value;
            return value is IConvertible ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : (object)Convert.ToString(value);
        }

        internal static int ColumnNumber(string letters) => letters.ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
    }
}
