using System;
using System.Collections.Generic;
using System.Data;

namespace NavSmartLib.Helper
{
    /// <summary>
    /// How a report's rows come to the sheet: a pivot, a pivot with a chart, a table of all rows, or
    /// the total of its first field in a cell. The first three are the report types the report list
    /// names (0 Pivot, 1 Pivot ve Grafik, 2 Tablo).
    /// </summary>
    public enum ResultTypeOptions
    {
        PIVOT,
        CROSSTAB,
        BRING_ALL_ROWS,
        BRING_TOTAL_ROWS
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
            reportId = row.Int("ID");
            workbookId = row.Int("WORKBOOKID");
            workbookName = row.Text("WORKBOOK");
            reportName = row.Text("REPORTNAME");
            sheetName = row.Text("SHEET");
            reportType = row.Int("REPORTTYPE");
            resultType = reportType;
            modelType = row.Int("MODELTYPE");
            modelName = row.Text("MODELNAME");
            modelCaption = row.Text("MODELCAPTION");
            columns = row.Text("COLUMNS");
            filter = row.Text("FILTER");
            pcName = row.Text("PCNAME");
            storedProc = row.Text("STOREDPROC");
        }
    }
}
