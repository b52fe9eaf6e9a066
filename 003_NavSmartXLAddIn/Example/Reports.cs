// The report jobs of the add-in, done as a user does them in Excel: new reports (a table, a pivot
// with its chart, a total) through the report designer, the report list (hide, refresh, list all,
// export, the user model, edit, erase), refreshing and hiding from the ribbon, the automatic
// refresh, saving (the backup) and the firm/period transition of the saved workbook. Each window
// that opens is answered from the queue below; with EXAMPLE_SCREENSHOTS naming a folder, the
// screen is taken (/usr/bin/import) the first time each window opens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

internal static partial class Program
{
    /// <summary>The windows to answer, in turn: a form's name ("MessageBox" for a message box) and what the user does there.</summary>
    private static readonly Queue<(string Name, Action<Form> Answer)> Answers = new Queue<(string, Action<Form>)>();
    private static readonly HashSet<string> Shot = new HashSet<string>();
    private static Form _seen;

    private static void Expect(string name, Action<Form> answer) => Answers.Enqueue((name, answer));

    private static void Reports(ExcelRibbon ribbon, Application excel, Workbook functions)
    {
        var control = new RibbonControl("btnNewReport");
        Workbook book = excel.Workbooks.Add();
        Worksheet sheet = book.ActiveSheet;
        Console.WriteLine("New report at A1: a table of the standard model of period 2023:");
        Expect("MainForm", f => { Find(f, "txtReportName").Text = "Satışlar 2023"; Press(f, "..."); });
        Expect("ModelsForm", f => PickModel(f, "treeListStdModels", "Satışlar", 0));
        Expect("MainForm", f => { ((ComboBox)Find(f, "cmbResultType")).SelectedIndex = 2; Press(f, "Tamam"); });
        Call(ribbon, "newTable", control);
        Console.WriteLine("New report at A10: a pivot with its chart and a region slicer, of the user model whose layout is rows by product:");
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
        excel.CalculateFull();
        ShowSheet(sheet);
        Console.WriteLine($"  charts on the sheet: {sheet.ChartObjects().Count}");

        Console.WriteLine("Report list: hide the table, refresh it, list all, export, the user model of the total, edit the table's filter:");
        Expect("EditForm", f => { Focus(f, "Satışlar 2023"); Press(f, "btnHideInfo"); });
        Expect("MessageBox", f => Press(f, "Yes"));
        Expect("EditForm", f => { ShowSheet(sheet); Press(f, "btnRefresh"); });
        Expect("MessageBox", f => Press(f, "Yes"));
        Expect("EditForm", f =>
        {
            ShowSheet(sheet);
            var all = (CheckBox)Find(f, "chkAllReports");
            all.Checked = true;
            Console.WriteLine($"  all reports: {((DataGridView)Find(f, "gridControlReports")).Rows.Count}");
            all.Checked = false;
            Console.WriteLine($"  this workbook's reports: {((DataGridView)Find(f, "gridControlReports")).Rows.Count}");
            Press(f, "btnExport");
            Focus(f, "Bölge Toplamı");
            ((dynamic)f.GetType().GetField("editFormMenuShowUserModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
        });
        Expect("UserModelsDesigner", f => { Console.WriteLine($"  user model: {Find(f, "txtName").Text} ({Find(f, "txtPhysicalName").Text}, {Find(f, "txtStoredProc").Text})"); Press(f, "Tamam"); });
        Expect("EditForm", f => { Focus(f, "Satışlar 2023"); Press(f, "btnOk"); });
        Expect("MainForm", f => { Find(f, "txtFilter").Text = "BOLGE = N'Ege'"; Press(f, "Tamam"); });
        Call(ribbon, "modifyTables", control);
        ShowSheet(sheet);

        Console.WriteLine("Hide all from the ribbon, then refresh (this page):");
        Expect("MessageBox", f => Press(f, "Yes"));
        Call(ribbon, "hideTables", control);
        ShowSheet(sheet);
        Expect("MessageBox", f => Press(f, "Yes"));
        Expect("ApplyDialog", f => Press(f, "Tamam"));
        Call(ribbon, "refreshTables", control);
        ShowSheet(sheet);

        Console.WriteLine("Automatic refresh every 5 minutes; hidden again, the timed AutoRefresh run brings the rows back:");
        Expect("AutoRefreshSettings", f => { ((ComboBox)f.Controls.OfType<ComboBox>().Single()).SelectedIndex = 1; Press(f, "Tamam"); });
        Call(ribbon, "showAutoRefreshSettings", control);
        Expect("MessageBox", f => Press(f, "Yes"));
        Call(ribbon, "hideTables", control);
        ShowSheet(sheet);
        Console.WriteLine("  AutoRefresh:");
        excel.Run("AutoRefresh");
        ShowSheet(sheet);

        string folder = Path.Combine(Path.GetTempPath(), "navsmart-example-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        string source = Directory.CreateDirectory(Path.Combine(folder, "2023")).FullName, target = Directory.CreateDirectory(Path.Combine(folder, "2024")).FullName;
        int workbookId = Convert.ToInt32(book.CustomDocumentProperties["ID"].Value);
        Console.WriteLine($"Save the workbook (id {workbookId}) as {Path.Combine(source, "Satislar.xlsx")}:");
        book.Close(true, Path.Combine(source, "Satislar.xlsx"));
        Range check = functions.ActiveSheet.Range["B1"];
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
        while (Answers.Count > 0) System.Windows.Forms.Application.DoEvents();
        Workbook moved = excel.Workbooks.Open(Path.Combine(target, "Satislar2024.xlsx"));
        Console.WriteLine($"  {moved.Name}, workbook id {moved.CustomDocumentProperties["ID"].Value}:");
        ShowSheet(moved.ActiveSheet);
        moved.Close(false);

        Console.WriteLine("Report list of every workbook: erase the moved report:");
        Expect("EditForm", f => { ((CheckBox)Find(f, "chkAllReports")).Checked = true; Focus(f, "Satislar2024"); Press(f, "btnErase"); });
        Expect("MessageBox", f => Press(f, "OK"));
        Expect("MessageBox", f => { Console.WriteLine("  message: " + MessageText(f)); Press(f, "OK"); });
        Expect("EditForm", f => { Console.WriteLine($"  all reports left: {((DataGridView)Find(f, "gridControlReports")).Rows.Count}"); Press(f, "btnClose"); });
        Call(ribbon, "modifyTables", control);
        Directory.Delete(folder, true);
    }

    /// <summary>Answers the next window of the queue once it is open (after the ribbon callback's own code has returned to the window's loop).</summary>
    private static void AnswerWindow()
    {
        List<Form> open = System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
        string name = Answers.Count > 0 ? Answers.Peek().Name : null;
        Form message = open.LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
        if (message != null && name != "MessageBox")
        {
            Console.WriteLine("  unexpected message: " + MessageText(message));
            message.BeginInvoke(new Action(() => message.Controls.OfType<Button>().First().PerformClick()));
            return;
        }
        Form form = open.LastOrDefault(f => f.Name == name || name == "MessageBox" && f == message);
        if (form == null) return;
        if (form != _seen)
        {
            // A window that has just opened is answered at the next tick, once it is shown.
            _seen = form;
            return;
        }
        Action<Form> answer = Answers.Dequeue().Answer;
        string folder = Environment.GetEnvironmentVariable("EXAMPLE_SCREENSHOTS");
        if (!string.IsNullOrEmpty(folder) && name != "MessageBox" && Shot.Add(name))
        {
            form.Refresh();
            Process.Start("/usr/bin/import", $"-window root {Path.Combine(folder, name + ".png")}").WaitForExit();
        }
        form.BeginInvoke(answer, form);
    }

    /// <summary>The text of a message box (Mono's message box form keeps it in a field of its own).</summary>
    private static string MessageText(Form box) => box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) as string ?? box.Text;

    private static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();

    /// <summary>Presses the button of that name or text.</summary>
    private static void Press(Form form, string button) =>
        form.Controls.Find(button, true).OfType<Button>().Concat(All(form).OfType<Button>().Where(b => b.Text == button)).First().PerformClick();

    private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

    private static DataTable Fields(Form form) => (DataTable)((DataGridView)Find(form, "gridFields")).DataSource;

    /// <summary>Focuses the report list's row of that report name.</summary>
    private static void Focus(Form form, string reportName)
    {
        var grid = (DataGridView)Find(form, "gridControlReports");
        DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)((DataRowView)r.DataBoundItem)["REPORTNAME"] == reportName);
        grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
    }

    /// <summary>Clicks the model of that title in the models form's tree (the standard models of the period with that index; a period of -1 is the user models' tab).</summary>
    private static void PickModel(Form form, string tree, string title, int period)
    {
        ((TabControl)Find(form, "tabPaneStdModels")).SelectedIndex = period < 0 ? 0 : 1;
        if (period >= 0) ((ComboBox)Find(form, "cmbStdModelPeriod")).SelectedIndex = period;
        var view = (TreeView)Find(form, tree);
        view.Focus();
        view.SelectedNode = view.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == title);
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { EventArgs.Empty });
    }

    /// <summary>Prints the sheet's filled rows (the first columns).</summary>
    private static void ShowSheet(Worksheet sheet, int columns = 6)
    {
        for (int row = 1; row <= 40; row++)
        {
            var values = Enumerable.Range(1, columns).Select(c => Convert.ToString((object)sheet.Cells[row, c].Value2)).ToList();
            if (values.Any(v => v.Length > 0)) Console.WriteLine($"  {row,2}: {string.Join(" | ", values)}");
        }
    }
}
