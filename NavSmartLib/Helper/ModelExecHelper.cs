using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace NavSmartLib.Helper
{
    /// <summary>
    /// The add-in's reports in the product's database (table QDM_XLSMART). Listing and deleting
    /// work; refreshing a report's views, its stored layout and saving a report come with the
    /// report designer (issue 13).
    /// </summary>
    public class ModelExecHelper
    {
        /// <summary>The reports of a workbook, or of every workbook for 0; null when the query fails.</summary>
        public DataTable listWorkbookReports(int workbookId)
        {
            string errStr = string.Empty;
            return new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(
                "SELECT * FROM QDM_XLSMART WHERE @WORKBOOKID = 0 OR WORKBOOKID = @WORKBOOKID",
                new[] { new SqlParameter("@WORKBOOKID", workbookId) }, 0, ref errStr);
        }

        public bool deleteReports(int reportId)
        {
            string errStr = string.Empty;
            return AppGlobal.ExecuteNonQueryFromBaseConnection("DELETE FROM QDM_XLSMART WHERE ID = @ID", new[] { new SqlParameter("@ID", reportId) }, ref errStr) > 0;
        }

        /// <summary>Refreshes (or, with hide, empties) the views of a workbook's reports or of one report; issue 13.</summary>
        public bool refreshViews(int workbookId, bool hide, int reportId)
        {
            throw new NotImplementedException("Refreshing report views comes with the report designer.");
        }

        /// <summary>A stored text of a report (e.g. its pivot layout, "DESIGN"); issue 13.</summary>
        public string getReportStringFieldByKey(string reportKey, string key)
        {
            throw new NotImplementedException("Report layouts come with the report designer.");
        }

        /// <summary>Saves a report and its fields; issue 13.</summary>
        public void updateReportTable(ref Report report, List<FieldRec> fields)
        {
            throw new NotImplementedException("Saving reports comes with the report designer.");
        }
    }
}
