// Stand-in for Excel's query tables and their external data: a query table runs its SQL through
// SqlClient on the server its OLE DB connection string names and writes the column names and
// rows to the sheet at its destination, replacing its earlier result.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Office.Interop.Excel
{
    [Serializable]
    public class QueryTables : IEnumerable
    {
        private readonly List<QueryTable> _list = new List<QueryTable>();

        public int Count => _list.Count;

        public QueryTable Add(object Connection, Range Destination, object Sql = null)
        {
            var queryTable = new QueryTable(Destination)
            {
                Name = "ExternalData_" + (_list.Count + 1),
                Connection = Connection,
                CommandText = Sql
            };
            _list.Add(queryTable);
            return queryTable;
        }

        public IEnumerator GetEnumerator() => _list.GetEnumerator();
    }

    [Serializable]
    public class QueryTable
    {
        private readonly Range _destination;

        internal QueryTable(Range destination)
        {
            _destination = destination;
        }

        public string Name { get; set; }
        public object Connection { get; set; }
        public object CommandText { get; set; }
        public bool SavePassword { get; set; }
        public bool BackgroundQuery { get; set; }
        public XlCellInsertionMode RefreshStyle { get; set; }

        internal Range ResultRange { get; private set; }

        /// <summary>Runs the query now (also when a background query is asked for) and shows its result.</summary>
        public bool Refresh(object BackgroundQuery = null)
        {
            DataTable records = ExternalData.Query(Connection, CommandText);
            if (ResultRange != null) _destination.Sheet.Clear(ResultRange);
            ResultRange = ExternalData.Write(_destination, records);
            return true;
        }
    }

    internal static class ExternalData
    {
        /// <summary>
        /// Runs the SQL on the SQL Server an "OLEDB;Provider=...;..." connection string names. The
        /// OLE DB-only keys (provider, auto translate) mean nothing to SqlClient and are left out.
        /// </summary>
        internal static DataTable Query(object connection, object commandText)
        {
            string text = Convert.ToString(connection);
            if (text.StartsWith("OLEDB;", StringComparison.OrdinalIgnoreCase)) text = text.Substring("OLEDB;".Length);
            var given = new DbConnectionStringBuilder { ConnectionString = text };
            var builder = new SqlConnectionStringBuilder();
            foreach (string key in given.Keys)
            {
                try { builder[key] = given[key]; }
                catch (ArgumentException) { }
            }
            var records = new DataTable();
            using (var sqlConnection = new SqlConnection(builder.ConnectionString))
            using (var adapter = new SqlDataAdapter(Convert.ToString(commandText), sqlConnection))
                adapter.Fill(records);
            return records;
        }

        /// <summary>Writes the column names and the rows from the given cell on; returns the range they fill.</summary>
        internal static Range Write(Range destination, DataTable records)
        {
            Worksheet sheet = destination.Sheet;
            for (int column = 0; column < records.Columns.Count; column++)
            {
                sheet.GetCell(destination.Top, destination.Left + column, true).Value = records.Columns[column].ColumnName;
                for (int row = 0; row < records.Rows.Count; row++)
                    sheet.GetCell(destination.Top + 1 + row, destination.Left + column, true).Value = Range.CellValue(records.Rows[row][column]);
            }
            return new Range(sheet, destination.Top, destination.Left, destination.Top + records.Rows.Count, destination.Left + Math.Max(records.Columns.Count, 1) - 1);
        }
    }
}
