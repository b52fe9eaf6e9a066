/*
 * Routes Excel add-in menu and ribbon commands to the forms and helpers that do the work, usually
 * after checking that a database connection exists. Most commands have a handler overload with the
 * command-bar click signature that ignores its arguments and forwards to a parameterless method,
 * so ribbon code can call the same logic. Commands usually begin with isWorkbookOpenAndConnected,
 * which lazily fetches the Excel application into xlApp and, when asked, adds a blank workbook so
 * later calls on the active workbook have a target. Static button fields hold the legacy menu, and
 * enableMenuButtons sets their visibility from the connection state and ERP type; login and logout
 * also invalidate the ribbon so it re-reads its state.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using NavigatorLib;
using NavigatorLibInternal;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.IO;
using System.Reflection;
using NavSmartXLAddIn.TermTransition;
using NavSmartLib.LinkedTables;
using NavSmartLib;
using System.Collections.Generic;
using NavSmartLib.Helper;
using NavSmartLib.Management;
using ExcelDna.Integration;
using System.Xml.Schema;
using NavSmartLib.About;
using NavSmartLib.Agent;
using NavSmartLib.DatabaseBackup;
using NavSmartLib.WebReportWizard;
using NavSmartLib.WebReportManagement;
using DevExpress.XtraSplashScreen;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace NavSmartXLAddIn
{
    /// <summary>
    /// Its only instance state is the lazily fetched Excel application, so callers can create a new
    /// instance per command; the menu button fields are static and shared by all instances.
    /// </summary>
    public class ExcelMenuHelper
    {
        /// <summary>
        /// Set on the first call to isWorkbookOpenAndConnected, before its connection test;
        /// showFormula and tuikSendData read it only after that call has run.
        /// </summary>
        private Application xlApp;

        /// <summary>
        /// Only tested for null in showLogin, to decide whether the legacy menu exists and its
        /// buttons need refreshing.
        /// </summary>
        private static CommandBarControl m_NaviCommandBar = null;
        /// <summary>
        /// Static so the static enableMenuButtons can reach them; each button that method sets must
        /// be assigned before it runs, because it dereferences them directly.
        /// </summary>
        private static CommandBarButton m_Login = null;
        private static CommandBarButton m_NewTable = null;
        private static CommandBarButton m_Refresh = null;
        private static CommandBarButton m_HideTables = null;
        private static CommandBarButton m_Modify = null;
        private static CommandBarButton m_NaviFunc = null;
        private static CommandBarButton m_LinkedDB = null;
        private static CommandBarButton m_DBModels = null;
        private static CommandBarButton m_UserModels = null;
        private static CommandBarButton m_Tasks = null;
        private static CommandBarButton m_LinkedTables = null;
        private static CommandBarButton m_FirmTranstion = null;
        private static CommandBarButton m_DatabaseBackup = null;
        private static CommandBarButton m_WebPublish = null;
        private static CommandBarButton m_WebReportManagement = null;
        private static CommandBarButton m_Logout = null;

        #region enabling functions
        /// <summary>
        /// Returns true only when AppGlobal.baseConnection is set; with no connection it adds no
        /// workbook and returns false, and callers then do nothing. When checkOpenWorkbooks is true
        /// and Excel has zero workbooks, a blank one is added so commands that read the active
        /// workbook or sheet have one to read.
        /// </summary>
        public bool isWorkbookOpenAndConnected(bool checkOpenWorkbooks)
        {
            bool retVal = false;
            if (xlApp == null)
            {
                xlApp = (Application)ExcelDnaUtil.Application;
            }

            if (AppGlobal.baseConnection != null)
            {
                if (checkOpenWorkbooks)
                {
                    if (xlApp.Workbooks.Count == 0)
                    {
                        xlApp.Workbooks.Add();
                    }
                }
                retVal = true;
            }
            return retVal;

        }
        #endregion

        #region enableall
        /// <summary>
        /// Login shows only when disconnected, NaviFunc and Logout only when connected, and the
        /// table, model, task and linked-database buttons only when connected to a non-Oracle ERP.
        /// For example, connected with isOracle true leaves only NaviFunc and Logout visible. The
        /// firm transition, database backup, web publish and web report buttons are not set here
        /// and keep whatever visibility they had.
        /// </summary>
        public static void enableMenuButtons()
        {
            bool isConnected = AppGlobal.baseConnection != null;
            bool isOracle = AppGlobal.ErpInfo.isOracle;

            m_Login.Visible = !isConnected;
            m_NewTable.Visible = isConnected && !isOracle;
            m_Refresh.Visible = isConnected && !isOracle;
            m_HideTables.Visible = isConnected && !isOracle; ;
            m_Modify.Visible = isConnected && !isOracle;
            m_NaviFunc.Visible = isConnected;
            m_LinkedDB.Visible = isConnected && !isOracle;
            m_DBModels.Visible = isConnected && !isOracle;
            m_UserModels.Visible = isConnected && !isOracle;
            m_Tasks.Visible = isConnected && !isOracle;
            m_LinkedTables.Visible = isConnected && !isOracle;

            m_Logout.Visible = isConnected;
        }
        #endregion

        #region menu methods
        /// <summary>
        /// Matches the command-bar button click signature; both arguments are ignored and
        /// CancelDefault is left unchanged, as in the other handler overloads below.
        /// </summary>
        public void showLogin(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showLogin();
        }

        public void showLogout(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showLogout();
        }

        /// <summary>
        /// Blocks until the login dialog closes, then invalidates the ribbon so its callbacks
        /// re-query the new connection state, and refreshes the legacy menu only when it was built.
        /// </summary>
        public void showLogin()
        {
            using (NavigatorLogin loginForm = new NavigatorLogin())
            {
                loginForm.ShowDialog();
                if (ExcelRibbonHelper.ribbon != null) ExcelRibbonHelper.ribbon.Invalidate();
                if (m_NaviCommandBar != null) enableMenuButtons();
            }
        }

        /// <summary>
        /// Runs the two logout calls in sequence, then invalidates the ribbon so
        /// connection-dependent controls are re-evaluated; the legacy menu buttons are not
        /// refreshed here.
        /// </summary>
        public void showLogout()
        {
            NaviWebUtils.logoutUserDorlevel();
            NaviWebUtils.logoutCurrentUser();

            using (NavigatorLogin loginForm = new NavigatorLogin())
            {
                if (ExcelRibbonHelper.ribbon != null) ExcelRibbonHelper.ribbon.Invalidate();
            }
        }

        public void newTable(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            newTable();
        }

        /// <summary>
        /// The Report is seeded with the active workbook name, sheet name and workbook id, MainForm
        /// fills in the SQL and result type, and the result type picks the ExcelHelper method that
        /// writes it. Nothing is written unless the dialog returns OK with a non-empty reportSql.
        /// </summary>
        public void newTable()
        {
            // Passing true guarantees an open workbook, since the Report fields below are read
            // from the active workbook and sheet.
            if (isWorkbookOpenAndConnected(true))
            {
                ExcelHelper excelHelper = new ExcelHelper();

                Report rpt = new Report();
                rpt.workbookName = excelHelper.getActiveWorkbook().Name;
                rpt.sheetName = excelHelper.getActiveSheetName();
                rpt.workbookId = excelHelper.getWorkbookId(excelHelper.getActiveWorkbook());

                using (MainForm createTable = new MainForm(rpt))
                {
                    if ((createTable.ShowDialog() == DialogResult.OK) && (!String.IsNullOrEmpty(rpt.reportSql)))
                    {
                        try
                        {
                            // Totals go to createTotal, all rows to createTable, and both pivot
                            // and crosstab to createPivot; any other result type writes nothing.
                            switch (rpt.resultType)
                            {
                                case (int)ResultTypeOptions.BRING_TOTAL_ROWS:
                                    excelHelper.createTotal(rpt);
                                    break;
                                case (int)ResultTypeOptions.BRING_ALL_ROWS:
                                    excelHelper.createTable(rpt);
                                    break;
                                case (int)ResultTypeOptions.PIVOT:
                                case (int)ResultTypeOptions.CROSSTAB:
                                    excelHelper.createPivot(rpt);
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while writing is shown to the user as a localized message
                            // and logged with the exception, so it does not propagate to Excel.
                            AppGlobal.ShowError(LocalizationHelper.localize("ExcelMenuHelper_NotCreateReport"));
                            logUtil.Error(MethodInfo.GetCurrentMethod().DeclaringType, "new Report", ex);
                        }

                    }

                    // Attempts to close any DevExpress splash form after the dialog, whatever its
                    // result; a failure here is only logged.
                    try { SplashScreenManager.CloseForm(); } catch (Exception ex) { logUtil.Error(MethodInfo.GetCurrentMethod().DeclaringType, "close splash form", ex); }
                }
            }
        }


        public void refreshTables(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            refreshTables(0);
        }

        /// <summary>
        /// id 0 means all tables after asking the user, while any other id refreshes that one table
        /// directly. Both paths first call showHideData with false and 0 and stop if it returns
        /// false.
        /// </summary>
        public void refreshTables(int id = 0)
        {
            if (isWorkbookOpenAndConnected(true))
            {
                ExcelHelper excelHelper = new ExcelHelper();
                if (excelHelper.showHideData(false, 0))
                {
                    if (id == 0)
                    {
                        // IntPassClass lets ApplyDialog hand the user's choice back through a
                        // shared object: IntVal 0 after OK gives refreshPivotAndTables a first
                        // argument of true, and any other value gives false.
                        IntPassClass processType = new IntPassClass();
                        processType.IntVal = 0;
                        var applyDlg = new ApplyDialog(processType);
                        applyDlg.StartPosition = FormStartPosition.CenterParent;
                        if (applyDlg.ShowDialog() == DialogResult.OK)
                        {
                            excelHelper.refreshPivotAndTables(processType.IntVal == 0, 0);
                        }
                    }
                    else
                    {
                        // A specific id skips the dialog and always passes true.
                        excelHelper.refreshPivotAndTables(true, id);
                    }
                }
            }
        }





        public void hideTables(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            hideTables(true, 0);
        }

        /// <summary>
        /// With id 0, work happens only when hideAll is true, so hideTables(false, 0) does nothing;
        /// a non-zero id affects only that table. In both active cases showHideData(true, id) must
        /// return true before refreshPivotAndTables runs with false, so the refresh follows the
        /// hide.
        /// </summary>
        public void hideTables(bool hideAll = true, int id = 0)
        {
            if (isWorkbookOpenAndConnected(true))
            {
                ExcelHelper excelHelper = new ExcelHelper();
                if (id == 0)
                {
                    if (hideAll)
                    {
                        if (excelHelper.showHideData(true, id))
                        {
                            excelHelper.refreshPivotAndTables(false, 0);
                        }
                    }
                }
                else
                {
                    if (excelHelper.showHideData(true, id))
                    {
                        excelHelper.refreshPivotAndTables(false, id);
                    }
                }
            }
        }

        /// <summary>
        /// Lets callers without a button reuse the click handler by passing a null button and a
        /// throwaway cancel flag.
        /// </summary>
        public void modifyTables()
        {
            bool cancelDefault = false;
            CommandBarButton btn = null;
            this.modifyTables(btn, ref cancelDefault);
        }

        /// <summary>
        /// Two dialogs run in sequence: EditForm picks a report, then MainForm edits it, and on OK
        /// every table and pivot is refreshed with false. Any exception is logged and swallowed, so
        /// the user sees no message; the numbered Debug calls show in the log how far the method
        /// got before a failure.
        /// </summary>
        public void modifyTables(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.1");

            try
            {

                if (isWorkbookOpenAndConnected(true))
                {
                    logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.2");

                    ExcelHelper excelHelper = new ExcelHelper();
                    logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.3");

                    IntPassClass processType = new IntPassClass();
                    // processType starts as the current workbook id, with null passed to
                    // getWorkbookId; EditForm gets this object and the ids from
                    // getActivePivotAndTables, and whatever IntVal holds after OK is used below as
                    // the report id.
                    processType.IntVal = excelHelper.getWorkbookId(null);

                    logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.4");

                    List<int> activeIdList = excelHelper.getActivePivotAndTables();
                    logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.5");

                    using (EditForm editForm = new EditForm(processType, activeIdList))
                    {
                        logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.6");

                        if (editForm.ShowDialog() == DialogResult.OK)
                        {
                            logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.7");

                            Report rpt = new Report();

                            logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.8");

                            // Only reportId is set on this Report; all other fields keep their
                            // defaults when MainForm receives it.
                            rpt.reportId = processType.IntVal;
                            logUtil.Debug(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables.9");

                            using (MainForm modifyTable = new MainForm(rpt))
                            {
                                if (modifyTable.ShowDialog() == DialogResult.OK)
                                {
                                    excelHelper.refreshPivotAndTables(false, 0);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logUtil.Error(MethodInfo.GetCurrentMethod().DeclaringType, "modifyTables", ex);
            }
        }
        public void linkedTables(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            linkedTables();
        }

        /// <summary>
        /// Passes false: the browser needs a connection but not an open workbook, so no blank
        /// workbook is added.
        /// </summary>
        public void linkedTables()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                using (LinkedTablesBrws linkedTablesBrws = new LinkedTablesBrws())
                {
                    linkedTablesBrws.ShowDialog();
                }
            }
        }

        public void showFormula(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showFormula();
        }

        /// <summary>
        /// Any exception while reading the active cell's formula leaves null, which is still passed
        /// to FunctionDialog. The dialog is shown modelessly with Show, so the method returns at
        /// once without disposing it.
        /// </summary>
        public void showFormula()
        {
            if (isWorkbookOpenAndConnected(true))
            {
                string formula = null;

                try
                {
                    formula = Convert.ToString(this.xlApp.ActiveCell.Formula);
                }
                catch (Exception) { formula = null; }

                FunctionDialog funcDlg = new FunctionDialog(formula);
                funcDlg.StartPosition = FormStartPosition.CenterScreen;
                funcDlg.Show();
            }
        }

        public void firmTransition(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            firmTranstion();
        }

        /// <summary>
        /// Opens the folder selection form modelessly and returns without waiting for or disposing
        /// it; only a connection is required.
        /// </summary>
        public void firmTranstion()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                ExcelFolderSelectionForm transitionForm = new ExcelFolderSelectionForm();
                transitionForm.Show();
            }
        }

        public void showLinkedDB(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showLinkedDB();
        }

        /// <summary>
        /// Requires only a connection; the browser is modal and disposed when it closes, the same
        /// pattern as the model, user model and task browsers below.
        /// </summary>
        public void showLinkedDB()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                using (LinkedServerBrowser linkedServerBrowser = new LinkedServerBrowser())
                {
                    linkedServerBrowser.ShowDialog();
                }
            }
        }

        public void showDBModels(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showDBModels();
        }

        public void showDBModels()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                using (DbModelsFormDorlevel dbModelsFormDorlevel = new DbModelsFormDorlevel())
                {
                    dbModelsFormDorlevel.ShowDialog();
                }
            }
        }

        public void showUserModels(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showUserModels();
        }

        public void showUserModels()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                using (UserModelsForm userModelsForm = new UserModelsForm())
                {
                    userModelsForm.ShowDialog();
                }
            }
        }

        public void showTasks(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showTasks();
        }
        /// <summary>
        /// Opens without checking for a connection.
        /// </summary>
        public void showDatabaseBackup()
        {
            using (DatabaseBackupBrowser fDatabaseBackupBrowser = new DatabaseBackupBrowser())
            {
                fDatabaseBackupBrowser.ShowDialog();
            }
        }
        public void showDatabaseBackup(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showDatabaseBackup();
        }
        public void showTasks()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                using (TasksBrowser brws = new TasksBrowser())
                {
                    brws.ShowDialog();
                }
            }
        }

        public void showAdminGuide(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showAdminGuide();
        }

        /// <summary>
        /// Needs neither a connection nor a workbook.
        /// </summary>
        public void showAdminGuide()
        {
            AboutHelper.ShowAdminGuide();
        }

        public void showAboutForm(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            showAboutForm();
        }

        /// <summary>
        /// Shown only when connected; with no connection the call does nothing.
        /// </summary>
        public void showAboutForm()
        {
            if (isWorkbookOpenAndConnected(false))
            {
                using (AboutForm aboutForm = new AboutForm())
                {
                    aboutForm.ShowDialog();
                }
            }
        }

        public void ShowWebPublish(CommandBarButton ctrl, ref bool cancelDefault)
        {
            ShowWebPublish();
        }

        /// <summary>
        /// Publishing passes five gates, each ending the method with a message on failure: web
        /// settings present, a backup record for the workbook, the web service reachable, a
        /// readable report container, and at least one report in it. Only after all five does the
        /// wizard page open.
        /// </summary>
        public void ShowWebPublish()
        {
            // Settings count as missing only when the port is 0 and the address is empty together;
            // either one being set lets the method continue.
            if (AppGlobal.appDBInfo.Port == 0 && String.IsNullOrEmpty(AppGlobal.appDBInfo.Address))
            {
                AppGlobal.ShowError(LocalizationHelper.localize("WizardReportWarning_PleaseConfigureWebSettings"));
                return;
            }

            //Diger dosyada backup varmi diye bakilmali yok ise uyari verilmeli
            ExcelHelper excelHelper = new ExcelHelper();
            int workbookId = excelHelper.getWorkbookId(excelHelper.getActiveWorkbook());
            // A null backup record for this workbook id stops publishing before any service call.
            DatabaseBackupInfo databaseBackupInfo = new DatabaseBackupHelper().GetDatabaseBackupFromDatabase(workbookId);

            if (databaseBackupInfo == null)
            {
                AppGlobal.ShowError(LocalizationHelper.localize("WizardReportWarning_GetBackupReport"));
                return;
            }

            using (WizardReportHelper wizReportHlpr = new WizardReportHelper())
            {
                // The wait form covers the service check and the container load; it is closed on
                // each path before a message box is shown, so the message is not hidden behind it.
                SplashScreenManager.ShowForm(typeof(WaitForm1), true, true);

                if (!wizReportHlpr.CheckService())
                {
                    SplashScreenManager.CloseForm();
                    AppGlobal.ShowError(LocalizationHelper.localize("AlroNorNavigatorWebService_ServiceNotRunningMessage"));
                    return;
                }

                WizardReportContainer wizardReport = wizReportHlpr.GetReportContainer(workbookId);

                SplashScreenManager.CloseForm();
                if (wizardReport == null)
                {
                    AppGlobal.ShowError(LocalizationHelper.localize("WizardReportPage_CannotReadExcelReports"));
                    return;
                }

                // An empty report list is shown as a warning rather than an error, since the
                // container itself was read.
                if (wizardReport.Items.Count == 0)
                {
                    AppGlobal.ShowWarning(LocalizationHelper.localize("WizardReportPage_NoReportsInExcel"));
                    return;
                }

                // The helper is shared with the page and disposed only after the page closes,
                // since both sit inside its using block.
                using (WizardReportPage fWizardReportPage = new WizardReportPage(wizReportHlpr, wizardReport))
                {
                    fWizardReportPage.ShowDialog();
                }
            }
        }

        public void ShowWebReportManagement(CommandBarButton ctrl, ref bool cancelDefault)
        {
            ShowWebReportManagement();
        }

        /// <summary>
        /// Opens without a connection check.
        /// </summary>
        public void ShowWebReportManagement()
        {
            using (WebReportBrowser wBrws = new WebReportBrowser())
            {
                wBrws.ShowDialog();
            }
        }
        #endregion
        #region helper functions

        /// <summary>
        /// Adds a temporary button, as set by the last Add argument, then captions it and makes it
        /// visible. If anything throws, the message is shown and the method returns null when Add
        /// failed or the partly set control otherwise, so callers must handle null.
        /// </summary>
        public CommandBarButton createMenuItem(CommandBarPopup commandBar, string Caption)
        {
            CommandBarControl control = null;
            try
            {
                control = commandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                control.Caption = Caption;
                control.Visible = true;

            }
            catch (Exception ex)
            {
                AppGlobal.ShowError(ex.Message);
            }

            return ((CommandBarButton)control);
        }

        /// <summary>
        /// Runs only when connected and when no standard model database exists for prodType. When
        /// isAppInLogoDB returns false it first registers the ERP database as a linked server, then
        /// asks the user to confirm; on OK with at least one period selected it creates the
        /// standard models and reports the outcome.
        /// </summary>
        public void checkAndCreateInitialModels(int prodType)
        {
            if (AppGlobal.baseConnection != null)
            {
                StandartModelHelper stdModelHelper = new StandartModelHelper();
                List<StandardModelDataBaseRec> stdModelList = stdModelHelper.getStandardModelDbList(prodType);

                if (stdModelList == null || stdModelList.Count == 0)
                {

                    if (!AppGlobal.isAppInLogoDB())
                    {
                        // The linked server uses the ERP database name for name, catalog and
                        // location, its SQL Server name as the data source, and the ERP login as
                        // credentials.
                        DbFields dbField = new DbFields();
                        dbField.dbName = AppGlobal.ErpInfo.ErpDBInfo.DbName;
                        dbField.dbDataSource = AppGlobal.ErpInfo.ErpDBInfo.SqlServerName;
                        dbField.dbCat = AppGlobal.ErpInfo.ErpDBInfo.DbName;
                        // The provider and product name are both fixed to the Dorlevel ERP type,
                        // whatever prodType was passed in.
                        dbField.dbProviderName = LinkedServerHelper.getProviderName((int)ErpTypeOptions.ErpType_Dorlevel);
                        dbField.dbProductName = Convert.ToString((int)ErpTypeOptions.ErpType_Dorlevel);
                        dbField.dbLocation = AppGlobal.ErpInfo.ErpDBInfo.DbName;

                        DBLoginInfo dbLoginInfo = new DBLoginInfo();
                        dbLoginInfo.userName = AppGlobal.ErpInfo.ErpDBInfo.UserName;
                        dbLoginInfo.password = AppGlobal.ErpInfo.ErpDBInfo.Password;
                        LinkedServerHelper linkDbHelper = new LinkedServerHelper();
                        linkDbHelper.createLinkedServer(dbField, dbLoginInfo);

                    }
                    if (AppGlobal.ConfirmYn(LocalizationHelper.localize("ExcelMenuHelper_Welcome")))
                    {
                        List<LogoDbNode> periodList = new List<LogoDbNode>();
                        CreateModelsInfo createModelsInfo = new CreateModelsInfo();
                        using (DBModelCreateForm dbModelCreateForm = new DBModelCreateForm(createModelsInfo, periodList))
                        {
                            if (dbModelCreateForm.ShowDialog() == DialogResult.OK)
                            {
                                if (dbModelCreateForm._periodList != null && dbModelCreateForm._periodList.Count > 0)
                                {
                                    try
                                    {
                                        periodList = dbModelCreateForm._periodList;

                                        // The first selected period seeds the standard model
                                        // record, while the whole list is still passed so models
                                        // are created for every period.
                                        StandardModelDataBaseRec stdModelRec = new StandardModelDataBaseRec(periodList[0]);
                                        IntegrationHelper iHelper = new IntegrationHelper();
                                        SplashScreenManager.ShowForm(typeof(WaitForm1), true, true);

                                        List<string> errorList = null;
                                        // errorList comes back through out and may be null or
                                        // empty; the outcomes are success with no errors, success
                                        // with errors listed, and failure.
                                        bool retVal = iHelper.CreateStandardModels(stdModelRec, periodList, null, createModelsInfo.Language, out errorList);
                                        SplashScreenManager.CloseForm();
                                        if (retVal)
                                        {
                                            if (errorList == null || errorList.Count == 0)
                                            {
                                                AppGlobal.ShowInfo(LocalizationHelper.localize("DbModelsFormLogo_TaskCompleted"));
                                            }
                                            else
                                            {
                                                using (ErrorListForm taskReultForm = new ErrorListForm(LocalizationHelper.localize("DbModelsFormLogo_TaskCompletedWithErrors"), errorList))
                                                {
                                                    taskReultForm.ShowDialog();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // On failure each period's nodeDbId is set to the
                                            // record's DbID before DeleteModels, so deletion runs
                                            // for every selected period before the errors are
                                            // listed.
                                            for (int i = 0; i < periodList.Count; i++)
                                            {
                                                periodList[i].nodeDbId = Convert.ToInt32(stdModelRec.DbID);
                                                iHelper.DeleteModels(periodList[i], stdModelRec);
                                            }

                                            using (ErrorListForm taskReultForm = new ErrorListForm(LocalizationHelper.localize("DbModelsFormLogo_TaskNotCompleted"), errorList))
                                            {
                                                taskReultForm.ShowDialog();
                                            }

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Exceptions are only logged; the user sees no message.
                                        logUtil.Error(MethodInfo.GetCurrentMethod().DeclaringType, "checkAndCreateInitialModels", ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the active workbook's statistics form to the statistics office.
        /// </summary>
        public void tuikSendData()
        {
            // Requires only a connection; the xlApp field set by that check supplies the active
            // workbook.
            if (isWorkbookOpenAndConnected(false))
            {
                LogoTuikLib.LogoTuikHelper.sendData(xlApp.ActiveWorkbook);
            }
        }

        /// <summary>
        /// Copies a template from the TUIK folder under the application path to the file the user
        /// picks, then opens the copy in Excel. Overwrite is allowed in File.Copy because the save
        /// dialog has already asked the user to confirm replacing an existing file. A missing
        /// template, a failed copy or a failed open each show an error and stop there; no
        /// connection is required.
        /// </summary>
        public void tuikNewForm()
        {
            using (SaveFileDialog sdlg = new SaveFileDialog()
            {
                DefaultExt = ".xlsx",
                Filter = "(*.xlsx)|*.xlsx",
                OverwritePrompt = true,
                CheckPathExists = true,
                CheckFileExists = false
            })
            {
                if (sdlg.ShowDialog() == DialogResult.OK)
                {
                    string srcTuikTemplatePath = Path.Combine(AppGlobal._appPath, "TUIK", LogoTuikLib.LogoTuikHelper.tuikTemplateFileName);
                    if (File.Exists(srcTuikTemplatePath))
                    {
                        bool isCopyError = false;
                        try
                        {
                            File.Copy(srcTuikTemplatePath, sdlg.FileName, true);

                        }
                        catch (Exception ex)
                        {
                            isCopyError = true;
                            AppGlobal.ShowError($"Kopyalama işlemi gerçekleştirilemedi ! ({ex.Message})");
                        }

                        if (!isCopyError)
                        {
                            try
                            {
                                // Fetches the Excel application from ExcelDna into a local
                                // variable rather than the xlApp field, which may not have been
                                // set yet.
                                Application xlApp = ExcelDnaUtil.Application as Application;
                                xlApp.Workbooks.Open(sdlg.FileName, 0, false);
                            }
                            catch (Exception ex)
                            {
                                isCopyError = true;
                                AppGlobal.ShowError($"Dosya açılamadı ! ({sdlg.FileName} - {ex.Message})");
                            }
                        }
                    }
                    else
                    {
                        AppGlobal.ShowError($"Gerekli bir dosya bulunamadı ! ({srcTuikTemplatePath})");
                    }

                }
            }
        }
        #endregion
    }
}
