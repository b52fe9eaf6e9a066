// The ribbon's other commands, as the example calls them after the worksheet functions: each
// command's window is photographed and answered as a user would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;

internal static partial class Program
{
    /// <summary>The buttons the example presses in each window of the add-in, in turn, before it closes the window.</summary>
    private static readonly Dictionary<string, string[]> Presses = new Dictionary<string, string[]>
    {
        ["FunctionDialog"] = new[] { "btnOk" },
        ["LinkedServerBrowser"] = new[] { "btnAdd" },
        ["TasksBrowser"] = new[] { "btnAdd" },
        ["DatabaseBackupBrowser"] = new[] { "btnOpen" },
        ["WizardReportPage"] = new[] { "colPublish", "btnPublish" },
    };

    private static readonly HashSet<Form> Answered = new HashSet<Form>();
    // The report jobs before the commands answer their own windows (Windows.cs).
    private static bool _commandsRunning;
    private static int _shots;

    /// <summary>
    /// The ribbon's other commands (the admin's), each called by its callback's name; each window
    /// is photographed (SCREENSHOTS names the folder) and answered with the presses above. The
    /// report workbook (ID 4242, as the run data's report names it) is saved first, so that its
    /// backup is in the database for the backup list and web publishing.
    /// </summary>
    private static void RunCommands(Application excel, ExcelRibbon ribbon)
    {
        // An error of a window's event is printed; the window stays, to be answered and closed.
        System.Windows.Forms.Application.ThreadException += (s, e) => Console.WriteLine($"    raised {e.Exception.GetType().Name}: {e.Exception.Message}");
        Console.WriteLine("Ribbon commands:");
        _commandsRunning = true;
        Console.WriteLine("  active cell: " + excel.ActiveCell.Formula);
        Call(ribbon, "showFormula", new RibbonControl("btnInsertFunction"));
        while (System.Windows.Forms.Application.OpenForms.Cast<Form>().Any(f => f.Name == "FunctionDialog"))
            System.Windows.Forms.Application.DoEvents();
        Console.WriteLine("  active cell: " + excel.ActiveCell.Formula);
        string reportPath = Path.Combine(Path.GetTempPath(), "Rapor4242.xlsx");
        Workbook report = excel.Workbooks.Add();
        report.CustomDocumentProperties.Add("ID", false, 1, 4242);
        report.Close(true, reportPath);
        excel.Workbooks.Open(reportPath);
        foreach (var (callback, id) in new[] { ("showLinkedDB", "btnLinkedDB"), ("linkedTables", "btnLinkedTables"), ("showTasks", "btnTasks"),
            ("ShowDatabaseBackupList", "btnDatabaseBackup"), ("ShowWebPublish", "btnWebPublish"), ("ShowWebReportManagement", "btnWebReportManagement"),
            ("tuikNewForm", "menuBtnTuikNewForm"), ("tuikSendData", "menuBtnTuikSendData"), ("showAboutForm", "btnHelp"), ("showAdminGuide", "menuBtnAdminGuide"),
            ("showDBModels", "btnDBModels"), ("showUserModels", "btnUserModels") })
        {
            try
            {
                Call(ribbon, callback, new RibbonControl(id));
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"    raised {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
        Console.WriteLine("  workbooks: " + string.Join(", ", excel.Workbooks.Cast<Workbook>().Select(b => b.Name)));
        Console.WriteLine("Agent entry points:");
        Console.WriteLine("  LoginViaAgent(admin) = " + excel.Run("LoginViaAgent", "admin", "admin1", "TRTR", "DORLEVEL"));
        Console.WriteLine("  RefreshViaAgent(Rapor4242.xlsx) = " + excel.Run("RefreshViaAgent", reportPath));
    }

    /// <summary>Photographs each new window of the add-in, presses its buttons and closes it; answers a message box with OK or Yes, a save dialog with a file of the temporary folder.</summary>
    private static void AnswerWindows()
    {
        if (!_commandsRunning) return;
        foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible && !Answered.Contains(f) && f.Name != "NavigatorLogin").ToList())
        {
            Answered.Add(form);
            // Answered after the timer's turn, so that a message box the answer opens is answered in turn.
            form.BeginInvoke(new Action(() => Answer(form)));
        }
    }

    private static void Answer(Form form)
    {
        try
        {
            Control Find(string name) => form.Controls.Find(name, true).SingleOrDefault();
            if (!(form.Name.Length > 0 && form.GetType().Namespace != "System.Windows.Forms"))
            {
                string text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string;
                Console.WriteLine($"    message '{form.Text}': {text?.Replace(Environment.NewLine, " | ")}");
                Screenshot(form.Text);
                if (form.Text == "Save As")
                {
                    form.ActiveControl.Text = Path.Combine(Path.GetTempPath(), "TuikFormu.xlsx");
                    Console.WriteLine("      file name " + form.ActiveControl.Text);
                }
                Windows.All(form).OfType<Button>().First(b => new[] { "Save", "OK", "Yes" }.Contains(b.Text)).PerformClick();
                return;
            }
            Console.WriteLine($"    window {form.Name} '{form.Text}'");
            Screenshot(form.Name);
            Control grid = Find("gridControl");
            if (grid is DataGridView rows) Console.WriteLine($"      {rows.Rows.Count} rows" + (rows.Rows.Count > 0 ? ": " + string.Join(" | ", rows.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue)) : ""));
            foreach (string press in Presses.TryGetValue(form.Name, out var names) ? names : new string[0])
            {
                if (press.StartsWith("col") && grid is DataGridView checks && checks.Rows.Count > 0) { checks.Rows[0].Cells[press].Value = true; continue; }
                Console.WriteLine($"      press {press}");
                ((Button)Find(press)).PerformClick();
            }
            if (!form.IsDisposed && form.Visible)
            {
                Screenshot(form.Name);
                form.Close();
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"      raised {e.GetType().Name}: {e.Message}");
            form.Close();
        }
    }

    /// <summary>Writes a picture of the screen to the SCREENSHOTS folder, when it is set.</summary>
    private static void Screenshot(string name)
    {
        string folder = Environment.GetEnvironmentVariable("SCREENSHOTS");
        if (string.IsNullOrEmpty(folder)) return;
        System.Windows.Forms.Application.DoEvents();
        System.Diagnostics.Process.Start("/usr/bin/import", $"-window root \"{Path.Combine(folder, $"{++_shots:00}-{name}.png")}\"").WaitForExit();
    }
}
