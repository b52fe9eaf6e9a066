/*
 * Hooks the add-in into Excel's load and unload. On load it records the Excel version, subscribes
 * to workbook saves, registers the COM add-in and initializes the web utilities from the XLL's
 * folder. On unload it kills the bridge process. After a successful save, when the user is logged
 * in and backup is allowed, it backs the workbook up together with the ids of its active pivots
 * and tables.
 */
using ExcelDna.Integration;
using NavigatorLibInternal;
using NavSmartLib;
using NavSmartLib.DatabaseBackup;
using System;
using System.IO;

namespace NavSmartXLAddIn
{
    public class ExcelAddIn :IExcelAddIn
    {
        private void Application_WorkbookAfterSave(Microsoft.Office.Interop.Excel.Workbook workBook, bool success)
        {
            try
            {
                if (NaviWebUtils.checkUserLogin() && AppGlobal.ErpInfo.AllowBackupToDB)
                {
                    // This flag suppresses exactly one backup: while it is set, the save is
                    // skipped and the flag is cleared, so only the next save is backed up.
                    if (AppGlobal.appDBInfo.WorkbookIdAutoSaved)
                    {
                        AppGlobal.appDBInfo.WorkbookIdAutoSaved = false;
                    }
                    else if (success && workBook != null && AppGlobal.appDBInfo.SaveReportsOnDatabase)
                    {
                        ExcelHelper excelHelper = new ExcelHelper();
                        var reportIds = excelHelper.getActivePivotAndTables();
						new DatabaseBackupHelper().AutoBackupFile(workBook, reportIds);
					}
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown, because this runs inside
                // Excel's save event.
                AppGlobal.ShowError(ex.Message);
            }
        }

		public void AutoOpen()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
			{
				return null;
			};
			AppGlobal.ExcelVersion = (int)ExcelDnaUtil.ExcelVersion;
			((Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application).WorkbookAfterSave += Application_WorkbookAfterSave;
			ExcelComAddInHelper.LoadComAddIn(new TaltarexCOMAddin());
			NaviWebUtils.initialize(Path.GetDirectoryName(ExcelDnaUtil.XllPath), true);
		}

		public void AutoClose()
        {
            LBridgeUtil.KillBridgeProccess(Path.Combine(NaviWebUtils.getXllDirectory(), TorvezaNavigatorConstants.BRIDGE_EXE));
        }
    }
}
