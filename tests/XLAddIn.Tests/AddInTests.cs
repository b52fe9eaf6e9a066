/*
 * Loads the add-in into an in-process Excel and checks its ribbon, login window, worksheet
 * functions and database backup of saved workbooks. RuleTests covers the ribbon schema, pivot
 * field classification and bridge process handling without opening Excel. Every AddInTests test
 * gets a fresh instance from xUnit, so the constructor runs each time and follows a fixed order.
 * It prepares the database, opens the add-in, takes its ribbon and only then creates the bridge
 * client. Dispose closes the add-in. Parallel runs are turned off because the tests read and
 * change static AppGlobal state such as appDBInfo and baseConnection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using NavigatorLibInternal;
using NavSmartLib;
using NavSmartLib.DbConfig;
using NavSmartXLAddIn;
using NavSmartXLAddIn.ExcelRibbonUi;
using Xunit;
using Application = Microsoft.Office.Interop.Excel.Application;
using Button = System.Windows.Forms.Button;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XLAddIn.Tests
{
    /// <summary>
    /// The add-in loaded into the in-memory Excel from its .dna file, working against the bridge
    /// and SQL Server stand-ins that test.sh starts and names in its settings file.
    /// </summary>
    public partial class AddInTests : IDisposable
    {
        /// <summary>
        /// A minimal ribbon control that carries only the id a callback is invoked for. Tests build
        /// one per call to ask about a button or to fire it.
        /// </summary>
        private class Control : IRibbonControl
        {
            public Control(string id) { Id = id; }

            public string Id { get; }
        }

        /// <summary>
        /// Each test instance owns its own Excel, so workbooks added by one test never reach
        /// another.
        /// </summary>
        private readonly Application _excel = new Application { UserControl = false };
        private readonly XllAddIn _xll;
        private readonly ExcelRibbonHelper _ribbon;

        /// <summary>
        /// The database must exist before XllAddIn.Open, and the bridge client is only initialized
        /// after the add-in is loaded.
        /// </summary>
        public AddInTests()
        {
            // The ERP's database is on the server before the add-in logs in to it.
            AppGlobal.appDBInfo = DbConfigHelper.ReadDbConfig();
            // The database is created only when the check reports it missing, so repeated runs
            // reuse the existing one.
            if (!DbConfigHelper.PerformaExists())
            {
                // The connection targets master because the catalog named in the settings may not
                // exist yet. Its name is taken from appDBInfo as read above.
                var master = new SqlConnectionStringBuilder(DbConfigHelper.getConnStr(AppGlobal.appDBInfo)) { InitialCatalog = "master" };
                using (var connection = new SqlConnection(master.ConnectionString))
                using (var command = new SqlCommand("CREATE DATABASE " + AppGlobal.appDBInfo.DbName, connection))
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            // The .dna file is resolved against the test output directory, not the working
            // directory.
            _xll = XllAddIn.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavSmartXLAddIn.dna"), _excel);
            // Single throws unless the add-in registers exactly one ribbon, and the cast requires
            // it to be an ExcelRibbonHelper.
            _ribbon = (ExcelRibbonHelper)_xll.Ribbons.Single();
            // The disconnection on close logs out through the bridge client, which only a login
            // creates (closing before any login throws).
            NaviWebUtils.InitializeBridgeServiceClient();
        }

        /// <summary>Excel closes: the add-in logs out and closes its connection.</summary>
        public void Dispose() => _xll.Close();

        /// <summary>
        /// Runs the add-in's login macro through Excel with the language and company fixed. The
        /// reply is a string starting with "TRUE;" or "FALSE;", for example "TRUE;1" for the admin.
        /// </summary>
        private string LoginViaAgent(string user, string password) => (string)_excel.Run("LoginViaAgent", user, password, "TRTR", "DORLEVEL");

        /// <summary>
        /// Asks the ribbon's getVisible callback about one button id, the same path Excel takes
        /// when it redraws the ribbon.
        /// </summary>
        private bool Visible(string id) => _ribbon.isButtonVisible(new Control(id));

        [Fact]
        public void LoadsIntoExcelWithARibbonWhoseCallbacksAllExist()
        {
            // Version 16 is the value that, per RuleTests, selects the 2009/07 custom UI schema.
            Assert.Equal(16, AppGlobal.ExcelVersion);
            Assert.Equal(Path.GetDirectoryName(ExcelDnaUtil.XllPath), NaviWebUtils.getXllDirectory());
            XElement ui = XElement.Parse(_ribbon.GetCustomUI("Microsoft.Excel.Workbook"));
            // Collects every callback name from onAction, getVisible and onLoad attributes
            // anywhere in the XML, de-duplicated, so one missing method fails the test.
            var callbacks = ui.DescendantsAndSelf().SelectMany(e => e.Attributes()).Where(a => new[] { "onAction", "getVisible", "onLoad" }.Contains(a.Name.LocalName)).Select(a => a.Value).Distinct();
            // GetMethod without binding flags finds only public methods, so each callback must be
            // public on ExcelRibbonHelper.
            Assert.All(callbacks, name => Assert.NotNull(typeof(ExcelRibbonHelper).GetMethod(name)));
            // Every image attribute must resolve through LoadImage to a non-null result.
            foreach (string image in ui.Descendants().Select(e => (string)e.Attribute("image")).Where(i => i != null))
                Assert.NotNull(_ribbon.LoadImage(image));
        }

        [Fact]
        public void LoginWindowRefusesAWrongPasswordAndLogsInWithTheRightOne()
        {
            // The login form is driven directly, as a user would fill it, without going through
            // the ribbon.
            using (var login = new NavigatorLogin())
            {
                login.Show();
                // Searches child controls recursively. Single fails the test if a name is missing
                // or appears twice.
                System.Windows.Forms.Control Find(string name) => login.Controls.Find(name, true).Single();
                Find("txtUserName").Text = "admin";
                Find("txtPassword").Text = "wrong";
                Find("txtCompanies").Text = "DORLEVEL";
                ((Button)Find("btnOk")).PerformClick();
                // A refused login shows a message and leaves baseConnection null, because the
                // connection is set only on success.
                Assert.NotEqual(string.Empty, Find("lblMessage").Text);
                Assert.Null(AppGlobal.baseConnection);

                Find("txtPassword").Text = "admin1";
                ((Button)Find("btnOk")).PerformClick();
                // The same open form accepts a retry after a failure.
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            // After the form closes, the login state, the base connection and the database check
            // all reflect the successful login.
            Assert.True(NaviWebUtils.checkUserLogin());
            Assert.NotNull(AppGlobal.baseConnection);
            Assert.True(DbConfigHelper.LogoMindNavigatorExists());
        }

        [Fact]
        public void RibbonFollowsTheUsersRightsAndLogout()
        {
            // Before any login only the login button shows.
            Assert.True(Visible("btnLogin"));
            Assert.False(Visible("btnNewReport"));

            // Logging in switches the ribbon: the login button hides and the admin sees both the
            // report and linked-database buttons.
            Assert.Equal("TRUE;1", LoginViaAgent("admin", "admin1"));
            Assert.False(Visible("btnLogin"));
            Assert.True(Visible("btnNewReport"));
            Assert.True(Visible("btnLinkedDB"));

            // The logout callback clears the login state, and the login button comes back.
            _ribbon.showLogout(new Control("btnLogout"));
            Assert.False(NaviWebUtils.checkUserLogin());
            Assert.True(Visible("btnLogin"));

            // The second user logs in but lacks the linked-database and web-publishing rights, so
            // those buttons stay hidden while new report shows.
            Assert.StartsWith("TRUE;", LoginViaAgent("ayse", "ayse1"));
            Assert.True(Visible("btnNewReport"));
            Assert.False(Visible("btnLinkedDB"));
            Assert.False(Visible("btnWebPublish"));
        }

        [Fact]
        public void WorksheetFunctionsAnswerTheErpsFigures()
        {
            // A failed login first proves that the later success is not left over from an earlier
            // state.
            Assert.StartsWith("FALSE;", LoginViaAgent("admin", "wrong"));
            Assert.StartsWith("TRUE;", LoginViaAgent("admin", "admin1"));
            Worksheet sheet = _excel.Workbooks.Add().ActiveSheet;
            // Every function takes the company as its last argument; empty strings and zeros leave
            // the other filters unset.
            sheet.Range["A1"].Formula = "=CARI_BAKIYE(\"120.001\",\"\",\"\",\"\",\"\",0,\"\",\"DORLEVEL\")";
            sheet.Range["A2"].Formula = "=MUH_ALACTOP(\"600\",\"600.99\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"DORLEVEL\")";
            sheet.Range["A3"].Formula = "=STOK_GIRMIK(\"ST001\",\"\",\"\",\"\",0,\"\",\"\",0,0,\"DORLEVEL\")";
            // CalculateFull forces the new formulas to evaluate before their values are read.
            _excel.CalculateFull();
            // The expected figures must match the ERP data on the server for these accounts and
            // this stock code.
            Assert.Equal(3150.5, Convert.ToDouble(sheet.Range["A1"].Value2));
            Assert.Equal(3750.5, Convert.ToDouble(sheet.Range["A2"].Value2));
            Assert.Equal(150.0, Convert.ToDouble(sheet.Range["A3"].Value2));
        }

        [Fact]
        public void SavingAReportWorkbookBacksItUpToTheDatabase()
        {
            Assert.StartsWith("TRUE;", LoginViaAgent("admin", "admin1"));
            // Turning this flag on makes saving a workbook write a copy into QDMBackup.
            AppGlobal.appDBInfo.SaveReportsOnDatabase = true;
            Workbook book = _excel.Workbooks.Add();
            // A random id between 1000 and int.MaxValue - 1 keeps this run's backup row apart from
            // rows left by earlier runs.
            int workbookId = new Random().Next(1000, int.MaxValue);
            new ExcelHelper().setWorkbookId(book, workbookId);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                // Closing with save is what triggers the backup. The file on disk is deleted
                // afterwards because only the database copy is checked.
                book.Close(true, path);
            }
            finally
            {
                File.Delete(path);
            }
            string errStr = string.Empty;
            // The "as byte[]" cast yields null when no row exists. file?.Length > 0 is then false,
            // and the assertion reports errStr.
            var file = AppGlobal.GetExecuteScalarResultFromBaseConnection("SELECT FileData FROM QDMBackup WHERE WorkbookId = @id", new[] { new SqlParameter("@id", workbookId) }, ref errStr) as byte[];
            Assert.True(file?.Length > 0, errStr);
        }
    }

    /// <summary>The rules the ribbon, the pivot layout and the bridge process rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void RibbonXmlTakesTheCustomUiSchemaOfTheExcelVersion()
        {
            // Version 16 gets the 2009/07 customUI namespace and version 12 the 2006/01 one.
            Assert.Equal("http://schemas.microsoft.com/office/2009/07/customui", XElement.Parse(new ExcelRibbonItems(16).GetRibbonItem()).Name.NamespaceName);
            Assert.Equal("http://schemas.microsoft.com/office/2006/01/customui", XElement.Parse(new ExcelRibbonItems(12).GetRibbonItem()).Name.NamespaceName);
        }

        [Fact]
        public void PivotFieldIsADataFieldWhenSaidOrOrientedToData()
        {
            // Builds a field in which only the orientation and the declared type vary.
            XMLPivotField Field(string orientation, XMLPivotFieldTypeEnum type) => new XMLPivotField("f", "F", "f", "Sum", orientation, "1", "true", null, null, null, type, null, null);
            // A field is a data field when its type says so or when its orientation is exactly
            // "Data". The lowercase "data" stays a plain field, so the comparison is
            // case-sensitive. A null orientation also stays a plain field.
            Assert.Equal(XMLPivotFieldTypeEnum.DataField, Field("Row", XMLPivotFieldTypeEnum.DataField).FieldType);
            Assert.Equal(XMLPivotFieldTypeEnum.DataField, Field("Data", XMLPivotFieldTypeEnum.Field).FieldType);
            Assert.Equal(XMLPivotFieldTypeEnum.Field, Field("data", XMLPivotFieldTypeEnum.Field).FieldType);
            Assert.Equal(XMLPivotFieldTypeEnum.Field, Field(null, XMLPivotFieldTypeEnum.Field).FieldType);
        }

        [Fact]
        public void BridgeThatCannotStartIsReportedAndNotTracked()
        {
            // The path sits under a random directory that does not exist, so nothing can be
            // started from it.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "ExtBridge.exe");
            // A start that fails returns false, is not reported as running, and killing it
            // afterwards does not throw.
            Assert.False(LBridgeUtil.ensureBridgeIsStarted(missing));
            Assert.False(LBridgeUtil.CheckBridgeProccessRunning(missing));
            LBridgeUtil.KillBridgeProccess(missing);
        }

        [Fact]
        public void KilledBridgeIsStartedAgain()
        {
            string bridge = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // A shell script that sleeps for 30 seconds, made executable, gives the bridge path a
            // real process that stays alive long enough to kill.
            File.WriteAllText(bridge, "#!/bin/sh\nexec sleep 30\n");
            System.Diagnostics.Process.Start("chmod", "+x " + bridge).WaitForExit();

            Assert.True(LBridgeUtil.ensureBridgeIsStarted(bridge));
            LBridgeUtil.KillBridgeProccess(bridge);
            // A second kill on a process that is already gone must not throw.
            LBridgeUtil.KillBridgeProccess(bridge);
            // After the kill, ensureBridgeIsStarted launches the process again and it is reported
            // as running.
            Assert.True(LBridgeUtil.ensureBridgeIsStarted(bridge));
            Assert.True(LBridgeUtil.CheckBridgeProccessRunning(bridge));
            LBridgeUtil.KillBridgeProccess(bridge);
        }
    }
}
