/*
 * Backs the connection-settings dialog. It loads a saved configuration into the editors, lets the
 * user test the SQL Server connection, the web host settings and the Dorlevel service login, and
 * writes everything back. ConvertEditorValuesToCls is the one place that turns editor contents
 * into a DbConfigCls, and the test, save, pivot-user and add-user paths all go through it. Tabs 2,
 * 3 and 5 start disabled and are enabled either by a successful connection test or by loading an
 * existing configuration. Saving runs the database test, then web and ERP validation, then the
 * write, and only then the optional table creation or update step before closing.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using NavSmartLib;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;
using NavSmartLib.Shared;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.HttpClients.Erp.Dorlevel;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.ErpRestModels.Dorlevel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace NavSmartConfig
{
    public partial class frmDbCnfg : XtraForm
    {       
        public frmDbCnfg()
        {
            this.InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds a configuration from the current editor contents without validating it; callers
        /// decide whether to test or save it. Pivot credentials are copied only when the pivot
        /// check box is ticked; otherwise they stay false and empty.
        /// </summary>
        private DbConfigCls ConvertEditorValuesToCls()
        {   
            DbConfigCls ret = new DbConfigCls()
            {
                SqlServerName = edtSqlServerName.Text,
                DbName = edtDbName.Text,
                UserName = edtUserName.Text,
                Password = edtPassword.Text,
                PivotUseDifferentUser = false,
                PivotSqlUser = String.Empty,
                PivotSqlPwd = String.Empty
            };
             
            if (chkPivotUseDifferentUser.Checked)
            {
                ret.PivotUseDifferentUser = true;
                ret.PivotSqlUser = cmbPivotUser.Text;
                ret.PivotSqlPwd = edtPivotPwd.Text;
            }
            ret.SaveReportsOnDatabase = chkSaveReportsOnDatabase.Checked;
            ret.AutoSyncBackupProcess = chkAutoSyncBackupProcess.Checked;

            ret.IsHttps = radioBtnHttps.Checked;
            // A port of 0 falls back to 5100 and a bridge port of 0 to 5101, so "0" becomes 5100
            // while "8080" stays 8080. Text that is not a number makes Convert.ToInt32 throw, and
            // the exception goes to the caller.
            ret.Port = Convert.ToInt32(edtPort.Text) == 0 ? 5100 : Convert.ToInt32(edtPort.Text);
            ret.ErpBridgeServicePort = Convert.ToInt32(edtErpBridgeServicePort.Text) == 0 ? 5101 : Convert.ToInt32(edtErpBridgeServicePort.Text); ;
            ret.Address = edtWebUrl.Text;
            ret.Thumbprint = edtThumbprint.Text;

            // The ERP type is always saved as Dorlevel, whatever was read at load.
            ret.ErpType = ErpType.Dorlevel;
            ret.ErpRestServiceAddress = edtDorlevelServiceAddress.Text;
            ret.ErpUsername = edtDorlevelUsername.Text;
            ret.ErpPassword = edtDorlevelPassword.Text;
            ret.ErpDatabaseName = edtDorlevelDatabaseName.Text;
            ret.ErpDatabaseUser = edtDorlevelDatabaseUser.Text;
            ret.ErpDatabasePassword = edtDorlevelDatabasePassword.Text;
            // The branch code editor feeds ErpFirmNumber; blank or whitespace text gives 0 instead
            // of a conversion exception.
            ret.ErpFirmNumber = string.IsNullOrWhiteSpace(edtDorlevelBranchCode.Text) ? 0 : Convert.ToInt32(edtDorlevelBranchCode.Text);

            return ret;
        }

        /// <summary>
        /// Tests the connection with the values as typed, without saving. On success it unlocks the
        /// settings tabs that need a working database; page 4 is left alone because it stays
        /// hidden.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            DbConfigCls dbConfigCls = ConvertEditorValuesToCls();
            string msg = string.Empty;
            if (DbConfigHelper.TestDbConnection(dbConfigCls, ref msg))
            {
                AppGlobal.ShowInfo(LocalizationHelper.localize("FrmDbCnfg_ConnectionSucced"));
                this.xtraTabPage2.PageEnabled = true;
                this.xtraTabPage3.PageEnabled = true;
                this.xtraTabPage5.PageEnabled = true;
            }
            else
                AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_ConnectionFailed") + " {0}{1}", Environment.NewLine, msg));
        }

        /// <summary>
        /// Saves only after every check passes, in this order: database connection, web settings
        /// and ERP login, the write itself, then reconnection and the schema step. Each failing
        /// check shows an error and returns, so the dialog stays open with the user's edits intact.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The library is initialised before the connection test and again after the write, at
            // the reconnection step below.
            AppGlobal.initTaltarexLib(Path.GetDirectoryName(Application.ExecutablePath));
            DbConfigCls dbConfigCls = this.ConvertEditorValuesToCls();            
            string msg = string.Empty;

            if(!DbConfigHelper.TestDbConnection(dbConfigCls, ref msg))
            {
                AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_ConnectionFailed") + " {0}{1}", Environment.NewLine, msg));
                return;
            }

            // Both validations catch their own exceptions and return false, so the user sees one
            // generic message here rather than the specific reason. The Kontrol Et buttons on each
            // tab run the same checks separately.
            if (!ValidateWebSettings() || !ValidateErpSettings())
            {
                AppGlobal.ShowError(LocalizationHelper.localize("FrmDbCnfg_CheckWebSettingsInfo"));
                return;
            }                

            if (!DbConfigHelper.SaveDbConfig(dbConfigCls, ref msg))
            {
                AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_RecordSucced") + " {0}{1}", Environment.NewLine, msg));
                return;
            }
            // The result of these two calls decides whether the schema step runs. If either fails,
            // the error is shown and the form stays open, although the configuration has already
            // been written.
            if (AppGlobal.initTaltarexLib(Path.GetDirectoryName(Application.ExecutablePath)) && AppGlobal.prepareBaseConnection(ref msg))
            {
                // TABLOLARI OLUŞTURMA İSTENDİ İSE ÖNCE EK UYARI SONRA OLUŞTUR
                if (chkEdtCreateDbObj.Checked)
                {
                    // Creating tables needs an explicit yes. Answering no returns without closing,
                    // even though the configuration is already saved.
                    var ynres = AppGlobal.ConfirmYn(LocalizationHelper.localize("FrmDbCnfg_ConfirmToCreateTable") + Environment.NewLine +
                                                    LocalizationHelper.localize("FrmDbCnfg_AttentionReportWillErase"));

                    if(ynres)
                    {
                        bool okResult = false;
                        try
                        {
                            SplashScreenManager.ShowForm(typeof(WaitForm1), true, true);
                            okResult = DbConfigHelper.CreateMetaDbObjects(AppGlobal.getAppVersion(),
                                                                            new System.Version(0, 0, 0, 0),
                                                                            ref msg, false, true);
                            SplashScreenManager.CloseForm();
                        }
                        catch (Exception ex)
                        {
                            SplashScreenManager.CloseForm();
                            string s = ex.Message;
                            AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_TableCreationError") + " {0}{1}",
                                                            Environment.NewLine, s));
                        }
                        // If the call threw, okResult is still false. The user then sees the
                        // exception message followed by msg, and the dialog stays open.
                        if (okResult)
                            AppGlobal.ShowInfo(LocalizationHelper.localize("FrmDbCnfg_TaskCompleted"));
                        else
                        {
                            AppGlobal.ShowError(msg);
                            return;
                        }
                    }
                    else
                        return;
                }
                else
                {
                    // TABLOLARI GÜNCELLEME KONTROLÜ YAP
                    if (DbConfigHelper.PerformaExists() && (!DbConfigHelper.LogoMindNavigatorExists()))
                    {
                        // The update runs only when PerformaExists is true and
                        // LogoMindNavigatorExists is false. Otherwise nothing is done to the
                        // schema and the form closes.
                        try
                        {
                            SplashScreenManager.ShowForm(typeof(WaitForm1), true, true);
                            // Moves from the version returned by getDBVersion to the application
                            // version.
                            bool okResult = DbConfigHelper.CreateMetaDbObjects(AppGlobal.getAppVersion(), AppGlobal.getDBVersion(),
                                                                                ref msg, true, false);
                            SplashScreenManager.CloseForm();
                            if (!okResult)
                            {
                                AppGlobal.ShowError(msg);
                                return; 
                            }
                        }
                        catch (Exception ex)
                        {
                            // Unlike the creation branch, an exception here is shown and execution
                            // then falls through to Close, so the dialog closes after the error.
                            SplashScreenManager.CloseForm();
                            string s = ex.Message;
                            AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_TableCreationError") + " {0}{1}",
                                                Environment.NewLine, s));
                        }
                    }
                }
                // Reached after a successful creation, after an update attempt, or when no schema
                // work is needed.
                this.Close();
            }
            else
                AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_RecordSucced") + " {0}{1}", Environment.NewLine, msg));
        }

        /// <summary>
        /// Enables or disables the pivot user and password editors together with their labels; the
        /// check box itself stays enabled.
        /// </summary>
        private void SwitchPivotFields(bool enabled)
        {
            lblPivotUser.Enabled = enabled;
            cmbPivotUser.Enabled = enabled;
            lblPivotPwd1.Enabled = enabled;
            edtPivotPwd.Enabled = enabled;
        }

        /// <summary>
        /// Fills the dialog from the saved configuration. Fixed defaults are set first, so with no
        /// saved configuration the dialog opens with them and with pages 2 and 3 still disabled
        /// until a connection test succeeds.
        /// </summary>
        private void frmDbCnfg_Load(object sender, EventArgs e)
        {
            try
            {
                LocalizationHelper.localizeForm(this);
                AppGlobal.initTaltarexLib(Path.GetDirectoryName(Application.ExecutablePath));

                this.SwitchPivotFields(false);
                // The database name is fixed to DORLEVEL and cannot be edited, but a saved
                // configuration overwrites the text below.
                this.edtDbName.Text = "DORLEVEL";
                this.edtDbName.Enabled = false;

                // Page 4 is always hidden. The Dorlevel fields on page 5 are the only ERP settings
                // read and saved.
                this.xtraTabPage4.PageVisible = false;
                this.xtraTabPage5.PageVisible = true;

                // A null result ends loading here, leaving page 5 visible but disabled, as set in
                // the designer.
                DbConfigCls dbConfig = DbConfigHelper.ReadDbConfig();

                if (dbConfig == null)
                    return;
                // This assignment changes only the in-memory copy; nothing below reads ErpType.
                dbConfig.ErpType = ErpType.Dorlevel;
                this.xtraTabPage5.PageEnabled = true;

                edtSqlServerName.Text = dbConfig.SqlServerName;
                edtDbName.Text = dbConfig.DbName;
                edtUserName.Text = dbConfig.UserName;
                edtPassword.Text = dbConfig.Password;
                // Setting Checked to true raises chkPivotUseDifferentUser_CheckedChanged. That
                // handler tests the connection with the fields filled just above and loads the
                // login list before the saved user is put into the combo. If that test fails, the
                // handler unticks the box and the saved pivot credentials are not shown.
                chkPivotUseDifferentUser.Checked = dbConfig.PivotUseDifferentUser;
                if (chkPivotUseDifferentUser.Checked)
                {
                    cmbPivotUser.Text = dbConfig.PivotSqlUser;
                    edtPivotPwd.Text = dbConfig.PivotSqlPwd;
                }
                xtraTabPage2.PageEnabled = true;
                chkSaveReportsOnDatabase.Checked = dbConfig.SaveReportsOnDatabase;
                chkAutoSyncBackupProcess.Checked = dbConfig.AutoSyncBackupProcess;

                xtraTabPage3.PageEnabled = true;
                radioBtnHttp.Checked = !dbConfig.IsHttps;
                radioBtnHttps.Checked = dbConfig.IsHttps;
                // The scheme text is set directly here as well as by the radio handlers, because
                // with the designer default of http no handler fires when the value does not
                // change.
                edtUrlSchema.Text = dbConfig.IsHttps ? "https://" : "http://";
                edtWebUrl.Text = dbConfig.Address;
                edtPort.Text = dbConfig.Port.ToString();
                edtErpBridgeServicePort.Text = dbConfig.ErpBridgeServicePort.ToString();
                edtThumbprint.Text = dbConfig.Thumbprint;

                edtDorlevelBranchCode.Text = dbConfig.ErpFirmNumber.ToString();
                edtDorlevelServiceAddress.Text = dbConfig.ErpRestServiceAddress;
                edtDorlevelUsername.Text = dbConfig.ErpUsername;
                edtDorlevelPassword.Text = dbConfig.ErpPassword;
                edtDorlevelDatabaseName.Text = dbConfig.ErpDatabaseName;
                edtDorlevelDatabaseUser.Text = dbConfig.ErpDatabaseUser;
                edtDorlevelDatabasePassword.Text = dbConfig.ErpDatabasePassword; 
                // The certificate lookup comes last. It throws under https when the thumbprint is
                // empty or unknown, and the catch below then shows the message after every other
                // field has already been filled.
                this.ReadCertificate(edtThumbprint.Text);
            }
            catch (Exception ex)
            {
                AppGlobal.ShowError(ex.Message);
            }
            
        }

        /// <summary>
        /// When ticked, reloads the combo with server logins after a fresh connection test; when
        /// unticked, just disables the pivot editors. A failed test unticks the box, which
        /// re-enters this handler and disables the fields, so the return skips the final call.
        /// </summary>
        private void chkPivotUseDifferentUser_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPivotUseDifferentUser.Checked)
            {
                cmbPivotUser.Properties.Items.Clear();

                DbConfigCls dbConfigCls = ConvertEditorValuesToCls();
                string msg = string.Empty;
                if (DbConfigHelper.TestDbConnection(dbConfigCls, ref msg))
                {
                    
                    string connStr = DbConfigHelper.getConnStr(dbConfigCls);
                    // Lists distinct logins from master.dbo.syslogins, leaving out names
                    // containing # or $ and Windows logins (isntname equal to 1), ordered by name.
                    string sql = "select distinct name from master.dbo.syslogins where (name not like '%#%') AND (name not like '%$%') AND (isntname <> 1) ORDER BY name";

                    // A null table or no rows leaves the combo empty, and rows with null or blank
                    // names are skipped.
                    DataTable dt = new LThreadSafeDBIO(connStr).GetDataTableOfQueryFromBaseConnection(sql, null, 0, ref msg);
                    if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            DataRow r = dt.Rows[i];
                            if (r["name"] != DBNull.Value)
                            {
                                string pname = Convert.ToString(r["name"]);
                                if (!string.IsNullOrWhiteSpace(pname))
                                    cmbPivotUser.Properties.Items.Add(pname);
                            }
                        }
                    }
                }
                else
                {
                    AppGlobal.ShowError(string.Format(LocalizationHelper.localize("FrmDbCnfg_ConnectionFailed") + " {0}{1}",
                                            Environment.NewLine, msg));
                    chkPivotUseDifferentUser.Checked = false;
                    return;
                }
            }            

            this.SwitchPivotFields(chkPivotUseDifferentUser.Checked);
        }

        /// <summary>
        /// Handles the combo's extra button, recognised by its "ADDNEW" tag. The dropdown button
        /// has no tag and fails the null check.
        /// </summary>
        private void comboBoxEdit1_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e != null && e.Button != null && e.Button.Tag != null && e.Button.Tag.Equals("ADDNEW"))
            {
                StringPassClass pUsername = new StringPassClass();
                StringPassClass pPwd = new StringPassClass();

                // The dialog gets the current connection values plus two holders whose StrVal
                // values are read back on OK.
                Form f = new frmAddNewSqlUser(ConvertEditorValuesToCls(), pUsername, pPwd);
                var dlgRes = f.ShowDialog(this);
                if (dlgRes == DialogResult.OK)
                {
                    // The list is reloaded before the new name is set so that the combo contains
                    // it. This also reruns the connection test, or, if the box is not ticked, only
                    // disables the pivot editors.
                    chkPivotUseDifferentUser_CheckedChanged(sender, e);
                    this.cmbPivotUser.Text = pUsername.StrVal;
                    this.edtPivotPwd.Text = pPwd.StrVal;
                }
            }
        }

        /// <summary>
        /// The auto-sync box is enabled only while report backup is ticked, and unticking report
        /// backup also clears auto-sync.
        /// </summary>
        private void chkSaveReportsOnDatabase_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit checkEdit = (CheckEdit)sender;
            this.chkAutoSyncBackupProcess.Enabled = checkEdit.Checked;
            if (chkAutoSyncBackupProcess.Checked && !checkEdit.Checked)
                chkAutoSyncBackupProcess.Checked = false; 
        }

        /// <summary>
        /// Runs the web checks behind the wait form. ValidateWebSettings catches its own
        /// exceptions, so this catch only covers the splash screen and message calls.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            try
            {
                SplashScreenManager.ShowForm(typeof(WaitForm1), true, true);
                if (ValidateWebSettings())
                    AppGlobal.ShowInfo(LocalizationHelper.localize("FrmDbCnfg_WebSettingsConnectionSuccessed"),
                                        LocalizationHelper.localize("FrmDbCnfg_ConnectionTest"));
                else
                    AppGlobal.ShowError(LocalizationHelper.localize("FrmDbCnfg_WebSettingsConnectionFailed"),
                                        LocalizationHelper.localize("FrmDbCnfg_ConnectionTest"));
                SplashScreenManager.CloseForm();
            }
            catch (Exception ex)
            {
                AppGlobal.ShowError(ex.Message);
                SplashScreenManager.CloseForm();
            }
        }

        /// <summary>
        /// Returns true only when the inputs, both ports and, under https, the certificate all
        /// pass. Each check throws a localized exception, and its message is discarded here.
        /// </summary>
        private bool ValidateWebSettings()
        {
            try
            {
                ValidateWebSettingsInputs();
                ValidateWebSettingsPort(edtPort.Text);
                ValidateWebSettingsPort(edtErpBridgeServicePort.Text);
                ReadCertificate(edtThumbprint.Text);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The checks run in order: URL present, neither port zero, ports different. For example,
        /// 5100 and 5101 pass, while 5100 and 5100 fail with the equal-ports message.
        /// </summary>
        private void ValidateWebSettingsInputs()
        {
            if (String.IsNullOrEmpty(edtWebUrl.Text))
                throw new Exception(LocalizationHelper.localize("FrmDbCnfg_UrlEmpty"));

            if (Convert.ToInt32(edtPort.Text) == 0)
                throw new Exception(LocalizationHelper.localize("FrmDbCnfg_PortEmpty"));

            if (Convert.ToInt32(edtErpBridgeServicePort.Text) == 0)
                throw new Exception(LocalizationHelper.localize("FrmDbCnfg_PortEmpty"));

            if (Convert.ToInt32(edtPort.Text) == Convert.ToInt32(edtErpBridgeServicePort.Text))
                throw new Exception(LocalizationHelper.localize("FrmDbCnfg_PortsEqual"));
        }

        private void ValidateWebSettingsPort(string port)
        {
            // The range check on 1 to 65535 comes first, so a value like 70000 fails before
            // CheckPortUsing is called. A false result from CheckPortUsing then fails the port.
            if (Convert.ToInt32(port) < 1 || Convert.ToInt32(port) > 65535)
                throw new Exception(LocalizationHelper.localize("FrmDbCnfg_PortNotValid"));

            if (!new ProcessPortsHelper().CheckPortUsing(Convert.ToInt32(port)))
                throw new Exception(LocalizationHelper.localize("FrmDbCnfg_PortUsing"));
        }     

        /// <summary>
        /// Selecting http clears the thumbprint and both issuer fields. It enables the check button
        /// only when the port text is not "0" and the URL is non-empty.
        /// </summary>
        private void radioBtnHttp_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as System.Windows.Forms.RadioButton;
            if (radioButton.Checked)
            {
                this.edtUrlSchema.Text = "http://";
                this.edtThumbprint.Text = string.Empty;
                this.edtIssuedTo.Text = string.Empty;
                this.edtIssuedBy.Text = string.Empty;

                if (edtPort.Text != "0" && !String.IsNullOrEmpty(edtWebUrl.Text))
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }

            // This line also runs when the button becomes unchecked, so switching to https enables
            // the certificate editors from here as well as from the https handler.
            SetHttpsElementsEnable(!radioButton.Checked);
        }

        /// <summary>
        /// The issued-to and issued-by editors are not included; they stay disabled as set in the
        /// designer and are filled only by ReadCertificate.
        /// </summary>
        private void SetHttpsElementsEnable(bool enable)
        {
            lblThumbprint.Enabled = enable;
            lblIssuedTo.Enabled = enable;
            lblIssuedBy.Enabled = enable;
            edtThumbprint.Enabled = enable;
            btnReadCertificate.Enabled = enable;
        }

        /// <summary>
        /// Mirrors the http handler, except that under https the check button also needs a
        /// non-empty thumbprint.
        /// </summary>
        private void radioBtnHttps_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as System.Windows.Forms.RadioButton;
            if (radioButton.Checked)
            {
                this.edtUrlSchema.Text = "https://";

                if (edtPort.Text != "0" && !String.IsNullOrEmpty(edtWebUrl.Text) && !string.IsNullOrEmpty(edtThumbprint.Text))
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }

            SetHttpsElementsEnable(radioButton.Checked);
        }

        private void btnReadCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                ReadCertificate(edtThumbprint.Text);
            }
            catch (Exception ex)
            {
                AppGlobal.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Does nothing under http. Under https the empty check reads the thumbprint editor while
        /// the lookup uses the parameter, and every current caller passes that editor's text.
        /// </summary>
        private void ReadCertificate(string thumbprint)
        {
            if (radioBtnHttps.Checked)
            {
                if (String.IsNullOrEmpty(edtThumbprint.Text))
                    throw new Exception(LocalizationHelper.localize("FrmDbCnfg_CertificateEmpty"));

                var certificateHelper = new CertificateHelper();
                var c = certificateHelper.GetCertificate(thumbprint);
                // A missing certificate clears both issuer fields before throwing, so names from
                // an earlier lookup are not left on screen.
                if (c == null)
                {
                    edtIssuedTo.Text = string.Empty;
                    edtIssuedBy.Text = string.Empty;
                    throw new Exception(LocalizationHelper.localize("FrmDbCnfg_CertificateNotRead"));
                }

                edtIssuedTo.Text = c.GetNameInfo(X509NameType.SimpleName, false);
                // The issuer is its distinguished name with every "CN=" removed, so "CN=Example
                // Root" becomes "Example Root", while other parts such as "O=" stay.
                edtIssuedBy.Text = c.IssuerName.Name.Replace("CN=", string.Empty);
            }
        }

        /// <summary>
        /// This handler and the next two keep btnCheck in line with the radio handlers' rule: port
        /// text not "0", URL non-empty, and under https a thumbprint. The rule compares text, so an
        /// empty port enables the button here and is rejected later, when validation fails to
        /// convert it.
        /// </summary>
        private void edtPort_EditValueChanged(object sender, EventArgs e)
        {
            var textEdit = sender as DevExpress.XtraEditors.TextEdit;
            if (this.radioBtnHttp.Checked)
            {
                if (textEdit.Text != "0" && !String.IsNullOrEmpty(edtWebUrl.Text))
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }
            else
            {
                if (textEdit.Text != "0" && !String.IsNullOrEmpty(edtWebUrl.Text) && !string.IsNullOrEmpty(edtThumbprint.Text))
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }
        }

        private void edtWebUrl_EditValueChanged(object sender, EventArgs e)
        {
            var textEdit = sender as DevExpress.XtraEditors.TextEdit;
            if (this.radioBtnHttp.Checked)
            {
                if (!String.IsNullOrEmpty(textEdit.Text) && this.edtPort.Text != "0")
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(textEdit.Text) && this.edtPort.Text != "0" && !string.IsNullOrEmpty(edtThumbprint.Text))
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Acts only under https, and clearing the thumbprint also clears the issuer fields. It
        /// does not look up the certificate; that happens on Oku, Kontrol Et or save.
        /// </summary>
        private void edtThumbprint_EditValueChanged(object sender, EventArgs e)
        {
            var textEdit = sender as DevExpress.XtraEditors.TextEdit;
            if (radioBtnHttps.Checked)
            {
                if (String.IsNullOrEmpty(textEdit.Text))
                {
                    this.edtIssuedTo.Text = string.Empty;
                    this.edtIssuedBy.Text = string.Empty;
                    this.btnCheck.Enabled = false;
                }
                else if (this.edtPort.Text != "0" && !String.IsNullOrEmpty(edtWebUrl.Text))
                {
                    this.btnCheck.Enabled = true;
                }
                else
                {
                    this.btnCheck.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The wait form is closed in both outcomes because ValidateErpSettings catches every
        /// exception.
        /// </summary>
        private void btnCheckErpService_Click(object sender, EventArgs e)
        {
            SplashScreenManager.ShowForm(typeof(WaitForm1), true, true);
            if (ValidateErpSettings())
                AppGlobal.ShowInfo(LocalizationHelper.localize("FrmDbCnfg_ConnectionSucced"));
            else
                AppGlobal.ShowError(LocalizationHelper.localize("FrmDbCnfg_ErpSettingsConnectionFailed"));
            SplashScreenManager.CloseForm();
        }

        /// <summary>
        /// An ERP section left completely blank counts as valid, so the dialog can be saved without
        /// ERP settings. Otherwise a login is tried against the Dorlevel service, and any
        /// exception, including a branch code that is not a number, returns false.
        /// </summary>
        private bool ValidateErpSettings()
        {
            try
            {
                var values = GetErpSettingsValues();
                if (values.All(string.IsNullOrWhiteSpace))
                    return true;

                using (var client = new HttpClient())
                {
                    var restClient = new DorlevelTokenClient(client, new DorlevelRestSettings
                    {
                        Url = edtDorlevelServiceAddress.Text,
                        BranchCode = Convert.ToInt32(edtDorlevelBranchCode.Text),
                        DatabaseName = edtDorlevelDatabaseName.Text,
                        DatabaseUser = edtDorlevelDatabaseUser.Text,
                        DatabasePassword = edtDorlevelDatabasePassword.Text,
                        Username = edtDorlevelUsername.Text,
                        Password = edtDorlevelPassword.Text
                    });

                    // CheckLoginAsync is run through AsyncHelper.RunSync and its bool becomes the
                    // result. The HttpClient is disposed when the using block ends.
                    return AsyncHelper.RunSync(() => restClient.CheckLoginAsync());
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The four fields that decide whether ERP is configured. The passwords and branch code are
        /// not among them, so filling only those still counts as an empty section.
        /// </summary>
        private IEnumerable<string> GetErpSettingsValues()
        {
            return new List<string>
                {
                    edtDorlevelServiceAddress.Text, 
                    edtDorlevelUsername.Text, 
                    edtDorlevelDatabaseName.Text, 
                    edtDorlevelDatabaseUser.Text
                };
        }

        /// <summary>
        /// Enables the Dorlevel check button only when all four key fields are non-blank; for
        /// example, an empty database user keeps it disabled. The designer also wires this handler
        /// to the page 4 editors, but it reads only page 5 fields.
        /// </summary>
        private void ErpServiceNecessaryFieldsChanged(object sender, EventArgs e)
        {
            var values = GetErpSettingsValues();

            if (values.Any(string.IsNullOrWhiteSpace))
                btnCheckDorlevelService.Enabled = false;
            else
                btnCheckDorlevelService.Enabled = true;
        }
    }
}
