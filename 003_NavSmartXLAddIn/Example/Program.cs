// Does Excel's part for the add-in on the in-memory Excel of stubs/Office: loads the add-in from
// its .dna file (AutoOpen shows the login window, as when a user starts Excel), reads the ribbon
// XML, asks the ribbon which controls are visible, calls ribbon callbacks by name and enters
// worksheet functions in cells. Where a window of the add-in waits for the user (the login), the
// example types the given answers into it. Start it with the ERP bridge and SQL Server stand-ins
// running and NAVSMART_CONFIG pointing at their settings; see the README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Timer = System.Windows.Forms.Timer;

internal static class Program
{
    private class RibbonUI : IRibbonUI
    {
        public void Invalidate() => Console.WriteLine("  (ribbon invalidated)");
    }

    private class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id) { Id = id; }

        public string Id { get; }
    }

    /// <summary>User name, password and companies to type into each login window, in turn.</summary>
    private static readonly Queue<string[]> Logins = new Queue<string[]>();

    [STAThread]
    private static int Main(string[] args)
    {
        string dna = args.Length > 0 ? args[0]
            : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "bin", "Debug", "net48", "NavSmartXLAddIn.dna");
        var typist = new Timer { Interval = 200 };
        typist.Tick += (s, e) => { AnswerLoginWindow(); AnswerWindows(); };
        typist.Start();

        Application excel = new Application();
        Logins.Enqueue(new[] { "admin", "wrong", "DORLEVEL" });
        Logins.Enqueue(new[] { "admin", "admin1", "DORLEVEL" });
        Console.WriteLine("Opening the add-in " + Path.GetFullPath(dna));
        XllAddIn xll = XllAddIn.Open(dna, excel);

        ExcelRibbon ribbon = xll.Ribbons.Single();
        XElement ui = XElement.Parse(ribbon.GetCustomUI("Microsoft.Excel.Workbook"));
        Console.WriteLine($"Ribbon: tab '{ui.Descendants().First(x => x.Name.LocalName == "tab").Attribute("label")?.Value}', groups "
            + string.Join(", ", ui.Descendants().Where(x => x.Name.LocalName == "group").Select(x => (string)x.Attribute("id"))));
        Call(ribbon, (string)ui.Attribute("onLoad"), new RibbonUI());
        ShowVisible(ribbon, ui);

        Workbook book = excel.Workbooks.Add();
        Worksheet sheet = book.ActiveSheet;
        var formulas = new[]
        {
            "=CARI_BAKIYE(\"120.001\",\"\",\"\",\"\",\"\",0,\"\",\"DORLEVEL\")",
            "=MUH_ALACTOP(\"600\",\"600.99\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"DORLEVEL\")",
            "=STOK_GIRMIK(\"ST001\",\"\",\"\",\"\",0,\"\",\"\",0,0,\"DORLEVEL\")",
            "=STOK_CIKMIK(\"ST001\",\"\",\"\",\"\",0,\"\",\"\",0,0,\"DORLEVEL\")"
        };
        for (int i = 0; i < formulas.Length; i++) sheet.Range["A" + (i + 1)].Formula = formulas[i];
        excel.CalculateFull();
        Console.WriteLine("Worksheet functions:");
        for (int i = 0; i < formulas.Length; i++) Console.WriteLine($"  A{i + 1} {formulas[i]} = {sheet.Range["A" + (i + 1)].Value2}");

        RunCommands(excel, ribbon);

        Console.WriteLine("Logout:");
        Call(ribbon, "showLogout", new RibbonControl("btnLogout"));
        ShowVisible(ribbon, ui);

        Console.WriteLine("Login through the ribbon as ayse:");
        Logins.Enqueue(new[] { "ayse", "ayse1", "DORLEVEL" });
        Call(ribbon, "showLogin", new RibbonControl("btnLogin"));
        ShowVisible(ribbon, ui);
        Call(ribbon, "showLogout", new RibbonControl("btnLogout"));

        xll.Close();
        typist.Stop();
        return 0;
    }

    /// <summary>The buttons the example presses in each window of the add-in, in turn, before it closes the window.</summary>
    private static readonly Dictionary<string, string[]> Presses = new Dictionary<string, string[]>
    {
        ["FunctionDialog"] = new[] { "btnOk" },
        ["LinkedServerBrowser"] = new[] { "btnAdd" },
        ["TasksBrowser"] = new[] { "btnAdd" },
        ["DatabaseBackupBrowser"] = new[] { "btnOpen" },
        ["WizardReportPage"] = new[] { "colPublish", "btnPublish" },
        ["WebReportBrowser"] = new[] { "btnDelete" },
    };

    private static readonly HashSet<Form> Answered = new HashSet<Form>();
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
                Descendants(form).OfType<Button>().First(b => new[] { "Save", "OK", "Yes" }.Contains(b.Text)).PerformClick();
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

    private static IEnumerable<Control> Descendants(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

    /// <summary>Writes a picture of the screen to the SCREENSHOTS folder, when it is set.</summary>
    private static void Screenshot(string name)
    {
        string folder = Environment.GetEnvironmentVariable("SCREENSHOTS");
        if (string.IsNullOrEmpty(folder)) return;
        System.Windows.Forms.Application.DoEvents();
        System.Diagnostics.Process.Start("/usr/bin/import", $"-window root \"{Path.Combine(folder, $"{++_shots:00}-{name}.png")}\"").WaitForExit();
    }

    /// <summary>Calls the ribbon callback of the given name, as Excel does for the ribbon XML's attributes.</summary>
    private static object Call(ExcelRibbon ribbon, string name, params object[] args)
    {
        Console.WriteLine($"  callback {name}");
        return ribbon.GetType().GetMethod(name).Invoke(ribbon, args);
    }

    /// <summary>Asks the getVisible callback about each control of the ribbon XML that has one.</summary>
    private static void ShowVisible(ExcelRibbon ribbon, XElement ui)
    {
        var visible = ui.Descendants().Where(x => x.Attribute("getVisible") != null)
            .Select(x => (string)x.Attribute("id"))
            .Where(id => (bool)ribbon.GetType().GetMethod("isButtonVisible").Invoke(ribbon, new object[] { new RibbonControl(id) }));
        Console.WriteLine("  visible: " + string.Join(", ", visible));
    }

    /// <summary>Types the next login into an open login window and presses OK; a refused login's message is printed.</summary>
    private static void AnswerLoginWindow()
    {
        Form login = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "NavigatorLogin" && f.Visible);
        if (login == null) return;
        Control Find(string name) => login.Controls.Find(name, true).Single();
        string message = Find("lblMessage").Text;
        if (message.Length > 0) Console.WriteLine("  login refused: " + message.Replace(Environment.NewLine, " "));
        if (Logins.Count == 0) { login.Close(); return; }
        string[] answer = Logins.Dequeue();
        Console.WriteLine($"  login window: {answer[0]} / {new string('*', answer[1].Length)} / {answer[2]}");
        Find("lblMessage").Text = string.Empty;
        Find("txtUserName").Text = answer[0];
        Find("txtPassword").Text = answer[1];
        Find("txtCompanies").Text = answer[2];
        ((Button)Find("btnOk")).PerformClick();
    }
}
