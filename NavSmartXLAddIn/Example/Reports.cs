// The report jobs of the add-in, done as a user does them in Excel: new reports (a table, a pivot
// with its chart, a total) through the report designer, the report list (hide, refresh, list all,
// export, the user model, edit, erase), refreshing and hiding from the ribbon, the automatic
// refresh, saving (the backup) and the firm/period transition of the saved workbook. The windows
// that open are answered in turn (Windows.cs).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using static Windows;

internal static partial class Program
{
    private static void Reports(ExcelRibbon ribbon, Application excel, Workbook functions)
    {
        var control = new RibbonControl("btnNewReport");
        Workbook book = excel.Workbooks.Add();
        Worksheet sheet = book.ActiveSheet;
        Console.WriteLine("New report at A1: a table of the standard model of period 2023:");
        // Each Expect queues the answer for the next window of that name, so the answers are set
        // up before the Call that opens those windows. MainForm is answered twice here: before the
        // model is picked through the "..." button and after it.
        Expect("MainForm", f => { Find(f, "txtReportName").Text = "Satışlar 2023"; Press(f, "..."); });
        Expect("ModelsForm", f => PickModel(f, "treeListStdModels", "Satışlar", 0));
        Expect("MainForm", f => { ((ComboBox)Find(f, "cmbResultType")).SelectedIndex = 2; Press(f, "Tamam"); });
        Call(ribbon, "newTable", control);
        Console.WriteLine("New report at A10: a pivot with its chart and a region slicer, of the user model whose layout is rows by product:");
        // The new report is placed at the active cell, so the cell is chosen before the ribbon
        // call.
        sheet.Range["A10"].Activate();
        Expect("MainForm", f => { Press(f, "..."); });
        Expect("ModelsForm", f => PickModel(f, "treeListUserModels", "Ürün Satışları", -1));
        Expect("MainForm", f => { Fields(f).Rows[1]["SLICER"] = true; ((ComboBox)Find(f, "cmbResultType")).SelectedIndex = 1; Press(f, "Tamam"); });
        Call(ribbon, "newTable", control);
        Console.WriteLine("New report at F1: the total amount of the user model a stored procedure fills:");
        sheet.Range["F1"].Activate();
        Expect("MainForm", f => { Find(f, "txtReportName").Text = "Bölge Toplamı"; Press(f, "..."); });
        Expect("ModelsForm", f => PickModel(f, "treeListUserModels", "Bölge Özeti", -1));
        Expect("MainForm", f => { Fields(f).Rows[0]["SELECTED"] = false; ((ComboBox)Find(f, "cmbResultType")).SelectedIndex = 3; Press(f, "Tamam"); });
        Call(ribbon, "newTable", control);
        // Full recalculation makes formula results current before the sheet is printed.
        excel.CalculateFull();
        ShowSheet(sheet);
        Console.WriteLine($"  charts on the sheet: {sheet.ChartObjects().Count}");

        Console.WriteLine("Report list: hide the table, refresh it, list all, export, the user model of the total, edit the table's filter:");
        // A separate EditForm answer is queued for each step, each one following the message box
        // that the previous step raises.
        Expect("EditForm", f => { FocusReport(f, "Satışlar 2023"); Press(f, "btnHideInfo"); });
        Expect("MessageBox", f => Press(f, "Yes"));
        Expect("EditForm", f => { ShowSheet(sheet); Press(f, "btnRefresh"); });
        Expect("MessageBox", f => Press(f, "Yes"));
        Expect("EditForm", f =>
        {
            ShowSheet(sheet);
            var all = (CheckBox)Find(f, "chkAllReports");
            all.Checked = true;
            // The grid's row count is read twice: with the all-reports box checked and then with
            // it cleared, printing every workbook's reports and then this workbook's.
            Console.WriteLine($"  all reports: {((DataGridView)Find(f, "gridControlReports")).Rows.Count}");
            all.Checked = false;
            Console.WriteLine($"  this workbook's reports: {((DataGridView)Find(f, "gridControlReports")).Rows.Count}");
            Press(f, "btnExport");
            FocusReport(f, "Bölge Toplamı");
            ((dynamic)f.GetType().GetField("editFormMenuShowUserModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
        });
        Expect("UserModelsDesigner", f => { Console.WriteLine($"  user model: {Find(f, "txtName").Text} ({Find(f, "txtPhysicalName").Text}, {Find(f, "txtStoredProc").Text})"); Press(f, "Tamam"); });
        Expect("EditForm", f => { FocusReport(f, "Satışlar 2023"); Press(f, "btnOk"); });
        Expect("MainForm", f => { Find(f, "txtFilter").Text = "BOLGE = N'Ege'"; Press(f, "Tamam"); });
        Call(ribbon, "modifyTables", control);
        ShowSheet(sheet);

        Console.WriteLine("Hide all from the ribbon, then refresh (this page):");
        // The Yes answer is queued first because hideTables asks for confirmation during the call.
        Expect("MessageBox", f => Press(f, "Yes"));
        Call(ribbon, "hideTables", control);
        ShowSheet(sheet);
        Expect("MessageBox", f => Press(f, "Yes"));
        Expect("ApplyDialog", f => Press(f, "Tamam"));
        Call(ribbon, "refreshTables", control);
        ShowSheet(sheet);

        Console.WriteLine("Automatic refresh every 5 minutes; hidden again, the timed AutoRefresh run brings the rows back:");
        Expect("AutoRefreshSettings", f => { f.Controls.OfType<ComboBox>().Single().SelectedIndex = 1; Press(f, "Tamam"); });
        Call(ribbon, "showAutoRefreshSettings", control);
        Expect("MessageBox", f => Press(f, "Yes"));
        Call(ribbon, "hideTables", control);
        ShowSheet(sheet);
        Console.WriteLine("  AutoRefresh:");
        // Runs the AutoRefresh macro directly instead of waiting for the timer, so the rows hidden
        // just before come back at once.
        excel.Run("AutoRefresh");
        ShowSheet(sheet);

        // Eight characters of a new GUID make the folder name unique per run. The source and
        // target subfolders exist before the transition form asks for them.
        string folder = Path.Combine(Path.GetTempPath(), "navsmart-example-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        string source = Directory.CreateDirectory(Path.Combine(folder, "2023")).FullName, target = Directory.CreateDirectory(Path.Combine(folder, "2024")).FullName;
        // The workbook id is read before Close, since the book object cannot be used once the
        // workbook is closed.
        int workbookId = Convert.ToInt32(book.CustomDocumentProperties["ID"].Value);
        Console.WriteLine($"Save the workbook (id {workbookId}) as {Path.Combine(source, "Satislar.xlsx")}:");
        book.Close(true, Path.Combine(source, "Satislar.xlsx"));
        Range check = functions.ActiveSheet.Range["B1"];
        // The check runs as a formula in the functions workbook and counts the QDMBackup rows for
        // the saved workbook's id.
        check.Formula = $"=NORVINO_OKU(1,\"SELECT COUNT(*) FROM QDMBackup WHERE WorkbookId = {workbookId}\")";
        excel.CalculateFull();
        Console.WriteLine($"  backups of the workbook in the database: {check.Value2}");

        Console.WriteLine("Firm/period transition of the table to the standard model of period 2024:");
        Expect("ExcelFolderSelectionForm", f => { Find(f, "txtSourceFolder").Text = source; Find(f, "txtDestinationFolder").Text = target; Press(f, "Tamam"); });
        Expect("TermTransitionForm", f =>
        {
            var grid = (DataGridView)Find(f, "gridControlReportList");
            foreach (DataGridViewRow row in grid.Rows)
            {
                dynamic report = row.DataBoundItem;
                // Only the table report gets a new name, and its row is made current so the button
                // click below picks a model for it. Every other row has its status set to false so
                // that it is left out.
                if (report.REPORTNAME == "Satışlar 2023") { report.NEWREPORTNAME = "Satislar2024"; grid.CurrentCell = row.Cells["REPORTNAME"]; }
                else report.REPORTSTATUS = false;
            }
            ((RepositoryItemButtonEdit)((DevExpress.XtraGrid.GridControl)grid).RepositoryItems[0]).RaiseButtonClick(grid, null);
        });
        Expect("ModelsForm", f => PickModel(f, "treeListStdModels", "Satışlar", 1));
        Expect("TermTransitionForm", f => Press(f, "btnFirmTransition"));
        Expect("MessageBox", f => Press(f, "OK"));
        Expect("MessageBox", f => { Console.WriteLine("  message: " + MessageText(f)); Press(f, "OK"); });
        Expect("TermTransitionForm", f => f.Close());
        Call(ribbon, "firmTransition", control);
        while (Waiting > 0) System.Windows.Forms.Application.DoEvents();
        // The moved file is named after the new report name set in the grid, Satislar2024, not
        // after the source file.
        Workbook moved = excel.Workbooks.Open(Path.Combine(target, "Satislar2024.xlsx"));
        Console.WriteLine($"  {moved.Name}, workbook id {moved.CustomDocumentProperties["ID"].Value}:");
        ShowSheet(moved.ActiveSheet);
        moved.Close(false);

        Console.WriteLine("Report list of every workbook: erase the moved report:");
        // All reports are listed because the moved report belongs to another workbook and would
        // not appear under this one.
        Expect("EditForm", f => { ((CheckBox)Find(f, "chkAllReports")).Checked = true; FocusReport(f, "Satislar2024"); Press(f, "btnErase"); });
        Expect("MessageBox", f => Press(f, "OK"));
        Expect("MessageBox", f => { Console.WriteLine("  message: " + MessageText(f)); Press(f, "OK"); });
        Expect("EditForm", f => { Console.WriteLine($"  all reports left: {((DataGridView)Find(f, "gridControlReports")).Rows.Count}"); Press(f, "btnClose"); });
        Call(ribbon, "modifyTables", control);
        // Removes both temporary subfolders along with their files.
        Directory.Delete(folder, true);
    }

    /// <summary>Prints the sheet's filled rows (the first columns).</summary>
    private static void ShowSheet(Worksheet sheet, int columns = 6)
    {
        // Only the first 40 rows are scanned, so anything below them is never printed.
        for (int row = 1; row <= 40; row++)
        {
            // An empty cell gives a null Value2, which Convert.ToString turns into an empty
            // string, so the length test below needs no null check. A row with values only beyond
            // the given columns counts as empty.
            var values = Enumerable.Range(1, columns).Select(c => Convert.ToString((object)sheet.Cells[row, c].Value2)).ToList();
            if (values.Any(v => v.Length > 0)) Console.WriteLine($"  {row,2}: {string.Join(" | ", values)}");
        }
    }
}
