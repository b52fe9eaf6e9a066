// Stand-in for Excel's pivot caches, pivot tables, pivot fields and slicers. A pivot cache reads
// its records through SqlClient (as a query table does); a pivot table groups them by its row,
// column and page fields and shows the sums or averages of its data fields on the sheet, laid out
// again whenever a field changes. Calculated fields are expression columns of the cache's records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [Serializable]
    public class PivotCaches
    {
        /// <summary>
        /// Both arguments are ignored here and the cache starts with no connection or command,
        /// whereas Excel builds the cache on the given source.
        /// </summary>
        public PivotCache Add(XlPivotTableSourceType SourceType, object SourceData = null) => new PivotCache();

        /// <summary>A cache reading what the given workbook connection names.</summary>
        public PivotCache Create(XlPivotTableSourceType SourceType, object SourceData = null, object Version = null)
        {
            var cache = new PivotCache();
            // Only a workbook connection is taken as source; a worksheet range or any other source
            // leaves the cache without a connection, though Excel accepts a range.
            if (SourceData is WorkbookConnection connection)
            {
                cache.Connection = connection.ConnectionString;
                cache.CommandText = connection.CommandText;
                cache.CommandType = connection.CommandType;
            }
            return cache;
        }
    }

    [Serializable]
    public class PivotCache
    {
        internal readonly List<PivotTable> Tables = new List<PivotTable>();
        internal readonly Dictionary<string, string> Calculated = new Dictionary<string, string>();

        internal PivotCache()
        {
        }

        public object Connection { get; set; }
        public object CommandText { get; set; }
        public XlCmdType CommandType { get; set; }
        public bool SavePassword { get; set; }
        public bool BackgroundQuery { get; set; }
        public bool MaintainConnection { get; set; }

        internal DataTable Records { get; private set; }

        /// <summary>Reads the records again and lays out every pivot table built on them.</summary>
        public void Refresh()
        {
            Records = ExternalData.Query(Connection, CommandText);
            // A calculated field becomes a per-record column here, read in DataColumn expression
            // syntax, so sums add up each record's result; Excel applies the formula to the
            // fields' sums, so "=Price*Qty" there gives sum of Price times sum of Qty.
            foreach (KeyValuePair<string, string> field in Calculated) Records.Columns.Add(field.Key, typeof(double), field.Value);
            foreach (PivotTable table in Tables) table.RefreshTable();
        }

        internal void AddCalculated(string name, string expression)
        {
            Records?.Columns.Add(name, typeof(double), expression);
            Calculated[name] = expression;
        }

        public PivotTable CreatePivotTable(object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
            => ((Range)TableDestination).Sheet.PivotTables().Add(this, TableDestination, TableName);
    }

    [Serializable]
    public class PivotTables : IEnumerable
    {
        private readonly List<PivotTable> _list = new List<PivotTable>();

        public int Count => _list.Count;

        public PivotTable Add(PivotCache PivotCache, object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            string name = TableName as string;
            var table = new PivotTable(PivotCache, (Range)TableDestination, string.IsNullOrEmpty(name) ? "PivotTable" + (_list.Count + 1) : name);
            _list.Add(table);
            return table;
        }

        public IEnumerator GetEnumerator() => _list.GetEnumerator();
    }

    [Serializable]
    public class PivotTable
    {
        private readonly PivotCache _cache;
        private readonly Range _location;
        private readonly List<PivotField> _fields = new List<PivotField>();
        private readonly List<PivotField> _rows = new List<PivotField>(), _columns = new List<PivotField>(), _pages = new List<PivotField>(), _data = new List<PivotField>();
        private Range _shown;

        internal PivotTable(PivotCache cache, Range location, string name)
        {
            _cache = cache;
            _location = location;
            Name = name;
            DataPivotField = new PivotField(this, "Values", null) { IsValues = true };
            TableRange1 = location;
            cache.Tables.Add(this);
            if (cache.Records == null) cache.Refresh();
            else RefreshTable();
        }

        public string Name { get; set; }
        public bool SmallGrid { get; set; }
        public bool ShowTableStyleRowStripes { get; set; }
        public bool InGridDropZones { get; set; }
        public object TableStyle2 { get; set; }

        /// <summary>The cells of the table without its page fields.</summary>
        public Range TableRange1 { get; private set; }

        /// <summary>The pseudo-field standing for the data fields.</summary>
        public PivotField DataPivotField { get; }

        internal IEnumerable<PivotField> Fields => _fields;

        public PivotCache PivotCache() => _cache;

        public PivotFields PivotFields() => new PivotFields(_fields);

        public dynamic CalculatedFields() => new PivotCalculatedFields(this);

        public dynamic RowFields => new PivotFields(_rows);
        public dynamic ColumnFields => new PivotFields(_columns);
        public dynamic PageFields => new PivotFields(_pages);
        public dynamic DataFields => new PivotFields(_data);
        public dynamic VisibleFields => new PivotFields(_pages.Concat(_rows).Concat(_columns).Concat(_data).ToList());

        public PivotField AddDataField(PivotField Field, object Caption = null, object Function = null)
        {
            var function = Function is XlConsolidationFunction given ? given : XlConsolidationFunction.xlSum;
            string caption = Caption as string ?? $"{(function == XlConsolidationFunction.xlAverage ? "Average" : "Sum")} of {Field.Name}";
            var data = new PivotField(this, caption, Field.SourceName, Field) { Function = function };
            _data.Add(data);
            RefreshTable();
            return data;
        }

        internal PivotField AddCalculatedField(string name, string formula)
        {
            _cache.AddCalculated(name, formula.TrimStart('=', ' '));
            RefreshTable();
            return _fields.First(f => f.Name == name);
        }

        internal XlPivotFieldOrientation OrientationOf(PivotField field) =>
            _rows.Contains(field) ? XlPivotFieldOrientation.xlRowField
            : _columns.Contains(field) ? XlPivotFieldOrientation.xlColumnField
            : _pages.Contains(field) ? XlPivotFieldOrientation.xlPageField
            : _data.Contains(field) || _data.Any(d => d.Source == field) ? XlPivotFieldOrientation.xlDataField
            : XlPivotFieldOrientation.xlHidden;

        /// <summary>1-based place of the field in its area; 0 for a hidden field.</summary>
        internal int PositionOf(PivotField field) => (AreaOf(field)?.IndexOf(field) ?? -1) + 1;

        private List<PivotField> AreaOf(PivotField field) => new[] { _rows, _columns, _pages, _data }.FirstOrDefault(a => a.Contains(field));

        /// <summary>Moves a field to an area; a field put into the data area gets a data field summing it.</summary>
        internal void Orient(PivotField field, XlPivotFieldOrientation orientation)
        {
            AreaOf(field)?.Remove(field);
            if (field.Source == null)
            {
                if (orientation == XlPivotFieldOrientation.xlDataField) AddDataField(field);
                else if (orientation == XlPivotFieldOrientation.xlRowField) _rows.Add(field);
                else if (orientation == XlPivotFieldOrientation.xlColumnField) _columns.Add(field);
                else if (orientation == XlPivotFieldOrientation.xlPageField) _pages.Add(field);
            }
            else if (orientation == XlPivotFieldOrientation.xlDataField) _data.Add(field);
            RefreshTable();
        }

        internal void Move(PivotField field, int position)
        {
            List<PivotField> area = AreaOf(field);
            if (area == null) return;
            area.Remove(field);
            area.Insert(Math.Max(0, Math.Min(area.Count, position - 1)), field);
            RefreshTable();
        }

        /// <summary>Takes in the cache's columns as fields and lays the table out on the sheet again.</summary>
        public bool RefreshTable()
        {
            DataTable records = _cache.Records;
            if (records == null) return true;
            foreach (DataColumn column in records.Columns)
                if (!_fields.Any(f => f.SourceName == column.ColumnName))
                    _fields.Add(new PivotField(this, column.ColumnName, column.ColumnName, expression: string.IsNullOrEmpty(column.Expression) ? null : column.Expression));
            Layout(records.Rows.Cast<DataRow>().ToList());
            return true;
        }

        private void Layout(List<DataRow> records)
        {
            Worksheet sheet = _location.Sheet;
            if (_shown != null) sheet.Clear(_shown);
            Action<int, int, object, string> put = (row, column, value, format) =>
            {
                Cell cell = sheet.GetCell(row, column, true);
                cell.Value = Range.CellValue(value);
                if (format != null) cell.NumberFormat = format;
            };
            Func<DataRow, List<PivotField>, string[]> key = (record, fields) => fields.Select(f => Convert.ToString(record[f.SourceName])).ToArray();
            // Items are ordered by their text in the current culture, so 10 comes before 9,
            // whereas Excel sorts numeric items by value.
            Func<List<PivotField>, List<string[]>> keys = fields => records.Select(r => key(r, fields)).GroupBy(k => string.Join("\u0001", k)).OrderBy(g => g.Key).Select(g => g.First()).ToList();
            Func<string[], string[], bool> same = (a, b) => a.SequenceEqual(b);

            int top = _location.Top, left = _location.Left;
            foreach (PivotField page in _pages)
            {
                put(top, left, page.Name, null);
                // Every page field shows (All) and filters no records; in Excel a page item can be
                // selected.
                put(top++, left + 1, "(All)", null);
            }
            if (_pages.Count > 0) top++;

            List<string[]> rowKeys = keys(_rows), columnKeys = keys(_columns);
            List<List<DataRow>> columnRecords = columnKeys.Select(k => records.Where(r => same(key(r, _columns), k)).ToList()).ToList();
            for (int i = 0; i < _rows.Count; i++) put(top, left + i, _rows[i].Name, null);
            int right = left + _rows.Count - 1;
            // No grand total column follows the column items, which Excel shows by default when
            // there are column fields.
            foreach (string[] columnKey in columnKeys)
                foreach (PivotField data in _data)
                    put(top, ++right, _columns.Count == 0 ? data.Name : string.Join(" ", columnKey) + (_data.Count > 1 ? " " + data.Name : ""), null);

            // One line per row key (a single line without row fields), then the grand total.
            int bottom = top;
            Action<string[], List<DataRow>> line = (labels, subset) =>
            {
                bottom++;
                for (int i = 0; i < labels.Length; i++) put(bottom, left + i, labels[i], null);
                int at = left + _rows.Count;
                foreach (List<DataRow> inColumn in columnRecords)
                    foreach (PivotField data in _data)
                    {
                        double? value = Aggregate(data, subset.Where(inColumn.Contains));
                        double? whole = data.Calculation == XlPivotFieldCalculation.xlPercentOfTotal ? Aggregate(data, records)
                            : data.Calculation == XlPivotFieldCalculation.xlPercentOfColumn ? Aggregate(data, inColumn) : null;
                        // Only percent of total and percent of column are computed; any other
                        // calculation, such as percent of row or a running total, shows the plain
                        // value, unlike Excel.
                        put(bottom, at++, whole.HasValue && value.HasValue && whole != 0 ? value / whole : value, data.NumberFormat);
                    }
            };
            if (_data.Count > 0 || _rows.Count > 0)
            {
                // Each row field gets its own column and no subtotals are drawn, unlike Excel's
                // default compact layout with subtotals for outer row fields.
                foreach (string[] rowKey in rowKeys) line(_rows.Count > 0 ? rowKey : new string[0], records.Where(r => same(key(r, _rows), rowKey)).ToList());
                if (_rows.Count > 0) line(new[] { "Grand Total" }, records);
            }
            TableRange1 = new Range(sheet, top, left, bottom, Math.Max(left, right));
            _shown = new Range(sheet, _location.Top, left, bottom, Math.Max(left + (_pages.Count > 0 ? 1 : 0), Math.Max(left, right)));
        }

        private static double? Aggregate(PivotField data, IEnumerable<DataRow> records)
        {
            List<double> numbers = records.Select(r => r[data.SourceName])
                .Where(v => v is IConvertible && !(v is string || v is DateTime || v is bool || v is DBNull))
                .Select(v => Convert.ToDouble(v)).ToList();
            if (numbers.Count == 0) return null;
            // Only average and sum are told apart: count, max, min and any other function give the
            // sum here, where Excel computes each.
            return data.Function == XlConsolidationFunction.xlAverage ? numbers.Average() : numbers.Sum();
        }
    }

    [Serializable]
    public class PivotFields : IEnumerable
    {
        private readonly List<PivotField> _fields;

        internal PivotFields(List<PivotField> fields)
        {
            _fields = fields;
        }

        public int Count => _fields.Count;

        public IEnumerator GetEnumerator() => _fields.ToList().GetEnumerator();
    }

    /// <summary>The calculated fields of a pivot table (reached late-bound as the add-in's CalculatedFields).</summary>
    public class PivotCalculatedFields : IEnumerable
    {
        private readonly PivotTable _table;

        internal PivotCalculatedFields(PivotTable table)
        {
            _table = table;
        }

        /// <summary>A field computed for every record from the other fields, e.g. "Amount*2".</summary>
        public PivotField Add(string Name, string Formula, object UseStandardFormula = null) => _table.AddCalculatedField(Name, Formula);

        public IEnumerator GetEnumerator() => _table.Fields.Where(f => f.Expression != null).ToList().GetEnumerator();
    }

    [Serializable]
    public class PivotField
    {
        private readonly PivotTable _table;
        /// <summary>
        /// The Values pseudo-field's orientation and position are only stored and the layout never
        /// reads them, so data fields always stand side by side in columns, while Excel can move
        /// them into rows.
        /// </summary>
        private XlPivotFieldOrientation _valuesOrientation = XlPivotFieldOrientation.xlColumnField;
        private int _valuesPosition = 1;
        private string _numberFormat = "General";
        private XlConsolidationFunction _function;
        private XlPivotFieldCalculation _calculation;

        internal PivotField(PivotTable table, string name, string sourceName, PivotField source = null, string expression = null)
        {
            _table = table;
            Name = name;
            SourceName = sourceName;
            Source = source;
            Expression = expression;
        }

        /// <summary>The field a data field sums or averages.</summary>
        internal PivotField Source { get; }
        internal string Expression { get; }
        internal bool IsValues { get; set; }

        public string Name { get; set; }
        public string SourceName { get; }

        /// <summary>The formula of a calculated field; any other field throws, as in Excel.</summary>
        public string Formula => Expression != null ? "=" + Expression : throw new COMException("The field is not a calculated field.");

        public XlPivotFieldOrientation Orientation
        {
            get => IsValues ? _valuesOrientation : _table.OrientationOf(this);
            set
            {
                if (IsValues) _valuesOrientation = value;
                else _table.Orient(this, value);
            }
        }

        /// <summary>The 1-based place in the field's area; set from a number or its text.</summary>
        public dynamic Position
        {
            get => IsValues ? _valuesPosition : _table.PositionOf(this);
            set
            {
                int position = Convert.ToInt32((object)value);
                if (IsValues) _valuesPosition = position;
                else _table.Move(this, position);
            }
        }

        public string NumberFormat
        {
            get => _numberFormat;
            set { _numberFormat = value; _table.RefreshTable(); }
        }

        public XlConsolidationFunction Function
        {
            get => _function;
            set { _function = value; _table.RefreshTable(); }
        }

        public XlPivotFieldCalculation Calculation
        {
            get => _calculation;
            set { _calculation = value; _table.RefreshTable(); }
        }
    }

    [Serializable]
    public class SlicerCaches
    {
        private readonly List<SlicerCache> _list = new List<SlicerCache>();

        /// <summary>A slicer cache over one field of a pivot table; a field the table lacks throws.</summary>
        public SlicerCache Add(object Source, object SourceField, object Name = null)
        {
            var table = (PivotTable)Source;
            string field = Convert.ToString(SourceField);
            if (!table.Fields.Any(f => f.Name == field)) throw new COMException($"The pivot table has no field '{field}'.");
            var cache = new SlicerCache(table, field);
            _list.Add(cache);
            return cache;
        }
    }

    [Serializable]
    public class SlicerCache
    {
        internal SlicerCache(PivotTable table, string sourceName)
        {
            PivotTable = table;
            SourceName = sourceName;
        }

        internal PivotTable PivotTable { get; }
        internal string SourceName { get; }
        public Slicers Slicers { get; } = new Slicers();
    }

    [Serializable]
    public class Slicers
    {
        private readonly List<Slicer> _list = new List<Slicer>();

        /// <summary>
        /// A slicer here only records its sheet, caption and place; it draws nothing and filters
        /// nothing, unlike Excel's slicers.
        /// </summary>
        public Slicer Add(object SlicerDestination, object Level = null, object Name = null, object Caption = null, object Top = null, object Left = null, object Width = null, object Height = null)
        {
            Func<object, double> number = v => v == null || v == Type.Missing ? 0 : Convert.ToDouble(v);
            var slicer = new Slicer
            {
                Sheet = (Worksheet)SlicerDestination,
                Caption = Caption as string,
                Top = number(Top),
                Left = number(Left),
                Width = number(Width),
                Height = number(Height)
            };
            _list.Add(slicer);
            return slicer;
        }
    }

    /// <summary>A slicer shape placed on a sheet.</summary>
    [Serializable]
    public class Slicer
    {
        internal Worksheet Sheet;
        internal string Caption;
        internal double Top, Left, Width, Height;
    }
}
