/*
 * Runs the settings window's SQL Server jobs against the server named in the settings file that
 * DbConfigHelper reads. The jobs are testing the connection, listing and adding pivot logins,
 * saving settings and creating the program's tables. Most tests create their own database with a
 * random name, so no test sees another's tables. TablesExist and the last test work through the
 * global AppGlobal.appDBInfo, so a helper call acts on whichever database was set there last.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using NavSmartLib;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;
using Xunit;

namespace NavSmartConfig.Tests
{
    /// <summary>
    /// The settings window's jobs on the SQL Server stand-in that test.sh starts and names in its
    /// settings file.
    /// </summary>
    public class SqlJobTests
    {
        /// <summary>
        /// Static fields initialise in declaration order, so the settings file is read once, before
        /// Server, User and Password copy from it.
        /// </summary>
        private static readonly DbConfigCls StandIn = DbConfigHelper.ReadDbConfig();
        private static readonly string Server = StandIn.SqlServerName;
        private static readonly string User = StandIn.UserName;
        private static readonly string Password = StandIn.Password;

        /// <summary>
        /// Only the server, the login and the database are set; every other setting keeps its
        /// default.
        /// </summary>
        private static DbConfigCls Config(string database) =>
            new DbConfigCls { SqlServerName = Server, DbName = database, UserName = User, Password = Password };

        /// <summary>
        /// A Guid in "N" form is 32 hex digits. Taking the first 12 after a leading T gives names
        /// such as T3f2a9c0b1d4e, which start with a letter and can stand unquoted in CREATE
        /// DATABASE.
        /// </summary>
        private static string NewDatabaseName() => "T" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>A database of the test's own on the server, as the ERP's database is there before the program runs.</summary>
        private static string CreateDatabase()
        {
            // The new database does not exist yet, so the connection goes to master to create it.
            var database = NewDatabaseName();
            using (var connection = new SqlConnection(DbConfigHelper.getConnStr(Config("master"))))
            using (var command = new SqlCommand("CREATE DATABASE " + database, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            return database;
        }

        private static bool TablesExist(string database)
        {
            // LogoMindNavigatorExists takes no database argument, so the global is pointed at this
            // database first, replacing whatever it held before.
            AppGlobal.appDBInfo = Config(database);
            return DbConfigHelper.LogoMindNavigatorExists();
        }

        /// <summary>Fills in the stand-in, the database and free web ports.</summary>
        private static void Fill(ConfigFormRun run, string database, string password = null)
        {
            run.Set("edtSqlServerName", Server);
            run.Set("edtUserName", User);
            // A null password means the server's own password from the settings file.
            run.Set("edtPassword", password ?? Password);
            run.Set("edtDbName", database);
            // Fresh free ports keep the web settings check made on save from failing on a port in
            // use.
            run.Set("edtPort", ConfigFormRun.FreePort().ToString());
            run.Set("edtErpBridgeServicePort", ConfigFormRun.FreePort().ToString());
        }

        [Fact]
        public void TestConnection_UnlocksThePages_AndReportsAWrongPassword()
        {
            using (var run = new ConfigFormRun())
            {
                Fill(run, CreateDatabase());
                run.Click("btnTest_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_ConnectionSucced"), run.LastMessage);
                Assert.True(run.Field<XtraTabPage>("xtraTabPage3").PageEnabled);
                Assert.True(run.Field<XtraTabPage>("xtraTabPage5").PageEnabled);

                run.Set("edtPassword", "wrong");
                run.Click("btnTest_Click");
                // StartsWith is used because the failure message carries further text after the
                // localised prefix.
                Assert.StartsWith(LocalizationHelper.localize("FrmDbCnfg_ConnectionFailed"), run.LastMessage);
            }
        }

        [Fact]
        public void PivotUser_ListsTheLogins_AndAddsANewOne()
        {
            using (var run = new ConfigFormRun())
            {
                Fill(run, CreateDatabase());
                var logins = run.Field<ComboBoxEdit>("cmbPivotUser");
                // Checking this box is what fills the combo with the server's logins and enables
                // it.
                run.Field<CheckEdit>("chkPivotUseDifferentUser").Checked = true;
                Assert.Contains(User, logins.Items.Cast<string>());
                Assert.True(logins.Enabled);

                var login = "pivot" + Guid.NewGuid().ToString("N").Substring(0, 6);
                // OnDialog runs when the form opens its add-user dialog: it enters the new login,
                // sets the password and presses Save, so the handler call below gets back a
                // created login.
                run.OnDialog = dialog =>
                {
                    dialog.Controls["edtUserName"].Text = login;
                    dialog.Controls["edtPassword"].Text = "Pivot1pw";
                    ((Button)dialog.Controls["btnSave"]).PerformClick();
                };
                // The add-new button is found by its Tag, and its handler is invoked directly with
                // the event args a press would raise.
                var addNew = logins.Properties.Buttons.Single(b => "ADDNEW".Equals(b.Tag));
                run.Invoke("comboBoxEdit1_Properties_ButtonClick", new ButtonPressedEventArgs(addNew));
                Assert.Contains(login, logins.Items.Cast<string>());
                Assert.Equal(login, logins.Text);
                Assert.Equal("Pivot1pw", run.Field<Control>("edtPivotPwd").Text);
            }
        }

        [Fact]
        public void Save_WritesTheSettingsFileTheNextStartReads_AndCreatesTheMissingTables()
        {
            using (var run = new ConfigFormRun())
            {
                var database = CreateDatabase();
                Fill(run, database);
                run.Set("edtWebUrl", "portal.local");
                run.Click("btnSave_Click");
                Assert.Empty(run.Messages);
                // A successful save closes and disposes the form.
                Assert.True(run.Form.IsDisposed);
                var saved = run.Saved();
                Assert.Equal(Server, saved.SqlServerName);
                Assert.Equal(database, saved.DbName);
                Assert.Equal("portal.local", saved.Address);
                Assert.True(TablesExist(database));

                // Opening a new run from the written settings shows the same database, which is
                // the round trip the next start makes.
                using (var next = new ConfigFormRun(saved))
                    Assert.Equal(database, next.Field<Control>("edtDbName").Text);
            }
        }

        [Fact]
        public void Save_WithCreateTables_RunsTheSchemaOnlyAfterConfirmation()
        {
            using (var run = new ConfigFormRun())
            {
                var database = CreateDatabase();
                Fill(run, database);
                run.Field<CheckEdit>("chkEdtCreateDbObj").Checked = true;
                // Answer is the reply given to the confirmation box. No must leave the database
                // without tables and keep the form open; Yes runs the schema.
                run.Answer = DialogResult.No;
                run.Click("btnSave_Click");
                Assert.False(TablesExist(database));
                Assert.False(run.Form.IsDisposed);

                run.Answer = DialogResult.Yes;
                run.Click("btnSave_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_TaskCompleted"), run.LastMessage);
                Assert.True(TablesExist(database));
            }
        }

        [Fact]
        public void Save_RefusesAWrongErpLogin_AndWritesNothing()
        {
            using (var run = new ConfigFormRun())
            {
                Fill(run, CreateDatabase());
                run.FillErp("wrong");
                run.Click("btnSave_Click");
                Assert.Equal(LocalizationHelper.localize("FrmDbCnfg_CheckWebSettingsInfo"), run.LastMessage);
                // Saved() returns null here, meaning no settings file was written.
                Assert.Null(run.Saved());
            }
        }

        [Fact]
        public void CreateMetaDbObjects_CreatesAMissingDatabase_AndRunsAgainOverExistingTables()
        {
            // This database is never created beforehand, so CreateMetaDbObjects must make it as
            // well as its tables. msg is passed as the assertion message so that a failure shows
            // its text.
            var database = NewDatabaseName();
            AppGlobal.appDBInfo = Config(database);
            string msg = string.Empty;
            Assert.False(DbConfigHelper.PerformaExists());

            Assert.True(DbConfigHelper.CreateMetaDbObjects(AppGlobal.getAppVersion(), new Version(0, 0, 0, 0), ref msg, false, true), msg);
            Assert.True(DbConfigHelper.PerformaExists());
            Assert.True(TablesExist(database));
            // A second run over the tables that now exist must also succeed.
            Assert.True(DbConfigHelper.CreateMetaDbObjects(AppGlobal.getAppVersion(), new Version(0, 0, 0, 0), ref msg, false, true), msg);
        }
    }
}
