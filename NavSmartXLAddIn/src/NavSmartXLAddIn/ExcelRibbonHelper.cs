/*
 * Supplies Excel's ribbon callbacks. It builds the custom ribbon XML on Excel version 12 and
 * later, and it keeps the ribbon object Excel hands over. It also fills the auto-refresh combo
 * with six minute choices and schedules a refresh when one is picked. Each control's visibility is
 * worked out from the shared connection and the ERP permission flags in AppGlobal. Each button
 * click is forwarded to a new ExcelMenuHelper.
 */
using ExcelDna.Integration;
using NavigatorLibInternal;
using NavSmartLib;
using NavSmartXLAddIn.ExcelRibbonUi;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using ExcelDna.Integration.CustomUI;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;


namespace NavSmartXLAddIn
{
    [ComVisible(true)]
    public class ExcelRibbonHelper : ExcelRibbon
    {
        /// <summary>
        /// Static and null until Excel calls ribbon_Load with the ribbon object.
        /// </summary>
        public static IRibbonUI ribbon;

        public override string GetCustomUI(string uiName)
        {
            // On versions before 12 the base class's custom UI is returned instead of the
            // generated ribbon items.
            if (AppGlobal.ExcelVersion >= 12)
            {
                ExcelRibbonItems customRibbon = new ExcelRibbonItems(AppGlobal.ExcelVersion);
                return customRibbon.GetRibbonItem();
            }
            else
                return base.GetCustomUI(uiName);
        }

        
        
        /// <summary>
        /// Excel calls this when the ribbon loads, if the ribbon XML names it as the onLoad
        /// callback; it only stores the object.
        /// </summary>
        public void ribbon_Load(IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
        }
        /// <summary>
        /// The fixed count of six must match the indices 0 to 5 handled by GetCmbItemID and
        /// GetCmbItemLabel.
        /// </summary>
        public int GetCmbItemCount(IRibbonControl control)
        {
            return 6;
        }

        /// <summary>
        /// Maps a combo index to a refresh interval in minutes, given back as text; for example
        /// index 3 gives "15". Index 0 and any out-of-range index give "0", which CmbChanged treats
        /// as off.
        /// </summary>
        public string GetCmbItemID(IRibbonControl control, int index)
        {
            int itemId = 0;
            switch (index)
            {
                case 0:
                    itemId = 0;
                    break;
                case 1:
                    itemId = 5;
                    break;
                case 2:
                    itemId = 10;
                    break;
                case 3:
                    itemId = 15;
                    break;
                case 4:
                    itemId = 30;
                    break;
                case 5:
                    itemId = 60;
                    break;
                default:
                    itemId = 0;
                    break;
            }
            return itemId.ToString();
        }

        /// <summary>
        /// Builds the label shown for the same index as GetCmbItemID, so ids and labels line up.
        /// With culture "tr-TR" or neutral "tr", index 4 gives "30 dk."; with any other culture it
        /// gives "30 Min.". Index 0 and unknown indices show the off text.
        /// </summary>
        public string GetCmbItemLabel(IRibbonControl control, int index)
        {
            string minuteText = "";
            string closeText = "";
            if (Thread.CurrentThread.CurrentCulture.Name.Equals("tr-TR", StringComparison.InvariantCultureIgnoreCase)
                || Thread.CurrentThread.CurrentCulture.Name.Equals("tr", StringComparison.InvariantCultureIgnoreCase))
            {
                closeText = "Kapalı";
                minuteText = "dk.";
            }
            else
            {
                closeText = "Off";
                minuteText = "Min.";
            }

            string itemName = "";
            switch (index)
            {
                case 0:
                    itemName = closeText;
                    break;
                case 1:
                    itemName = "5 " + minuteText;
                    break;
                case 2:
                    itemName = "10 " + minuteText;
                    break;
                case 3:
                    itemName = "15 " + minuteText;
                    break;
                case 4:
                    itemName = "30 " + minuteText;
                    break;
                case 5:
                    itemName = "60 " + minuteText;
                    break;
                default:
                    itemName = closeText;
                    break;
            }
            return itemName;
        }

        /// <summary>
        /// The selected id is parsed with a default of 0, so a non-numeric id counts as off. For
        /// "15" it stores 15 as the interval and asks Excel to run the macro named AutoRefresh 15
        /// minutes from now. Excel's OnTime schedules one run only. Choosing off just zeroes the
        /// stored interval and makes no OnTime call.
        /// </summary>
        public void CmbChanged(IRibbonControl control, string selectedId, int selectedIndex)
        {
            int refreshTime = AppGlobal.StrToIntDef(selectedId, 0);
            Microsoft.Office.Interop.Excel.Application Excel = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
            if (refreshTime > 0)
            {
                AppGlobal._autoRefreshInterval = refreshTime;
                Excel.OnTime(DateTime.Now.AddMinutes(refreshTime), "AutoRefresh", Type.Missing, Type.Missing);
            }
            else
                AppGlobal._autoRefreshInterval = 0;
        }

        /// <summary>
        /// The login controls show only while there is no base connection, and insert-function
        /// shows only while there is one. Most other controls need their own ERP permission flag
        /// and CheckDbTypeAndHasConnection. Any id not listed falls to the default and needs only
        /// CheckDbTypeAndHasConnection.
        /// </summary>
        public bool isButtonVisible(IRibbonControl control)
        {
            switch (control.Id)
            {
                case "LoginGroup":
                case "btnLogin":
                    return AppGlobal.baseConnection == null;
                case "btnInsertFunction":
                    return AppGlobal.baseConnection != null;
                case "btnNewReport":
                    return AppGlobal.ErpInfo.AllowNewReport && CheckDbTypeAndHasConnection();
                case "btnModifyReport":
                    return AppGlobal.ErpInfo.AllowEditReport && CheckDbTypeAndHasConnection();
                case "btnRefreshReport":
                    return AppGlobal.ErpInfo.AllowRefreshReport && CheckDbTypeAndHasConnection();
				case "menuBtnRefresh":
					return AppGlobal.ErpInfo.AllowRefreshReport && CheckDbTypeAndHasConnection();
				case "btnLinkedDB":
                    return AppGlobal.ErpInfo.AllowLinkedDBs && CheckDbTypeAndHasConnection();
                case "btnLinkedTables":
                    return AppGlobal.ErpInfo.AllowLinkedTables && CheckDbTypeAndHasConnection();
                case "btnDBModels":
                    return AppGlobal.ErpInfo.AllowLogoModels && CheckDbTypeAndHasConnection();
                case "btnUserModels":
                    return AppGlobal.ErpInfo.AllowUdModels && CheckDbTypeAndHasConnection();
                case "btnTasks":
                    return AppGlobal.ErpInfo.AllowTasks && CheckDbTypeAndHasConnection();
                case "mnuBtnAutoRefresh":
                    return AppGlobal.ErpInfo.AllowAutoRefresh && CheckDbTypeAndHasConnection();
                case "btnFirmTransition":
                    return AppGlobal.ErpInfo.AllowFirmTran && CheckDbTypeAndHasConnection();
                // The TUIK group depends on the language code alone and has no connection check.
                // Its buttons below still need the TUIK flags and a connection.
                case "TuikGroup":
                    return string.Equals(NaviWebUtils.getLang(), "TRTR"); 
                case "spltBtnTuikReport":
                case "btnTuik":
                case "menuBtnTuikNewForm":
                case "menuBtnTuikSendData":
                    return AppGlobal.ErpInfo.isTuikEnabled && AppGlobal.ErpInfo.AllowTuik && CheckDbTypeAndHasConnection();
                case "HelpGroup":
                case "btnHelp":
                case "spltBtnHelp":
                case "menuBtnAbout":
                    return AppGlobal.ErpInfo.AllowHelp && CheckDbTypeAndHasConnection();
                case "menuBtnAdminGuide":
                    // The admin guide also needs the culture name to be exactly "tr-TR". The combo
                    // labels, by contrast, also accept the neutral "tr".
                    return AppGlobal.ErpInfo.AllowHelp && Thread.CurrentThread.CurrentCulture.Name == "tr-TR" && CheckDbTypeAndHasConnection();
                // This group depends only on the two backup flags, with no connection or
                // database-type check. The same flag pair gates the auto-backup on save in
                // ExcelAddIn.
                case "DatabaseBackupGroup":
                    return AppGlobal.ErpInfo.AllowBackupToDB && AppGlobal.appDBInfo.SaveReportsOnDatabase;
                // The web publish group depends on its permission alone. Its button below also
                // needs a connection.
                case "WebPublishGroup":
                    return AppGlobal.ErpInfo.AllowWebPublish;
                // The group shows if any one of the three web or backup features is allowed and
                // the connection check passes.
                case "WebReportManagementGroup":
                    return (AppGlobal.ErpInfo.AllowWebPublish || AppGlobal.ErpInfo.AllowWebReportManagement || AppGlobal.ErpInfo.AllowBackupToDB) && CheckDbTypeAndHasConnection();
                case "btnWebPublish":
                    return AppGlobal.ErpInfo.AllowWebPublish && CheckDbTypeAndHasConnection();
                case "btnWebReportManagement":
                    return AppGlobal.ErpInfo.AllowWebReportManagement && CheckDbTypeAndHasConnection();
                case "btnDatabaseBackup":
                    return AppGlobal.ErpInfo.AllowBackupToDB && CheckDbTypeAndHasConnection();
                case "LogoutGroup":
                case "btnLogout":
                    return AppGlobal.ErpInfo.AllowLogout && CheckDbTypeAndHasConnection();
                default:
                    return CheckDbTypeAndHasConnection();
            }
        }

        /// <summary>
        /// This is true only when connected and the ERP database is not Oracle. On Oracle, every
        /// control that uses this check hides even while connected. The login and insert-function
        /// controls still follow the connection alone.
        /// </summary>
        private bool CheckDbTypeAndHasConnection()
        {
            
            return AppGlobal.baseConnection != null && !(AppGlobal.ErpInfo.isOracle);
        }

        
        /// <summary>
        /// Each click handler creates a fresh ExcelMenuHelper and delegates to it, so no helper
        /// state is carried from one click to the next here.
        /// </summary>
        public void showLogin(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showLogin();
        }

        public void newTable(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.newTable();
        }

        public void refreshTables(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.refreshTables();
        }
        public void showAutoRefreshSettings(IRibbonControl control)
        {
            AutoRefreshSettings refreshSettings = new AutoRefreshSettings();
            // ShowDialog is modal, so this callback returns only after the settings window closes.
            refreshSettings.ShowDialog();
        }

        public void hideTables(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.hideTables();
        }

        public void modifyTables(IRibbonControl control)
        {
            bool cancelDefault = false;
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            // Passes no menu button and a false CancelDefault, which the ribbon has neither of;
            // the flag's value after the call is not read.
            excelMenuHelper.modifyTables(null, ref cancelDefault);
        }

        public void linkedTables(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.linkedTables();
        }

        public void showFormula(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showFormula();
        }
        public void firmTransition(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.firmTranstion();

        }
        public void showLinkedDB(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showLinkedDB();
        }

        public void showDBModels(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showDBModels();
        }

        public void showUserModels(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showUserModels();
        }

        public void showTasks(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showTasks();
        }

        public void tuikNewForm(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.tuikNewForm();
        }
        public void tuikSendData(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.tuikSendData();
        }
       
        public void showAdminGuide(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showAdminGuide();
        }

        public void aboutLogoMindNavigator(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showAboutForm();
        }

        /// <summary>
        /// Alias, so that another callback name used by the ribbon opens the same about form.
        /// </summary>
        public void showAboutForm(IRibbonControl control) => aboutLogoMindNavigator(control);

        /// <summary>
        /// Another alias leading to the same about form.
        /// </summary>
        public void aboutBrivaNia(IRibbonControl control) => aboutLogoMindNavigator(control);

        public void ShowDatabaseBackupList(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showDatabaseBackup();
        }

        public void ShowWebPublish(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.ShowWebPublish();
        }

        public void ShowWebReportManagement(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.ShowWebReportManagement();
        }

        public void showLogout(IRibbonControl control)
        {
            ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
            excelMenuHelper.showLogout();
        }
    }

}
