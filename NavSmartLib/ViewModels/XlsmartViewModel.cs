/*
 * Wraps one row of report data for the transition grid. The constructor copies the stored columns
 * from the row by name. The remaining properties stay empty until the user's choices are written
 * into them.
 */
using System;
using System.Data;
using NavSmartLib.Helper;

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
            ID = row.Int("ID");
            WORKBOOKID = row.Int("WORKBOOKID");
            WORKBOOK = row.Text("WORKBOOK");
            REPORTNAME = row.Text("REPORTNAME");
            SHEET = row.Text("SHEET");
            MODELNAME = row.Text("MODELNAME");
            MODELCAPTION = row.Text("MODELCAPTION");
            MODELTYPE = row.Int("MODELTYPE");
            COLUMNS = row.Text("COLUMNS");
            FILTER = row.Text("FILTER");
            PCNAME = row.Text("PCNAME");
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
        /// <summary>
        /// These five are not set by the constructor. A new item starts with REPORTSTATUS false and
        /// these strings null until the caller sets them.
        /// </summary>
        public string OLDMODELPATH { get; set; }
        public bool REPORTSTATUS { get; set; }
        public string NEWMODELNAME { get; set; }
        public string NEWMODELCAPTION { get; set; }
        public string NEWREPORTNAME { get; set; }
    }
}
