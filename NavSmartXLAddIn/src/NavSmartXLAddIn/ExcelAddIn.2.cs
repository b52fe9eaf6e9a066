/*
 * Connects the add-in's load, save and unload events and its ribbon to the shared state in
 * AppGlobal. After a successful workbook save, a logged-in user with backups allowed gets the
 * workbook and its active pivot and table report ids sent to the database backup. A one-shot
 * auto-save flag can make a single save skip that backup. On unload or COM disconnection the
 * bridge process in the XLL directory is killed; disconnection first closes the base connection
 * and logs the user out. The ribbon class builds its XML, fills the auto-refresh interval combo
 * box, sets control visibility from connection, database type and permission flags, and sends each
 * click to a new ExcelMenuHelper.
 */
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using NavSmartLib;
using NavSmartLib.DatabaseBackup;
using NavSmartXLAddIn.ExcelRibbonUi;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Button = Microsoft.Office.Core.CommandBarButton;
using Thread = System.Threading.Thread;

namespace NavSmartXLAddIn
{
    public partial class ExcelAddIn : IExcelAddIn
    {
        /// <summary>
        /// Handles Excel's after-save event for every workbook. It backs up only when login, backup
        /// permission, a successful save, a non-null workbook and the SaveReportsOnDatabase setting
        /// all hold.
        /// </summary>
        private void Application_WorkbookAfterSave(Workbook workBook, bool success)
        {
            // Any exception is shown to the user through AppGlobal.ShowError and not rethrown, so
            // a failed backup never reaches Excel's event dispatch.
            try
            {
                // Login is checked before the permission flag, so a logged-out user never gets as
                // far as the ErpInfo flag or the backup path.
                if (NavigatorLibInternal.NaviWebUtils.checkUserLogin() && AppGlobal.ErpInfo.AllowBackupToDB)
                {
                    // WorkbookIdAutoSaved works as a one-shot skip. If it is true, this save only
                    // clears it and nothing is backed up. For example, with the flag set, the
                    // first save clears it and the next successful save runs the backup.
                    if (AppGlobal.appDBInfo.WorkbookIdAutoSaved) AppGlobal.appDBInfo.WorkbookIdAutoSaved = false;
                    else
                    {
                        // The flag is consumed even when the save failed, because this check only
                        // happens in the else branch.
                        if (success && workBook != null)
                        {
                            if (AppGlobal.appDBInfo.SaveReportsOnDatabase)
                            {
                                ExcelHelper excelHelper = new ExcelHelper();
                                // The report ids come from the active pivots and tables as seen by
                                // ExcelHelper, not from the saved workbook object itself. The list
                                // and the workbook are then passed together to the backup.
                                List<int> reportIds = excelHelper.getActivePivotAndTables();
                                new DatabaseBackupHelper().AutoBackupFile(workBook, reportIds);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message text is shown; the stack trace is dropped.
                AppGlobal.ShowError(e.Message);
            }
        }


        /// <summary>
        /// Called by Excel-DNA when the add-in is unloaded. It only terminates the bridge process
        /// and does not touch the connection or the login.
        /// </summary>
        public void AutoClose()
        {
            // The bridge executable path is the XLL's own directory combined with the BRIDGE_EXE
            // constant, so the process is looked up next to the loaded add-in.
            LBridgeUtil.KillBridgeProccess(System.IO.Path.Combine(NavigatorLibInternal.NaviWebUtils.getXllDirectory(), NavigatorLibInternal.TorvezaNavigatorConstants.BRIDGE_EXE));
        }
    }

    /// <summary>
    /// COM add-in companion whose disconnection handler does the full shutdown: connection, logout
    /// and bridge process.
    /// </summary>
    public class TaltarexCOMAddin : ExcelComAddIn
    {
        /// <summary>
        /// The order matters: the base connection is closed first, then both logout calls run, and
        /// only then is the bridge process killed, so the logout calls still have the bridge
        /// available.
        /// </summary>
        public override void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            AppGlobal.closeBaseConnection();
            NavigatorLibInternal.NaviWebUtils.logoutUserDorlevel();
            NavigatorLibInternal.NaviWebUtils.logoutCurrentUser();
            // Same bridge path as in AutoClose. If both unload paths run, the kill is simply
            // requested twice.
            LBridgeUtil.KillBridgeProccess(System.IO.Path.Combine(NavigatorLibInternal.NaviWebUtils.getXllDirectory(), NavigatorLibInternal.TorvezaNavigatorConstants.BRIDGE_EXE));

        }
    }

    #region Excel addin - Ribbon
    /// <summary>
    /// Addin Ribbon
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ExcelRibbonHelper : ExcelRibbon
    {
        /// <summary>
        /// Static, so the ribbon handle stored by ribbon_Load can be reached without an instance of
        /// this class.
        /// </summary>
        public static IRibbonUI ribbon;

        /// <summary>
        /// Supplies the ribbon XML to Excel-DNA. From ExcelVersion 12 upward, the XML comes from
        /// ExcelRibbonItems built for that exact version; lower versions get the base class result.
        /// </summary>
        public override string GetCustomUI(string uiName)
        {
            if (AppGlobal.ExcelVersion >= 12)
            {
                ExcelRibbonItems excelRibbon = new ExcelRibbonItems(AppGlobal.ExcelVersion);
                return excelRibbon.GetRibbonItem();
            }
            return base.GetCustomUI(uiName);
        }

        /// <summary>
        /// Ribbon onLoad callback. It keeps the IRibbonUI Excel passes in so the ribbon can be
        /// reached later.
        /// </summary>
        public void ribbon_Load(IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
        }

        #region addin functions

        /// <summary>
        /// The fixed count of 6 must match the six index cases handled in GetCmbItemID and
        /// GetCmbItemLabel. Raising it without adding cases would show extra "Off" items with id
        /// "0".
        /// </summary>
        public int GetCmbItemCount(IRibbonControl control)
        {
            return 6;
        }

        /// <summary>
        /// Maps a combo box index to its id, which is the refresh interval in minutes as text:
        /// 0→"0", 1→"5", 2→"10", 3→"15", 4→"30", 5→"60". Any other index gives "0".
        /// </summary>
        public string GetCmbItemID(IRibbonControl control, int index)
        {
            int id = 0;
            switch (index)
            {
                case 0:
                    id = 0;
                    break;
                case 1:
                    id = 5;
                    break;
                case 2:
                    id = 10;
                    break;
                case 3:
                    id = 15;
                    break;
                case 4:
                    id = 30;
                    break;
                case 5:
                    id = 60;
                    break;
                default:
                    id = 0;
                    break;
            }

            return id.ToString() ?? "";

        }

        /// <summary>
        /// Builds the visible label for each combo box index, parallel to GetCmbItemID. Index 0 and
        /// any out-of-range index show the "off" text, and the others show the minute count plus a
        /// unit suffix.
        /// </summary>
        public string GetCmbItemLabel(IRibbonControl control, int index)
        {
            string min = "";
            string off = "";
            // Both the full "tr-TR" culture name and the neutral "tr" name select the Turkish
            // texts, compared without regard to case. Every other culture gets the English texts.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("tr-TR", StringComparison.InvariantCultureIgnoreCase)
                || System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("tr", StringComparison.InvariantCultureIgnoreCase))
            {
                off = "Kapalı";
                min = "dk.";
            }
            else
            {
                off = "Off";
                min = "Min.";
            }
            string retStr = "";
            switch (index)
            {
                case 0:
                    retStr = off;
                    break;
                case 1:
                    retStr = "5 " + min;
                    break;
                case 2:
                    retStr = "10 " + min;
                    break;
                case 3:
                    retStr = "15 " + min;
                    break;
                case 4:
                    retStr = "30 " + min;
                    break;
                case 5:
                    retStr = "60 " + min;
                    break;
                default:
                    retStr = off;
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// Runs when the user picks an interval. selectedId is the id from GetCmbItemID. For
        /// example, index 3 gives id "15", so mins is 15 and the AutoRefresh macro is scheduled 15
        /// minutes from now.
        /// </summary>
        public void CmbChanged(IRibbonControl control, string selectedId, int selectedIndex)
        {
            // Text that does not parse falls back to 0 and is treated like choosing "Off".
            int mins = AppGlobal.StrToIntDef(selectedId, 0);
            Application app = (Application)ExcelDnaUtil.Application;
            if (mins > 0)
            {
                AppGlobal._autoRefreshInterval = mins;
                // Application.OnTime schedules a single call to the macro named "AutoRefresh" at
                // the given time. Only this one call is arranged here; the stored interval is kept
                // in AppGlobal._autoRefreshInterval.
                app.OnTime(DateTime.Now.AddMinutes(mins), "AutoRefresh");
            }
            else
            {
                // Choosing "Off" only resets the stored interval to 0; no new call is scheduled.
                AppGlobal._autoRefreshInterval = 0;
            }
        }

        /// <summary>
        /// getVisible callback, keyed by the control id. Most feature controls need three things:
        /// an open base connection, a non-Oracle ERP and that feature's Allow flag.
        /// </summary>
        public bool isButtonVisible(IRibbonControl control)
        {
            switch (control.Id)
            {
                // The login group and button are visible exactly when there is no base connection,
                // the opposite of the connection-based controls below. After a login, Excel must
                // re-query visibility for them to switch.
                case "LoginGroup":
                case "btnLogin":
                    {
                        return (AppGlobal.baseConnection == null);
                    }
                case "btnInsertFunction":
                    {
                        return (AppGlobal.baseConnection != null);
                    }

                case "btnNewReport":  // Yeni rapor olustur, rapor gruplari grubundaki butonu aktif olmalidir.                    
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowNewReport);
                    }
                case "btnModifyReport":  // Rapor duzenle, rapor gruplari grubundaki butonu aktif olmalidir.                    
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowEditReport);
                    }
                case "btnRefreshReport":  // Rapor Yenile, rapor gruplari grubundaki butonu aktif olmalidir.                    
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowRefreshReport);
                    }
                case "menuBtnRefresh":  // Rapor Yenile, rapor gruplari grubundaki butonu aktif olmalidir.                    
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowRefreshReport);
                    }
                case "btnLinkedDB":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowLinkedDBs);
                    }

                case "btnLinkedTables":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowLinkedTables);
                    }

                case "btnDBModels":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowLogoModels);
                    }

                case "btnUserModels":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowUdModels);
                    }

                case "btnTasks":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowTasks);
                    }

                case "mnuBtnAutoRefresh":  // Otomatik yenileme, ayarlar grubundaki butonu aktif olmalidir.                    
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowAutoRefresh);
                    }

                case "btnFirmTransition":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowFirmTran);
                    }
                // The Tuik group depends only on the language code being "TRTR", not on the
                // connection. Its inner controls add the connection, Oracle and Tuik checks below.
                case "TuikGroup":
                    {
                        return string.Equals(NavigatorLibInternal.NaviWebUtils.getLang(), "TRTR");
                    }
                case "spltBtnTuikReport":
                case "btnTuik":
                case "menuBtnTuikNewForm":
                case "menuBtnTuikSendData":
                    {
                        // Both isTuikEnabled and AllowTuik must be true, on top of the usual
                        // connection and non-Oracle conditions.
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && AppGlobal.ErpInfo.isTuikEnabled && AppGlobal.ErpInfo.AllowTuik;
                    }

                case "HelpGroup":
                case "btnHelp":
                case "spltBtnHelp":
                case "menuBtnAbout":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowHelp);
                    }
                case "menuBtnAdminGuide":
                    {
                        // On top of the help conditions, the admin guide needs the current culture
                        // name to be exactly "tr-TR". This comparison is case-sensitive, and the
                        // neutral "tr" culture does not match.
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowHelp) && System.Threading.Thread.CurrentThread.CurrentCulture.Name == "tr-TR";
                    }
                // The backup group ignores the connection state and database type. It depends only
                // on backup permission and the SaveReportsOnDatabase setting, the same pair that
                // gates the backup in Application_WorkbookAfterSave.
                case "DatabaseBackupGroup":
                    {
                        return AppGlobal.ErpInfo.AllowBackupToDB && AppGlobal.appDBInfo.SaveReportsOnDatabase;
                    }

                // The web publish and web report management groups are also connection-independent
                // and follow only their own Allow flags.
                case "WebPublishGroup":
                    {
                        return AppGlobal.ErpInfo.AllowWebPublish;
                    }

                case "WebReportManagementGroup":
                    {
                        return AppGlobal.ErpInfo.AllowWebReportManagement;
                    }

                case "LogoutGroup":
                case "btnLogout":
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle) && (AppGlobal.ErpInfo.AllowLogout);
                    }
                // Any control id not listed above is visible whenever a base connection exists and
                // the ERP is not Oracle, with no per-feature flag.
                default:
                    {
                        return (AppGlobal.baseConnection != null) && (!AppGlobal.ErpInfo.isOracle);
                    }
            }
        }


        #endregion

        #region Handling ribbon itemlerin click olayinda calisacak fonksiyonlar

        /// <summary>
        /// Giriş
        /// </summary>
        /// <param name="control"></param>
        public void showLogin(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showLogin();
        }

        /// <summary>
        /// Yeni tablo
        /// </summary>
        /// <param name="control"></param>
        public void newTable(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.newTable();
        }

        /// <summary>
        /// Rapor yenile
        /// </summary>
        /// <param name="control"></param>
        public void refreshTables(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.refreshTables();
        }

        /// <summary>
        /// Otomatik Yenileme
        /// </summary>
        /// <param name="control"></param>
        public void showAutoRefreshSettings(IRibbonControl control)
        {
            // ShowDialog opens the settings form modally, so this callback does not return until
            // the form is closed.
            AutoRefreshSettings autoRefreshSettings = new AutoRefreshSettings();
            autoRefreshSettings.ShowDialog();
        }

        /// <summary>
        /// Raporları Gizle
        /// </summary>
        /// <param name="control"></param>
        public void hideTables(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            // The true argument is passed straight to ExcelMenuHelper.hideTables; what it controls
            // is decided there.
            excelMenuHelper.hideTables(true);
        }

        /// <summary>
        /// Rapor Duzenle
        /// </summary>
        /// <param name="control"></param>
        public void modifyTables(IRibbonControl control)
        {
            // cancelDefault is only here to satisfy the ref parameter. Whatever modifyTables
            // writes to it is ignored, and null is passed as its first argument.
            bool cancelDefault = false;
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.modifyTables(null, ref cancelDefault);
        }

        /// <summary>
        /// Bağlantılı Tablolar
        /// </summary>
        /// <param name="control"></param>
        public void linkedTables(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.linkedTables();
        }

        /// <summary>
        /// Formülleri Göster
        /// </summary>
        /// <param name="control"></param>
        public void showFormula(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showFormula();
        }

        /// <summary>
        /// Firma/Dönem Aktarma
        /// </summary>
        /// <param name="control"></param>
        public void firmTransition(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.firmTranstion();
        }

        /// <summary>
        /// Bağlantılı Veritabanları
        /// </summary>
        /// <param name="control"></param>
        public void showLinkedDB(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showLinkedDB();
        }

        /// <summary>
        /// Tanımlı Modeller
        /// </summary>
        /// <param name="control"></param>
        public void showDBModels(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showDBModels();
        }

        /// <summary>
        /// Kullanıcılara Ait Modeller
        /// </summary>
        /// <param name="control"></param>
        public void showUserModels(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showUserModels();
        }

        /// <summary>
        /// Görevler
        /// </summary>
        /// <param name="control"></param>
        public void showTasks(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showTasks();
        }

        /// <summary>
        /// TUIK'ten yeni form indir
        /// </summary>
        /// <param name="control"></param>
        public void tuikNewForm(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.tuikNewForm();
        }

        /// <summary>
        ///  TUIK'e veri gönder
        /// </summary>
        /// <param name="control"></param>
        public void tuikSendData(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.tuikSendData();
        }

        /// <summary>
        /// Yönetici Rehberi
        /// </summary>
        /// <param name="control"></param>
        public void showAdminGuide(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showAdminGuide();
        }

        /// <summary>
        /// Hakkında
        /// </summary>
        /// <param name="control"></param>
        public void aboutLogoMindNavigator(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showAboutForm();
        }

        /// <summary>
        /// Rapor Yedekleri 
        /// </summary>
        /// <param name="control"></param>
        public void ShowDatabaseBackupList(IRibbonControl control)
        {
            // Opens the backup list. The ribbon shows this only under the same backup conditions
            // as the DatabaseBackupGroup case in isButtonVisible.
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showDatabaseBackup();
        }

        /// <summary>
        /// Raporları Web'de Yayınla
        /// </summary>
        /// <param name="control"></param>
        public void ShowWebPublish(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.ShowWebPublish();
        }

        /// <summary>
        /// Raporları Yönet
        /// </summary>
        /// <param name="control"></param>
        public void ShowWebReportManagement(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.ShowWebReportManagement();
        }

        /// <summary>
        /// Çıkış 
        /// </summary>
        /// <param name="control"></param>
        public void showLogout(IRibbonControl control)
        {
            // Logout is forwarded like the other clicks. The ribbon offers it only when connected,
            // the ERP is not Oracle and AllowLogout is set.
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showLogout();
        }

        #endregion

    }
    #endregion
}
