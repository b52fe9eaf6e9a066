/*
 * Runs report jobs end to end through ribbon callbacks. The dialog answers queued with Expect are
 * handed out by a timer while the callback runs. ReportSheet must come first in each test: it logs
 * in, loads the model data from models.sql and returns an empty sheet. The results are then read
 * from sheet cells, chart objects and the rows listWorkbookReports returns for the workbook id.
 * The last three tests skip the windows and call ModelExecHelper and FilterHelper directly,
 * checking the SQL and temp tables they produce.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using NavSmartLib;
using NavSmartLib.Helper;
using NavSmartXLAddIn;
using Xunit;
using static Windows;
using Timer = System.Windows.Forms.Timer;

namespace XLAddIn.Tests
{
    /// <summary>
    /// The report jobs through the ribbon, their windows answered as a user answers them
    /// (NavSmartXLAddIn/Example/Windows.cs), on the models of the example's run data (models.sql).
    /// </summary>
    public partial class AddInTests
    {
        /// <summary>
        /// These are the result-type combo indexes. The same numbers are stored as REPORTTYPE and
        /// used as Report.resultType.
        /// </summary>
        private const int Pivot = 0, PivotChart = 1, Table = 2, Total = 3;

        /// <summary>Logs in as admin, puts the run data in place and opens a new workbook.</summary>
        private Worksheet ReportSheet()
        {
            // Login has to come first because the batches run on baseConnection, which only a
            // login sets.
            Assert.StartsWith("TRUE;", LoginViaAgent("admin", "admin1"));
            // SqlCommand cannot take GO separators, so the script is split on lines holding only
            // GO, with an optional \r because Multiline $ matches before \n. Blank pieces are
            // dropped. For example, "A\nGO\nB" gives "A\n" and "\nB".
            foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "models.sql")), @"^GO\r?$", RegexOptions.Multiline).Where(b => b.Trim().Length > 0))
                using (var command = new SqlCommand(batch, AppGlobal.baseConnection))
                    command.ExecuteNonQuery();
            Clear();
            return _excel.Workbooks.Add().ActiveSheet;
        }

        /// <summary>Calls a ribbon callback; the expected windows are answered as they open, modeless ones after it returns.</summary>
        private void Ribbon(string callback)
        {
            // A Windows Forms timer ticks through the message loop, so it still fires while a
            // modal dialog opened by the callback runs its own loop. That lets each expected
            // window be answered.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Answer();
                timer.Start();
                // The callback is found by name through reflection, and the same name is used as
                // the control id. An exception inside it reaches the test wrapped in a
                // TargetInvocationException.
                typeof(ExcelRibbonHelper).GetMethod(callback).Invoke(_ribbon, new object[] { new Control(callback) });
                // After the callback returns, messages are pumped for up to 30 seconds so modeless
                // windows can still open and be answered. Waiting must then be zero, or the test
                // fails.
                DateTime end = DateTime.Now.AddSeconds(30);
                while (Waiting > 0 && DateTime.Now < end) System.Windows.Forms.Application.DoEvents();
            }
            Assert.Equal(0, Waiting);
        }

        /// <summary>A new report of a user model at the active cell; choose changes the designer's fields before OK.</summary>
        private void NewReport(string model, int resultType, Action<Form> choose = null)
        {
            // The answers are queued in the order the windows appear. The main form first opens
            // the model chooser through "...", the model is picked from the user models tree, and
            // back on the main form the result type is set before "Tamam".
            Expect("MainForm", f => Press(f, "..."));
            Expect("ModelsForm", f => PickModel(f, "treeListUserModels", model, -1));
            Expect("MainForm", f =>
            {
                choose?.Invoke(f);
                ((ComboBox)Find(f, "cmbResultType")).SelectedIndex = resultType;
                Press(f, "Tamam");
            });
            Ribbon("newTable");
        }

        /// <summary>
        /// Passing Value2 as object makes an empty cell read as "" rather than null, and numbers
        /// read in their plain form, such as "880".
        /// </summary>
        private static string Cell(Worksheet sheet, string address) => Convert.ToString((object)sheet.Range[address].Value2);

        /// <summary>
        /// Returns the report rows recorded for the workbook, in the order the tests compare them.
        /// </summary>
        private static DataRow[] Reports(int workbookId) => new ModelExecHelper().listWorkbookReports(workbookId).Rows.Cast<DataRow>().ToArray();

        [Fact]
        public void NewReportPutsATablePivotAndTotalOnTheSheetAndRecordsThem()
        {
            Worksheet sheet = ReportSheet();
            // The table goes at A1, the pivot chart at A10 after activating that cell, and the
            // total at F1 with the first field unselected.
            NewReport("Ürün Satışları", Table);
            sheet.Range["A10"].Activate();
            NewReport("Ürün Satışları", PivotChart);
            sheet.Range["F1"].Activate();
            NewReport("Bölge Özeti", Total, f => Fields(f).Rows[0]["SELECTED"] = false);
            _excel.CalculateFull();

            Assert.Equal(new[] { "URUN", "Kalem", "Defter" }, new[] { "A1", "A2", "A5" }.Select(a => Cell(sheet, a)));
            // An empty A6 shows the table ends at A5.
            Assert.Equal("", Cell(sheet, "A6"));
            Assert.Equal(new[] { "URUN", "Toplam TUTAR", "Defter", "880" }, new[] { "A10", "B10", "A11", "B11" }.Select(a => Cell(sheet, a)));
            Assert.Equal(1, sheet.ChartObjects().Count);
            Assert.Equal("1287", Cell(sheet, "F1"));
            // The workbook id is read back from the workbook that holds the sheet.
            int workbookId = new ExcelHelper().getWorkbookId(sheet.Parent);
            DataRow[] reports = Reports(workbookId);
            Assert.Equal(new[] { Table, PivotChart, Total }, reports.Select(r => Convert.ToInt32(r["REPORTTYPE"])));
            // The smallest report id equals the workbook id: the first report's id becomes the
            // workbook's id, as the later test at updateReportTable also shows.
            Assert.Equal(workbookId, reports.Min(r => Convert.ToInt32(r["ID"])));
            // Index 0 is the table and index 2 the total, following the creation order asserted
            // just above.
            Assert.Equal("SELECT [URUN], [BOLGE], [TUTAR] FROM [KM_URUN_SATIS]", reports[0]["REPORTSQL"]);
            Assert.Equal("KM_BOLGE_HAZIRLA", reports[2]["STOREDPROC"]);
        }

        [Fact]
        public void ReportListHidesRefreshesAndEditsAReport()
        {
            Worksheet sheet = ReportSheet();
            NewReport("Ürün Satışları", Table);
            // These capture A2 while the edit form is still open, after hiding and after
            // refreshing.
            string hidden = null, shown = null;
            // Each edit-form answer re-enters the same open form after the confirmation box that
            // the previous button raised.
            Expect("EditForm", f => { FocusReport(f, "Ürün Satışları"); Press(f, "btnHideInfo"); });
            Expect("MessageBox", f => Press(f, "Yes"));
            Expect("EditForm", f => { hidden = Cell(sheet, "A2"); Press(f, "btnRefresh"); });
            Expect("MessageBox", f => Press(f, "Yes"));
            Expect("EditForm", f => { shown = Cell(sheet, "A2"); Press(f, "btnOk"); });
            // OK on the edit form opens the main form for the focused report, where a filter is
            // added.
            Expect("MainForm", f => { Find(f, "txtFilter").Text = "BOLGE = N'Ege'"; Press(f, "Tamam"); });
            Ribbon("modifyTables");

            Assert.Equal("", hidden);
            Assert.Equal("Kalem", shown);
            // Under the filter the table keeps two rows, and A4 is empty.
            Assert.Equal(new[] { "Kalem", "Defter", "" }, new[] { "A2", "A3", "A4" }.Select(a => Cell(sheet, a)));
            // The filter text is stored on the report's row exactly as typed.
            Assert.Equal("BOLGE = N'Ege'", Reports(new ExcelHelper().getWorkbookId(sheet.Parent)).Single()["FILTER"]);
        }

        [Fact]
        public void RibbonHidesAndRefreshesTheWorkbooksReports()
        {
            Worksheet sheet = ReportSheet();
            NewReport("Ürün Satışları", Table);
            // Hiding asks for confirmation. Refreshing asks for confirmation and then shows an
            // apply dialog.
            Expect("MessageBox", f => Press(f, "Yes"));
            Ribbon("hideTables");
            Assert.Equal("", Cell(sheet, "A2"));

            Expect("MessageBox", f => Press(f, "Yes"));
            Expect("ApplyDialog", f => Press(f, "Tamam"));
            Ribbon("refreshTables");
            Assert.Equal("Kalem", Cell(sheet, "A2"));
        }

        [Fact]
        public void AutoRefreshRunBringsTheReportsRowsBack()
        {
            Worksheet sheet = ReportSheet();
            NewReport("Ürün Satışları", Table);
            // Chooses the second entry of the form's only combo. The interval checked afterwards
            // is 5.
            Expect("AutoRefreshSettings", f => { f.Controls.OfType<ComboBox>().Single().SelectedIndex = 1; Press(f, "Tamam"); });
            Ribbon("showAutoRefreshSettings");
            Expect("MessageBox", f => Press(f, "Yes"));
            Ribbon("hideTables");
            try
            {
                Assert.Equal(5, AppGlobal._autoRefreshInterval);
                Assert.Equal("", Cell(sheet, "A2"));
                // The macro is run directly instead of waiting for the interval to elapse.
                _excel.Run("AutoRefresh");
                Assert.Equal("Kalem", Cell(sheet, "A2"));
            }
            finally
            {
                // The interval is static, so it is reset to keep later tests from refreshing on
                // their own.
                AppGlobal._autoRefreshInterval = 0;
            }
        }

        [Fact]
        public void FirmTransitionCopiesTheWorkbookOntoTheNewPeriodsModel()
        {
            Worksheet sheet = ReportSheet();
            Expect("MainForm", f => { Find(f, "txtReportName").Text = "Satış"; Press(f, "..."); });
            // The standard model is picked from the standard models tree at index 0, and its table
            // shows 100 in D2.
            Expect("ModelsForm", f => PickModel(f, "treeListStdModels", "Satışlar", 0));
            Expect("MainForm", f => { ((ComboBox)Find(f, "cmbResultType")).SelectedIndex = Table; Press(f, "Tamam"); });
            Ribbon("newTable");
            Assert.Equal("100", Cell(sheet, "D2"));
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The source and target folders sit under one random folder, so the finally block
            // removes everything.
            string source = Directory.CreateDirectory(Path.Combine(folder, "a")).FullName, target = Directory.CreateDirectory(Path.Combine(folder, "b")).FullName;
            try
            {
                // The workbook is saved into the source folder so the transition finds it there.
                sheet.Parent.Close(true, Path.Combine(source, "Satis.xlsx"));
                Expect("ExcelFolderSelectionForm", f => { Find(f, "txtSourceFolder").Text = source; Find(f, "txtDestinationFolder").Text = target; Press(f, "Tamam"); });
                Expect("TermTransitionForm", f =>
                {
                    // The first grid row is given its new report name, and the repository button
                    // opens the model chooser for that row.
                    var grid = (DevExpress.XtraGrid.GridControl)Find(f, "gridControlReportList");
                    dynamic report = grid.Rows[0].DataBoundItem;
                    report.NEWREPORTNAME = "Satis2024";
                    ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)grid.RepositoryItems[0]).RaiseButtonClick(grid, null);
                });
                // Index 1 of the same model name is the model the workbook moves onto.
                Expect("ModelsForm", f => PickModel(f, "treeListStdModels", "Satışlar", 1));
                // Running the transition shows a message box that is acknowledged before the form
                // is closed.
                Expect("TermTransitionForm", f => Press(f, "btnFirmTransition"));
                Expect("MessageBox", f => Press(f, "OK"));
                Expect("TermTransitionForm", f => f.Close());
                Ribbon("firmTransition");

                // The copy is written to the target folder under the new report name.
                Workbook moved = _excel.Workbooks.Open(Path.Combine(target, "Satis2024.xlsx"));
                DataRow report2024 = Reports(new ExcelHelper().getWorkbookId(moved)).Single();
                // The moved report carries the new name and the new model, and D2 now shows 132
                // from that model's data.
                Assert.Equal(new[] { "Satis2024", "STD_001_02_SATIS" }, new[] { report2024["REPORTNAME"], report2024["MODELNAME"] });
                Assert.Equal("132", Cell(moved.ActiveSheet, "D2"));
                moved.Close(false);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SavedReportReadsItsModelsFieldsUnderItsFilterAndANewWorkbookTakesItsId()
        {
            ReportSheet();
            string errStr = string.Empty;
            // A workbook id of -1 marks a report with no workbook yet.
            var report = new Report { workbookId = -1, modelName = "KM_URUN_SATIS", filter = "BOLGE = N'Ege'", resultType = Total };
            new ModelExecHelper().updateReportTable(ref report, new List<FieldRec> { new FieldRec { fldName = "[TUTAR]" } });
            // Saving gives the new report an id, and the workbook takes that same id.
            Assert.Equal(report.reportId, report.workbookId);
            // A total over one field becomes a SUM wrapped in ISNULL, which gives 0 on no rows,
            // over the global temp table named after the report id. Under the filter it comes to
            // 462.
            Assert.Equal($"SELECT ISNULL(SUM([TUTAR]), 0) FROM ##TempXLSMART_{report.reportId}", report.reportSql);
            Assert.Equal(462.0, Convert.ToDouble(AppGlobal.GetExecuteScalarResultFromBaseConnection(report.reportSql, null, ref errStr)));

            int id = report.reportId;
            // Saving the same report again with null fields keeps its id and switches it to a
            // table.
            report.resultType = Table;
            new ModelExecHelper().updateReportTable(ref report, null);
            DataRow saved = Reports(id).Single();
            // The stored SQL reads the model with the filter appended, while report.reportSql
            // points at the temp table.
            Assert.Equal(new object[] { id, "SELECT * FROM [KM_URUN_SATIS] WHERE BOLGE = N'Ege'" }, new[] { saved["ID"], saved["REPORTSQL"] });
            Assert.Equal($"SELECT * FROM ##TempXLSMART_{id}", report.reportSql);
        }

        [Fact]
        public void ReportRowsComeAfterItsStoredProcedureAndHidingKeepsOnlyTheColumns()
        {
            ReportSheet();
            string errStr = string.Empty;
            // The model is filled by the named stored procedure rather than read as it stands.
            var report = new Report { workbookId = -1, modelName = "KM_BOLGE_OZET", storedProc = "KM_BOLGE_HAZIRLA", resultType = Table };
            new ModelExecHelper().updateReportTable(ref report, null);
            // Emptying the model table shows that the refresh reruns the procedure: two rows come
            // back.
            AppGlobal.ExecuteNonQueryFromBaseConnection("DELETE FROM KM_BOLGE_OZET", null, ref errStr);

            Assert.True(new ModelExecHelper().refreshViews(report.workbookId, false, 0));
            DataTable rows = new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(report.reportSql, null, 0, ref errStr);
            Assert.Equal(2, rows.Rows.Count);
            // Hiding by report id leaves the temp table with the model's columns and no rows.
            Assert.True(new ModelExecHelper().refreshViews(0, true, report.reportId));
            rows = new LThreadSafeDBIO(AppGlobal.baseConnectionString).GetDataTableOfQueryFromBaseConnection(report.reportSql, null, 0, ref errStr);
            Assert.Equal(new[] { "BOLGE", "TUTAR" }, rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Empty(rows.Rows);
        }

        [Fact]
        public void ReportFieldsAreTheModelsColumnsAmongTheChosenNames()
        {
            ReportSheet();
            var fields = new FilterHelper();
            // Names match the model's columns without regard to case or brackets, so "tutar" finds
            // [TUTAR]. A name that is not a column, such as MIKTAR, is dropped. The result follows
            // the model's column order, not the order of the list.
            Assert.Equal(new[] { "[URUN]", "[TUTAR]" }, fields.getFieldList("KM_URUN_SATIS", null, new List<string> { "tutar", "[URUN]", "MIKTAR" }).Select(f => f.fldName));
            // Null names return all three columns, and an unknown model returns an empty list.
            Assert.Equal(3, fields.getFieldList("KM_URUN_SATIS", null, null).Count);
            Assert.Empty(fields.getFieldList("YOK_BOYLE_MODEL", null, null));
        }
    }
}
