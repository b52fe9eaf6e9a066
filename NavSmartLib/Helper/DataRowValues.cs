using System;
using System.Data;

namespace NavSmartLib.Helper
{
    /// <summary>A row's column as text or number; a column the row lacks, or a null, gives null or 0.</summary>
    internal static class DataRowValues
    {
        internal static string Text(this DataRow row, string column)
        {
            return row != null && row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToString(row[column]) : null;
        }

        internal static int Int(this DataRow row, string column)
        {
            return row != null && row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToInt32(row[column]) : 0;
        }
    }
}
