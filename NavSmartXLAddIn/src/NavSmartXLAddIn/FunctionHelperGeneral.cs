/*
 * Excel-DNA entry points that refresh NavSmart workbooks and log in to the bridge agent.
 * AutoRefresh re-arms itself through Application.OnTime and refreshes the active workbook through
 * ExcelHelper. The hidden agent functions either log in, returning a "TRUE;..." or "FALSE;..."
 * string, or open a file by path, refresh it, save it and close it. The agent path finds the
 * workbook's ID with getWorkbookId, refreshes the model views for that ID, then refreshes matching
 * pivot caches and all query tables before a full recalculation. COM objects are released one by
 * one as the loops finish with them.
 */
using ExcelDna.Integration;
using NavigatorLibInternal;
using NavSmartLib;
using NavSmartLib.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;


namespace NavSmartXLAddIn
{
    public class FunctionHelperGeneral
    {
        [ExcelCommand]
        public static void AutoRefresh()
        {
            // A zero or negative interval turns the timer off: the method neither refreshes nor
            // schedules itself again.
            if(AppGlobal._autoRefreshInterval <= 0) return;

            Excel.Application xlApp;
            xlApp = (Excel.Application)ExcelDnaUtil.Application;

            if (AppGlobal._autoRefreshInterval > 0)
            {
                // The next run is scheduled before this refresh, so the interval counts from the
                // start of this run. OnTime calls the command by its registered name
                // "AutoRefresh".
                xlApp.OnTime(DateTime.Now.AddMinutes(AppGlobal._autoRefreshInterval), "AutoRefresh");
            }

            // No refresh happens when no workbook is open or Excel is still calculating. The timer
            // stays armed, so the next tick tries again.
            if (xlApp.ActiveWorkbook != null && xlApp.CalculationState != Excel.XlCalculationState.xlCalculating)
            {
                refreshWorkbook(xlApp.ActiveWorkbook);
            }
        }

        [ExcelFunction(IsHidden = true)]
        public static string LoginViaAgent(string uNm, string pwd, string langPrefix, Object[] dorlevelSirket)
        {
            String scriptPath = Path.Combine(NaviWebUtils.getXllDirectory(), TorvezaNavigatorConstants.BRIDGE_EXE);
            LBridgeUtil.ensureBridgeIsStarted(scriptPath);

            List<String> sirketList = new List<string>();
            // Null entries are skipped, so a range with blank cells passes only its non-null
            // values as strings.
            if (dorlevelSirket != null && dorlevelSirket.Length > 0)
            {
                foreach (object item in dorlevelSirket)
                {
                    if (item != null)
                    {
                        sirketList.Add(Convert.ToString(item));
                    }
                }
            }

            string errMsg = String.Empty;
            // On success the reply is "TRUE;" followed by the instance ID read from
            // AppGlobal.ErpInfo as ErpInfoDorlevel. On failure it is "FALSE;" followed by the
            // error text filled in by LoginForDorlevel.
            if (LoginHelper.LoginForDorlevel(false, uNm, pwd, sirketList.ToArray(), langPrefix, ref errMsg))
                return string.Format("TRUE;{0}", ((ErpInfoDorlevel)AppGlobal.ErpInfo).extendDbInstaceID);
            else
                return "FALSE;" + errMsg;
        }

        [ExcelFunction(IsHidden = true)]
        public static string RefreshViaAgent(string flNm)
        {
            string sonuc = "";
            try
            {
                 // The file is opened with UpdateLinks 0 and read-write access, because the
                 // refreshed result is saved back to the same file below.
                 Excel.Workbook workbook = ((Excel.Application)ExcelDnaUtil.Application).Workbooks.Open(flNm,0,false,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value,Missing.Value);

              
                // refreshAgentWorkbook catches and logs its own errors. "FALSE;" is returned only
                // when opening, saving or closing throws.
                refreshAgentWorkbook(workbook);
                workbook.Save();
                workbook.Close();
                Marshal.ReleaseComObject(workbook);

                 
                sonuc = "TRUE";
            }
            catch (Exception ex)
            {
                sonuc = "FALSE;" + ex.Message;
            }
            return sonuc;
        }
        private static int getWorkbookId(Excel.Workbook wb)
        {

            dynamic builtInProperty = wb.BuiltinDocumentProperties;

            dynamic prp = builtInProperty.Item("Category");
            string valProp = prp.value;

            Marshal.ReleaseComObject(prp);
            Marshal.ReleaseComObject(builtInProperty);


            // A workbook whose Category contains "(xlSmart)" takes its ID from the text after '#'.
            // For example, "(xlSmart) #42" gives "#42", then "42", then 42.
            if (!string.IsNullOrEmpty(valProp) && valProp.IndexOf("(xlSmart)") >= 0)
            {
              return Convert.ToInt32(valProp.Substring(valProp.IndexOf("#"),valProp.Length - valProp.IndexOf("#")).Replace("#",string.Empty));
            }

            int wbId = -1;

            // Otherwise the custom property named "ID" is used. If neither property is found, the
            // result is -1.
            dynamic custProperties = wb.CustomDocumentProperties;
            foreach (dynamic prop in custProperties)
            {
                if (prop.Name.Equals("ID"))
                {
                    wbId = Convert.ToInt32(prop.Value);

                    Marshal.ReleaseComObject(prop);

                    break;
                }
                else
                {
                    Marshal.ReleaseComObject(prop);
                }
            }

            Marshal.ReleaseComObject(custProperties);

            return wbId;
        }

        private static void refreshPivotAndTables(Excel.Workbook workbook, int workBookID)
        {

            Excel.Sheets worksheets = workbook.Worksheets;

            foreach (Excel.Worksheet sheet in worksheets)
            {

                Excel.PivotTables pivots = (Excel.PivotTables)sheet.PivotTables();

                if (pivots.Count > 0)
                {
                    foreach (Excel.PivotTable pt in pivots)
                    {
                        // An ID of 0 refreshes every pivot. Any other ID refreshes only pivots
                        // whose third underscore-separated name part equals it, for example
                        // "pv_sales_42" for ID 42.
                        if (workBookID == 0)
                        {
                            Excel.PivotCache cache = pt.PivotCache();
                            cache.Refresh();
                            Marshal.ReleaseComObject(cache);

                        }
                        else
                        {
                            string[] nameParts = pt.Name.Split('_');
                            if (nameParts.Length > 2 && nameParts[2].Equals(Convert.ToString(workBookID)))
                            {
                                Excel.PivotCache cache = pt.PivotCache();
                                cache.Refresh();
                                Marshal.ReleaseComObject(cache);
                            }

                        }

                        Marshal.ReleaseComObject(pt); ;
                    }

                }

                Marshal.ReleaseComObject(pivots);

                // Query tables are refreshed whatever the workbook ID.
                if (sheet.QueryTables.Count > 0)
                {
                    foreach (Excel.QueryTable queryTable in sheet.QueryTables)
                    {
                        queryTable.Refresh();

                        Marshal.ReleaseComObject(queryTable);
                    }
                }

                Marshal.ReleaseComObject(sheet);

            }


            Marshal.ReleaseComObject(worksheets);
                                     ((Excel.Application)ExcelDnaUtil.Application).CalculateFull();
        }

        private static void refreshAgentWorkbook(Excel.Workbook workbook)
        {
            try
            {
                ModelExecHelper helper = new ModelExecHelper();
                int workbookID = getWorkbookId(workbook);

                // Model views are refreshed for this workbook's ID before the pivot caches and
                // query tables that the same ID selects.
                helper.refreshViews(workbookID, false, 0);
                refreshPivotAndTables(workbook, workbookID);
            }
            catch (Exception ex)
            {
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "refreshCurrentSheet", ex);
            }
        }

        private static void refreshWorkbook(Excel.Workbook workbook)
        {
            try
            {

                ExcelHelper xlh = new ExcelHelper();
                ModelExecHelper helper = new ModelExecHelper();
                Excel.Application xlApp;
                xlApp = (Excel.Application)ExcelDnaUtil.Application;
                // The ID and the pivot refresh come from ExcelHelper and act on the active
                // workbook, not on the private helpers in this class.
                int workbookID = xlh.getWorkbookId(xlApp.ActiveWorkbook);


                helper.refreshViews(workbookID, false, 0);
                xlh.refreshPivotAndTables(false, 0);

            }
            catch (Exception ex)
            {
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "refreshCurrentSheet", ex);
            }
        }


    }
}
