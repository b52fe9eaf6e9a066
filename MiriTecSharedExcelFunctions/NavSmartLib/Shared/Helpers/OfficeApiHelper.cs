using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Spreadsheet;
using NavSmartLib.Shared.Models.NavTemplates;

namespace NavSmartLib.Shared.Helpers
{
    /// <summary>
    /// Loads a workbook from its file bytes and reads its named tables into table templates.
    /// Dispose it to release the workbook.
    /// </summary>
    public class OfficeApiHelper : IDisposable
    {
        public IWorkbook Workbook { get; }

        public OfficeApiHelper(byte[] fileData)
        {
            Workbook = new Workbook();
            Workbook.LoadDocument(fileData);
        }

        /// <summary>
        /// The table named reportName on the worksheet worksheetName, or null when there is none.
        /// Columns take their names from the header row and the .NET type of their values (text
        /// when the values differ in type); the cells as they stand are read into Rows when
        /// includeRowData is set.
        /// </summary>
        public NavTable GetTableTemplate(string worksheetName, string reportName, bool includeRowData)
        {
            var table = Workbook.Worksheets.FirstOrDefault(w => w.Name == worksheetName)?.Tables.FirstOrDefault(t => t.Name == reportName);
            if (table == null) return null;

            var header = table.HeaderRowRange;
            var data = table.DataRange;
            var template = new NavTable { WorksheetName = worksheetName, ReportName = reportName };
            var values = new object[data.RowCount, header.ColumnCount];
            for (var column = 0; column < header.ColumnCount; column++)
            {
                var name = ToObject(header[header.RowCount - 1, column].Value)?.ToString();
                for (var row = 0; row < data.RowCount; row++)
                {
                    template.HasFormula |= data[row, column].HasFormula;
                    values[row, column] = ToObject(data[row, column].Value);
                }

                var types = Enumerable.Range(0, data.RowCount).Select(row => values[row, column]?.GetType()).Where(t => t != null).Distinct().ToList();
                template.Columns.Add(new NavTableColumn { FieldName = name, Caption = name, FieldType = (types.Count == 1 ? types[0] : typeof(string)).FullName, Index = column });
            }

            if (includeRowData)
            {
                template.Rows = Enumerable.Range(0, data.RowCount).Select(row => new NavTableRow
                {
                    Cells = template.Columns.Select(c => new NavTableCell { FieldName = c.FieldName, Value = values[row, c.Index] }).ToList()
                }).ToList();
            }

            return template;
        }

        private static object ToObject(CellValue value)
        {
            if (value.IsText) return value.TextValue;
            if (value.IsNumeric) return value.NumericValue;
            if (value.IsBoolean) return value.BooleanValue;
            if (value.IsDateTime) return value.DateTimeValue;
            return null;
        }

        public void Dispose() => Workbook.Dispose();
    }
}
