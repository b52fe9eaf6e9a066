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
using System.Windows.Forms;
using System.Xml.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Timer = System.Windows.Forms.Timer;

internal static partial class Program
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
        typist.Tick += (s, e) => { AnswerLoginWindow(); Windows.Answer(); AnswerWindows(); };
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

        Reports(ribbon, excel, book);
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
