// Stand-in for the DevExpress.Spreadsheet workbook: loads an xlsx with NPOI, exposes its sheets,
// named tables and cell values, and recalculates every formula with NPOI, calling the registered
// custom functions for the names NPOI does not know.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Spreadsheet.Functions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace DevExpress.Spreadsheet
{
    public interface IWorkbook : IDisposable
    {
        CustomFunctionCollection CustomFunctions { get; }
        IReadOnlyList<Worksheet> Worksheets { get; }
        void LoadDocument(byte[] document);
        void CalculateFull();
    }

    public class Workbook : IWorkbook
    {
        private XSSFWorkbook _workbook;

        public CustomFunctionCollection CustomFunctions { get; } = new CustomFunctionCollection();

        public IReadOnlyList<Worksheet> Worksheets =>
            _workbook == null ? new List<Worksheet>() : Enumerable.Range(0, _workbook.NumberOfSheets).Select(i => new Worksheet((XSSFSheet)_workbook.GetSheetAt(i))).ToList();

        /// <summary>Loads an xlsx document.</summary>
        public void LoadDocument(byte[] document)
        {
            _workbook?.Close();
            _workbook = new XSSFWorkbook(new MemoryStream(document));
        }

        /// <summary>
        /// Recalculates every formula cell of every sheet and stores the results in the cells. An
        /// exception a custom function throws ends the calculation.
        /// </summary>
        public void CalculateFull()
        {
            if (_workbook == null) return;
            var finder = new CustomFunctionFinder(CustomFunctions, _workbook);
            var evaluator = XSSFFormulaEvaluator.Create(_workbook, null, finder);
            evaluator.ClearAllCachedResultValues();
            try
            {
                evaluator.EvaluateAll();
            }
            catch (Exception) when (finder.Failure != null)
            {
                // NPOI wraps what a function throws with the cell's address; the caller gets the
                // function's own exception.
                finder.Failure.Throw();
            }
        }

        public void Dispose() => _workbook?.Close();
    }

    public class CustomFunctionCollection
    {
        private readonly Dictionary<string, ICustomFunction> _functions = new Dictionary<string, ICustomFunction>(StringComparer.OrdinalIgnoreCase);

        public void Add(ICustomFunction function) => _functions.Add(function.Name, function);

        public bool Contains(string name) => _functions.ContainsKey(name);

        internal ICustomFunction Find(string name) => _functions.TryGetValue(name, out var function) ? function : null;
    }

    public class Worksheet
    {
        private readonly XSSFSheet _sheet;

        internal Worksheet(XSSFSheet sheet) => _sheet = sheet;

        public string Name => _sheet.SheetName;

        public IReadOnlyList<Table> Tables => _sheet.GetTables().Select(t => new Table(_sheet, t)).ToList();
    }

    /// <summary>A named table: a header row above its data rows.</summary>
    public class Table
    {
        private readonly XSSFTable _table;

        internal Table(ISheet sheet, XSSFTable table)
        {
            _table = table;
            var start = table.StartCellReference;
            var end = table.EndCellReference;
            var columns = end.Col - start.Col + 1;
            var headerRows = table.HeaderRowCount;
            HeaderRowRange = new Range(sheet, start.Row, start.Col, headerRows, columns);
            DataRange = new Range(sheet, start.Row + headerRows, start.Col, end.Row - start.Row + 1 - headerRows - table.TotalsRowCount, columns);
        }

        public string Name => _table.Name;
        public Range HeaderRowRange { get; }
        public Range DataRange { get; }
    }

    /// <summary>A block of cells; a single cell is a range of one row and one column.</summary>
    public class Range
    {
        private readonly ISheet _sheet;
        private readonly int _row;
        private readonly int _column;
        private readonly CellValue _value;

        internal Range(ISheet sheet, int row, int column, int rowCount, int columnCount)
        {
            _sheet = sheet;
            _row = row;
            _column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        /// <summary>A cell handed to a function, with the value the calculation gave it.</summary>
        internal Range(ISheet sheet, int row, int column, CellValue value) : this(sheet, row, column, 1, 1) => _value = value;

        public int RowCount { get; }
        public int ColumnCount { get; }

        public Range this[int row, int column] => new Range(_sheet, _row + row, _column + column, 1, 1);

        /// <summary>The top-left cell's value; a formula cell gives its last calculated result.</summary>
        public CellValue Value => _value ?? CellValue.FromCell(_sheet.GetRow(_row)?.GetCell(_column));

        public bool HasFormula => _sheet.GetRow(_row)?.GetCell(_column)?.CellType == CellType.Formula;
    }

    /// <summary>A cell's value: empty, text, number, boolean, date or error.</summary>
    public class CellValue
    {
        internal CellValue(object value) => Value = value;

        internal object Value { get; }

        public bool IsEmpty => Value == null;
        public bool IsText => Value is string;
        public bool IsNumeric => Value is double;
        public bool IsBoolean => Value is bool;
        public bool IsDateTime => Value is DateTime;
        public string TextValue => Value as string;
        public double NumericValue => Value is double d ? d : 0;
        public bool BooleanValue => Value is bool b && b;
        public DateTime DateTimeValue => Value is DateTime dt ? dt : DateTime.MinValue;

        internal static CellValue FromCell(ICell cell)
        {
            if (cell == null) return new CellValue(null);
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return new CellValue(DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue);
                case CellType.String:
                    return new CellValue(cell.StringCellValue);
                case CellType.Boolean:
                    return new CellValue(cell.BooleanCellValue);
                case CellType.Error:
                    return new CellValue(new CellError(FormulaError.ForInt(cell.ErrorCellValue).String));
                default:
                    return new CellValue(null);
            }
        }
    }

    /// <summary>An error value such as #VALUE! or #N/A.</summary>
    internal class CellError
    {
        public CellError(string text) => Text = text;

        public string Text { get; }

        public override string ToString() => Text;
    }
}
