using System;
using System.Data;

namespace NavSmartLib.ViewModels
{
    /// <summary>
    /// A report of a workbook in the firm/period transition list: its row of QDM_XLSMART and the
    /// new model and report name the user picks for it.
    /// </summary>
    public class XlsmartViewModel
    {
        public XlsmartViewModel(DataRow row)
        {
            ID = Int(row, "ID");
            WORKBOOKID = Int(row, "WORKBOOKID");
            WORKBOOK = Text(row, "WORKBOOK");
            REPORTNAME = Text(row, "REPORTNAME");
            SHEET = Text(row, "SHEET");
            MODELNAME = Text(row, "MODELNAME");
            MODELCAPTION = Text(row, "MODELCAPTION");
            MODELTYPE = Int(row, "MODELTYPE");
            COLUMNS = Text(row, "COLUMNS");
            FILTER = Text(row, "FILTER");
            PCNAME = Text(row, "PCNAME");
        }

        public int ID { get; set; }
        public int WORKBOOKID { get; set; }
        public string WORKBOOK { get; set; }
        public string REPORTNAME { get; set; }
        public string SHEET { get; set; }
        public string MODELNAME { get; set; }
        public string MODELCAPTION { get; set; }
        public int MODELTYPE { get; set; }
        public string COLUMNS { get; set; }
        public string FILTER { get; set; }
        public string PCNAME { get; set; }
        public string OLDMODELPATH { get; set; }
        public bool REPORTSTATUS { get; set; }
        public string NEWMODELNAME { get; set; }
        public string NEWMODELCAPTION { get; set; }
        public string NEWREPORTNAME { get; set; }

        private static string Text(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToString(row[column]) : null;
        }

        private static int Int(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? Convert.ToInt32(row[column]) : 0;
        }
    }
}
