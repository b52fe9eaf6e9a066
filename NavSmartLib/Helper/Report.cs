using System;
using System.Collections.Generic;
using System.Data;

namespace NavSmartLib.Helper
{
    /// <summary>How a report's rows come to the sheet.</summary>
    public enum ResultTypeOptions
    {
        BRING_TOTAL_ROWS,
        BRING_ALL_ROWS,
        PIVOT,
        CROSSTAB
    }

    /// <summary>A field of a report's model, and whether its pivot gets a slicer for it.</summary>
    public class FieldRec
    {
        public string fldName;
        public bool fldSlicer;
    }

    /// <summary>
    /// A report of the add-in (table QDM_XLSMART): where it stands (workbook, sheet), what it
    /// reads (model, SQL, columns, filter) and how it shows it.
    /// </summary>
    public class Report
    {
        public int reportId;
        public int workbookId;
        public string workbookName;
        public string sheetName;
        public string reportSql;
        public int resultType;
        public int reportType;
        public int modelType;
        public string modelName;
        public string modelCaption;
        public bool modelOffline;
        public string storedProc;
        public int NP_FLG1;
        public string reportName;
        public string columns;
        public string filter;
        public string databaseName;
        public string lastUpdatedPcName;
        public string pcName;
        public int created_by;
        public List<FieldRec> fields;

        public Report()
        {
        }

        /// <summary>A report from a row of QDM_XLSMART; columns the row lacks keep their defaults.</summary>
        public Report(DataRow row)
        {
            reportId = Int(row, "ID");
            workbookId = Int(row, "WORKBOOKID");
            reportName = Text(row, "REPORTNAME");
            sheetName = Text(row, "SHEET");
            reportType = Int(row, "REPORTTYPE");
            modelName = Text(row, "MODELNAME");
            modelCaption = Text(row, "MODELCAPTION");
            columns = Text(row, "COLUMNS");
            filter = Text(row, "FILTER");
            pcName = Text(row, "PCNAME");
            storedProc = Text(row, "STOREDPROC");
        }

        private static string Text(DataRow row, string column)
        {
            return row != null && row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToString(row[column]) : null;
        }

        private static int Int(DataRow row, string column)
        {
            return row != null && row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToInt32(row[column]) : 0;
        }
    }
}
