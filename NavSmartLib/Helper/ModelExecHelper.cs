using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace NavSmartLib.Helper
{
    /// <summary>
    /// The add-in's reports in the product's database (table QDM_XLSMART, their fields in
    /// QDMXlSmartColumn). A report reads its model through its query (REPORTSQL); its query tables
    /// and pivots in the workbook read the rows that query last brought, kept in the global
    /// temporary table ##TempXLSMART_{id} of the session.
    /// </summary>
    public class ModelExecHelper
    {
        private const string ReportTablePrefix = "##TempXLSMART_";

        /// <summary>The reports of a workbook, or of every workbook for 0; null when the query fails.</summary>
        public DataTable listWorkbookReports(int workbookId)
        {
            string errStr = string.Empty;
            return new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(
                "SELECT * FROM QDM_XLSMART WHERE @WORKBOOKID = 0 OR WORKBOOKID = @WORKBOOKID",
                new[] { new SqlParameter("@WORKBOOKID", workbookId) }, 0, ref errStr);
        }

        /// <summary>The report of the id, or null.</summary>
        public Report getReport(int reportId)
        {
            string errStr = string.Empty;
            DataTable reports = new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(
                "SELECT * FROM QDM_XLSMART WHERE ID = @ID", new[] { new SqlParameter("@ID", reportId) }, 0, ref errStr);
            return reports != null && reports.Rows.Count > 0 ? new Report(reports.Rows[0]) : null;
        }

        public bool deleteReports(int reportId)
        {
            string errStr = string.Empty;
            return AppGlobal.ExecuteNonQueryFromBaseConnection("DELETE FROM QDM_XLSMART WHERE ID = @ID", new[] { new SqlParameter("@ID", reportId) }, ref errStr) > 0;
        }

        /// <summary>
        /// Brings the rows of one report (reportId) or of a workbook's reports into their tables:
        /// each report's stored procedure runs first, then its query fills ##TempXLSMART_{id}. With
        /// hide the tables keep their columns and no rows. False when a report could not be run.
        /// </summary>
        public bool refreshViews(int workbookId, bool hide, int reportId)
        {
            string errStr = string.Empty;
            DataTable reports = new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(
                "SELECT ID, STOREDPROC, REPORTSQL FROM QDM_XLSMART WHERE ID = @ID OR (@ID = 0 AND WORKBOOKID = @WORKBOOKID)",
                new[] { new SqlParameter("@ID", reportId), new SqlParameter("@WORKBOOKID", workbookId) }, 0, ref errStr);
            bool result = reports != null;
            foreach (DataRow report in reports?.Rows.Cast<DataRow>() ?? Enumerable.Empty<DataRow>())
            {
                int id = report.Int("ID");
                string table = ReportTablePrefix + id;
                try
                {
                    if (!hide && !string.IsNullOrEmpty(report.Text("STOREDPROC")))
                    {
                        using (var command = new SqlCommand(report.Text("STOREDPROC"), AppGlobal.baseConnection) { CommandType = CommandType.StoredProcedure })
                            command.ExecuteNonQuery();
                    }
                    using (var command = new SqlCommand("IF EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE name = @NAME) DROP TABLE " + table
                        + " SELECT * INTO " + table + " FROM (" + report.Text("REPORTSQL") + ") AS q" + (hide ? " WHERE 1 = 0" : string.Empty)
                        + (hide ? string.Empty : " UPDATE QDM_XLSMART SET LASTEXECUTE_DATE = GETDATE() WHERE ID = @ID"), AppGlobal.baseConnection))
                    {
                        command.Parameters.AddWithValue("@NAME", table);
                        command.Parameters.AddWithValue("@ID", id);
                        command.ExecuteNonQuery();
                    }
                }
                catch (SqlException ex)
                {
                    logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "refreshViews " + id, ex);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// A stored text of a user model (QDM_USERMODELS) by its physical name: "DESIGN" is the
        /// pivot layout its reports take. Null for another key, empty when the model has none.
        /// </summary>
        public string getReportStringFieldByKey(string reportKey, string key)
        {
            if (key != "DESIGN")
                return null;
            string errStr = string.Empty;
            return Convert.ToString(AppGlobal.GetExecuteScalarResultFromBaseConnection(
                "SELECT DESIGN FROM QDM_USERMODELS WHERE RPG_PHYSICAL_NAME = @KEY", new[] { new SqlParameter("@KEY", reportKey) }, ref errStr));
        }

        /// <summary>
        /// Saves a report with the fields it shows: a new one (id 0) gets its id, and a workbook
        /// without an id (-1) takes it as its own. The query reads the fields of the model under the
        /// filter; reportSql becomes what the workbook reads: the rows of the report's table, or for
        /// a total the sum of its first field. The report's rows are then brought (refreshViews).
        /// </summary>
        public void updateReportTable(ref Report report, List<FieldRec> fields)
        {
            fields = fields ?? new List<FieldRec>();
            string errStr = string.Empty;
            if (report.reportId == 0)
            {
                object id = AppGlobal.GetExecuteScalarResultFromBaseConnection("INSERT INTO QDM_XLSMART (WORKBOOKID) VALUES (@WORKBOOKID) SELECT SCOPE_IDENTITY()",
                    new[] { new SqlParameter("@WORKBOOKID", Math.Max(report.workbookId, 0)) }, ref errStr);
                if (id == null)
                    throw new InvalidOperationException(errStr);
                report.reportId = Convert.ToInt32(id);
            }
            if (report.workbookId < 0)
                report.workbookId = report.reportId;
            string table = ReportTablePrefix + report.reportId;

            report.columns = string.Join(", ", fields.Select(f => f.fldName));
            string query = "SELECT " + (fields.Count > 0 ? report.columns : "*") + " FROM " + new SqlCommandBuilder().QuoteIdentifier(report.modelName)
                + (string.IsNullOrWhiteSpace(report.filter) ? string.Empty : " WHERE " + report.filter);
            report.reportSql = report.resultType == (int)ResultTypeOptions.BRING_TOTAL_ROWS
                ? "SELECT " + (fields.Count > 0 ? "ISNULL(SUM(" + fields[0].fldName + "), 0)" : "COUNT(*)") + " FROM " + table
                : "SELECT * FROM " + table;
            SqlParameter Value(string name, object value) => new SqlParameter(name, value ?? DBNull.Value);
            var parameters = new List<SqlParameter>
            {
                Value("@ID", report.reportId), Value("@WORKBOOKID", report.workbookId), Value("@REPORTNAME", report.reportName),
                Value("@REPORTTYPE", report.reportType), Value("@WORKBOOK", report.workbookName), Value("@SHEET", report.sheetName),
                Value("@MODELTYPE", report.modelType), Value("@MODELNAME", report.modelName), Value("@MODELCAPTION", report.modelCaption),
                Value("@COLUMNS", report.columns), Value("@FILTER", report.filter), Value("@STOREDPROC", report.storedProc),
                Value("@REPORTSQL", query), Value("@PCNAME", report.pcName)
            };
            parameters.AddRange(fields.Select((f, i) => Value("@F" + i, f.fldName)));
            string sql = "UPDATE QDM_XLSMART SET WORKBOOKID = @WORKBOOKID, REPORTNAME = @REPORTNAME, REPORTTYPE = @REPORTTYPE, WORKBOOK = @WORKBOOK, "
                + "SHEET = @SHEET, MODELTYPE = @MODELTYPE, MODELNAME = @MODELNAME, MODELCAPTION = @MODELCAPTION, COLUMNS = @COLUMNS, FILTER = @FILTER, "
                + "STOREDPROC = @STOREDPROC, REPORTSQL = @REPORTSQL, PCNAME = @PCNAME WHERE ID = @ID "
                + "DELETE FROM QDMXlSmartColumn WHERE ReportId = @ID"
                + string.Concat(fields.Select((f, i) => " INSERT INTO QDMXlSmartColumn (ReportId, Name) VALUES (@ID, @F" + i + ")"));
            if (AppGlobal.ExecuteNonQueryFromBaseConnection(sql, parameters.ToArray(), ref errStr) < 0)
                throw new InvalidOperationException(errStr);
            refreshViews(0, false, report.reportId);
        }
    }
}
