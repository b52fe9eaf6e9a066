/*
 * Exercises the ribbon's management commands on a loaded add-in. Each test opens the add-in and
 * logs in as the admin in the constructor, then closes it in Dispose. The commands covered are the
 * function dialog, linked servers, scheduled tasks, workbook backups and web report publishing.
 * Publishing runs against a portal process started on a free port with a copied settings file.
 * TigerLoginTests instead points NAVSMART_CONFIG at altered settings before opening the add-in and
 * restores them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using NavigatorLibInternal;
using NavSmartLib;
using NavSmartLib.Helper;
using NavSmartLib.Agent;
using NavSmartLib.DatabaseBackup;
using NavSmartLib.DbConfig;
using NavSmartLib.LinkedTables;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.HttpClients.Services;
using NavSmartLib.Shared.Models.Commands.Auth;
using NavSmartLib.WebReportWizard;
using NavSmartXLAddIn;
using Newtonsoft.Json.Linq;
using Xunit;
using Application = Microsoft.Office.Interop.Excel.Application;
using Button = System.Windows.Forms.Button;

namespace XLAddIn.Tests
{
    /// <summary>The ribbon's management, function, backup and web commands, on the add-in loaded and logged in as the admin.</summary>
    public class RibbonCommandTests : IDisposable
    {
        private readonly Application _excel = new Application { UserControl = false };
        private readonly XllAddIn _xll;

        public RibbonCommandTests()
        {
            _xll = XllAddIn.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavSmartXLAddIn.dna"), _excel);
            // Logs in through the library call directly rather than Excel.Run, with the companies
            // passed as an object array.
            Assert.StartsWith("TRUE;", FunctionHelperGeneral.LoginViaAgent("admin", "admin1", "TRTR", new object[] { "DORLEVEL" }));
        }

        public void Dispose() => _xll.Close();

        [Fact]
        public void FunctionDialogOpensOnTheCellsFunctionWithItsHelpAndWritesItBack()
        {
            // The new sheet's active cell A1 is where the dialog writes the formula back.
            Worksheet sheet = _excel.Workbooks.Add().ActiveSheet;
            string formula = "=CARI_BAKIYE(\"120.001\",\"\",\"\",\"\",\"\",0,\"\",\"DORLEVEL\")";
            using (var dialog = new FunctionDialog(formula))
            {
                dialog.Show();
                Control Find(string name) => dialog.Controls.Find(name, true).Single();
                // The help label shows the resource text registered under the function's name.
                Assert.Equal(EXTEND_T.ResHelper.getRes("CARI_BAKIYE"), Find("lblHelp").Text);
                var arguments = (DataGridView)Find("grdArguments");
                // The first grid column lists the argument names in declaration order.
                Assert.Equal(new[] { "carikod", "tarihbas", "tarihson", "vtarihbas", "vtarihson", "dovtur", "projekodu", "sirket" }, arguments.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                arguments.Rows[0].Cells[1].Value = "\"120.002\"";
                // Emptying the sixth value leaves that argument as it was: the result keeps its 0.
                arguments.Rows[5].Cells[1].Value = string.Empty;
                ((Button)Find("btnOk")).PerformClick();
            }
            Assert.Equal("=CARI_BAKIYE(\"120.002\",\"\",\"\",\"\",\"\",0,\"\",\"DORLEVEL\")", sheet.Range["A1"].Formula);
        }

        [Fact]
        public void LinkedServerToTheErpDatabaseListsItsTablesUntilDropped()
        {
            var helper = new LinkedServerHelper();
            // An eight-hex-digit random suffix keeps the linked server name from clashing with
            // earlier runs.
            string name = "LNK" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The linked server points back at the add-in's own server and catalog.
            var field = new DbFields { dbName = name, dbDataSource = AppGlobal.appDBInfo.SqlServerName, dbCat = AppGlobal.appDBInfo.DbName, dbProviderName = LinkedServerHelper.getProviderName(2) };
            Assert.True(helper.createLinkedServer(field, new DBLoginInfo { userName = "sa", password = AppGlobal.appDBInfo.Password }));
            // Creating the same name a second time, with an empty login, fails.
            Assert.False(helper.createLinkedServer(field, new DBLoginInfo()));
            string errStr = string.Empty;
            Assert.Contains(name, helper.getLinkedServers(ref errStr).Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            // Through the linked server, the catalog's tables include QDM_XLSMART.
            Assert.Contains("QDM_XLSMART", helper.getLinkedTables(name, ref errStr).Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]));
            Assert.True(helper.dropLinkedServer(name, ref errStr), errStr);
            Assert.DoesNotContain(name, helper.getLinkedServers(ref errStr).Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            // Dropping a name that is already gone returns false.
            Assert.False(helper.dropLinkedServer(name, ref errStr));
        }

        [Fact]
        public void TasksAreAddedAndDeleted()
        {
            var helper = new TasksHelper(AppGlobal.baseConnectionString);
            string errStr = string.Empty;
            // A random file name lets Single find exactly this task among existing ones.
            string file = "/data/" + Guid.NewGuid().ToString("N") + ".xlsx";
            Assert.True(helper.addTask("Rapor", file, 60, ref errStr), errStr);
            DataRow task = helper.getTasks(ref errStr).Rows.Cast<DataRow>().Single(r => (string)r["FILENAME"] == file);
            Assert.Equal(60, task["PERIODMIN"]);
            Assert.True(helper.deleteTask(Convert.ToInt32(task["ID"]), ref errStr));
            Assert.DoesNotContain(file, helper.getTasks(ref errStr).Rows.Cast<DataRow>().Select(r => (string)r["FILENAME"]));
        }

        [Fact]
        public void SavedWorkbooksBackupOpensInExcelAndIsDeleted()
        {
            // With database saving on, closing the workbook with save stores a backup under its
            // workbook id.
            AppGlobal.appDBInfo.SaveReportsOnDatabase = true;
            Workbook book = _excel.Workbooks.Add();
            int workbookId = new Random().Next(1000, int.MaxValue);
            new ExcelHelper().setWorkbookId(book, workbookId);
            ((Worksheet)book.ActiveSheet).Range["B2"].Value = "yedek";
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            book.Close(true, path);
            File.Delete(path);
            var helper = new DatabaseBackupHelper();
            int id = helper.GetDatabaseBackupFromDatabase(workbookId).Id;
            // Opening the backup makes it the active workbook, so B2 is read from there.
            helper.OpenBackup(id);
            Assert.Equal("yedek", ((Worksheet)_excel.ActiveWorkbook.ActiveSheet).Range["B2"].Value2);
            helper.DeleteBackup(id);
            // After deletion the lookup returns null, and opening the deleted id throws
            // InvalidOperationException.
            Assert.Null(helper.GetDatabaseBackupFromDatabase(workbookId));
            Assert.Throws<InvalidOperationException>(() => helper.OpenBackup(id));
        }

        /// <summary>
        /// The portal (001) on a free port of this machine, over the same settings and stand-ins: the published report
        /// of a workbook gets its first refresh from its query and its fields as filter fields.
        /// </summary>
        [Fact]
        public void WorkbooksReportIsPublishedOnThePortalRefreshedListedAndDeleted()
        {
            // Goes five directory levels up from the test output folder to reach the folder that
            // holds TelleRel.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
            // Binding port 0 lets the system pick a free port. The listener is stopped right away
            // so the portal can bind it.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string settings = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            // The current settings are copied with only Port replaced, and the portal reads the
            // copy through NAVSMART_CONFIG.
            JObject json = JObject.Parse(File.ReadAllText(DbConfigCls.FilePath));
            json["Port"] = port;
            File.WriteAllText(settings, json.ToString());
            string errStr = string.Empty;
            int workbookId = new Random().Next(1000, int.MaxValue);
            // Inserts a PIVOT report row with its query and two bracketed columns, keyed through
            // the ID of the row just inserted for this workbook id.
            AppGlobal.ExecuteNonQueryFromBaseConnection("INSERT INTO QDM_XLSMART (WORKBOOKID, REPORTNAME, REPORTTYPE, SHEET, MODELTYPE, REPORTSQL) " +
                "VALUES (@id, @name, @type, N'Sheet1', 0, N'SELECT Name AS Firma, Title AS Unvan FROM NavigatorFirm ORDER BY Id'); " +
                "INSERT INTO QDMXlSmartColumn (ReportId, Name) SELECT ID, N'[Firma]' FROM QDM_XLSMART WHERE WORKBOOKID = @id; " +
                "INSERT INTO QDMXlSmartColumn (ReportId, Name) SELECT ID, N'[Unvan]' FROM QDM_XLSMART WHERE WORKBOOKID = @id",
                new[] { new SqlParameter("@id", workbookId), new SqlParameter("@name", "Pivot " + workbookId), new SqlParameter("@type", (int)ResultTypeOptions.PIVOT) }, ref errStr);
            // The portal's built dll is run with dotnet from its project folder.
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(root, "TelleRel", "bin", "Debug", "net10.0", "TelleRel.dll") + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Path.Combine(root, "TelleRel")
            };
            start.EnvironmentVariables["NAVSMART_CONFIG"] = settings;
            using (Process portal = Process.Start(start))
            {
                // Redirected output is read asynchronously and discarded, so a full pipe cannot
                // block the portal.
                portal.OutputDataReceived += (s, e) => { };
                portal.BeginOutputReadLine();
                try
                {
                    // The port is set before WizardReportHelper is created, so the helper talks to
                    // this portal.
                    AppGlobal.appDBInfo.Port = port;
                    using (var helper = new WizardReportHelper())
                    {
                        // Waits up to 150 × 200 ms, about 30 seconds, for the service to answer.
                        for (int i = 0; i < 150 && !helper.CheckService(); i++) Thread.Sleep(200);
                        Assert.True(helper.CheckService());
                        WizardReportItem item = helper.GetReportContainer(workbookId).Items.Single();
                        Assert.Equal(NavSmartLib.Shared.Enums.NavObjectType.PivotTable, item.ObjectType);
                        var created = helper.PublishReport(workbookId, item, 1, item.ReportName);
                        Assert.True(created.Succeeded, created.Message);
                        // Publishing the same report a second time does not succeed.
                        Assert.False(helper.PublishReport(workbookId, item, 1, item.ReportName).Succeeded);
                        var listed = helper.GetWebReports().Data.Single(r => r.Id == created.Data);
                        Assert.Equal(item.ReportName, listed.Name);
                        // Polls up to 300 × 200 ms, about 60 seconds, until the first refresh
                        // marks the report "Güncel".
                        for (int i = 0; i < 300 && listed.DataStatusType != "Güncel"; i++, Thread.Sleep(200))
                            listed = helper.GetWebReports().Data.Single(r => r.Id == created.Data);
                        Assert.Equal("Güncel", listed.DataStatusType);

                        // A separate client with its own admin token reads the published data the
                        // way the portal's users do.
                        var client = new NavClient(new HttpClient(), "http://127.0.0.1:" + port);
                        client.AuthenticationToken = AsyncHelper.RunSync(() => new AuthenticationService(client).GetAccessTokenAsync(
                            new GenerateTokenCommand { Username = "admin", Password = "admin1", Companies = new[] { "DORLEVEL" }, Language = "TRTR" })).Data.AccessToken;
                        var reports = new WebReportService(client);
                        // Asks for the first page of up to 50 rows. Each row comes back as a
                        // dictionary keyed by column name.
                        var rows = AsyncHelper.RunSync(() => reports.GetWebReportDataAsync(created.Data, 1, 50, false, null, null)).Data.Items.Cast<IDictionary<string, object>>();
                        Assert.Equal(new[] { "DORLEVEL Dorlevel Ticaret A.Ş.", "DORLEVEL2 Dorlevel Sanayi A.Ş." }, rows.Select(r => r["Firma"] + " " + r["Unvan"]));
                        // The filter fields are the report's columns without their brackets.
                        Assert.Equal(new[] { "Firma", "Unvan" }, AsyncHelper.RunSync(() => reports.GetWebReportFilterAsync(created.Data)).Data.Select(f => f.FieldName));
                        Assert.True(helper.DeleteWebReport(created.Data).Succeeded);
                        Assert.DoesNotContain(helper.GetWebReports().Data, r => r.Id == created.Data);
                    }
                }
                finally
                {
                    // The portal is killed and awaited before its settings file is removed.
                    portal.Kill();
                    portal.WaitForExit();
                    File.Delete(settings);
                }
            }
        }
    }

    /// <summary>The login window with settings that name the Tiger ERP, whose pipe server (test.sh's stand-in) holds no licence.</summary>
    public class TigerLoginTests
    {
        [Fact]
        public void TigerLoginIsRefusedForWantOfLicensedUsers()
        {
            // The original settings path is kept so the finally block can restore it for other
            // tests.
            string saved = Environment.GetEnvironmentVariable("NAVSMART_CONFIG");
            string settings = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
            JObject json = JObject.Parse(File.ReadAllText(saved));
            // Only the ERP type changes in the copied settings.
            json["ErpType"] = (int)NavSmartLib.Shared.Enums.ErpType.Tiger;
            File.WriteAllText(settings, json.ToString());
            // The variable must be set before the add-in opens so that it reads the altered
            // settings.
            Environment.SetEnvironmentVariable("NAVSMART_CONFIG", settings);
            XllAddIn xll = XllAddIn.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavSmartXLAddIn.dna"), new Application { UserControl = false });
            try
            {
                using (var login = new NavigatorLogin())
                {
                    login.Show();
                    Control Find(string name) => login.Controls.Find(name, true).Single();
                    Find("txtUserName").Text = "admin";
                    Find("txtPassword").Text = "wrong";
                    ((Button)Find("btnOk")).PerformClick();
                    // A wrong password gets the ordinary credentials message.
                    Assert.Equal("Kullanıcı adı ya da şifre hatalı.", Find("lblMessage").Text);
                    Find("txtPassword").Text = "admin1";
                    ((Button)Find("btnOk")).PerformClick();
                    // The right password is still refused, with a message that starts with the
                    // user-count text and ends with a licence count of 0.
                    Assert.StartsWith(NavSmartLib.Helper.LocalizationHelper.localize("NavigatorLogin_UserCountNotEnough"), Find("lblMessage").Text);
                    Assert.EndsWith("License Count : 0", Find("lblMessage").Text);
                    Assert.NotEqual(DialogResult.OK, login.DialogResult);
                }
                // The refusal leaves the licence flag false and no base connection.
                Assert.False(AppGlobal.ErpInfo.licExist);
                Assert.Null(AppGlobal.baseConnection);
            }
            finally
            {
                Environment.SetEnvironmentVariable("NAVSMART_CONFIG", saved);
                File.Delete(settings);
                // The bridge client is recreated before Close, in the same way the AddInTests
                // constructor prepares it.
                NaviWebUtils.InitializeBridgeServiceClient();
                xll.Close();
            }
        }
    }
}
