/*
 * Drives the Excel instance that hosts the add-in: it puts report results into the active workbook
 * as query tables, as pivot tables with optional slicers and charts, or as single-cell formulas,
 * and it refreshes, inspects and restyles them. Report objects are named with a fixed prefix
 * followed by the report id, and the workbook's own id is kept in its document properties. Later
 * scans, refreshes and design exports find objects by parsing those names back. Pivot layouts
 * round-trip through an XML form: convertPivotDesignToXML and createFieldXML write it, and
 * convertXMLToPivotDesign replays it through the data-field, orientation, position and
 * number-format helpers. Batch methods open files in separate hidden Excel instances, then quit
 * and release them when done.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Linq;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;
using System.Data;
using ExcelDna.Integration;
using NavSmartLib.Helper;
using NavSmartLib.ViewModels;
using System.Xml.Linq;

namespace NavSmartXLAddIn
{
    /// <summary>
    /// Most methods work on the active workbook and active sheet of the host Excel instance.
    /// StartFirmTransition and GetSelectedExcelInfo instead work on files opened in separate
    /// instances.
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// The Excel instance the add-in is loaded into, taken from ExcelDna at construction; the
        /// test constructor leaves it null.
        /// </summary>
        Microsoft.Office.Interop.Excel.Application xlApp;

        /// <summary>
        /// Name prefixes for workbook connections, pivot tables and query tables. The report id is
        /// appended to each, and getActivePivotAndTables and exportReportDesign rely on this exact
        /// format to map objects back to reports.
        /// </summary>
        const string _connectionPrefix = "CON_LOGO_";
        const string _pivotPrefix = "PT_LOGO_";
        const string _tablePrefix = "QT_LOGO_";

        /// <summary>
        /// Used here only to release COM objects once workbooks and temporary Excel instances are
        /// finished with.
        /// </summary>
        NavSmartLib.Agent.TasksHelper taskHelper;

        /// <summary>
        /// Binds to the Excel instance hosting the add-in through ExcelDna, and builds the task
        /// helper from the shared base connection string.
        /// </summary>
        public ExcelHelper()
        {
            xlApp = (ExcelDna.Integration.ExcelDnaUtil.Application as Microsoft.Office.Interop.Excel.Application);

            taskHelper = new NavSmartLib.Agent.TasksHelper(NavSmartLib.AppGlobal.baseConnectionString);
        }

        /// <summary>
        /// Leaves both fields null, so any method that reaches xlApp or taskHelper fails with a
        /// null reference on an instance built this way.
        /// </summary>
        public ExcelHelper(bool Test)
        {
        }

        public Workbook getActiveWorkbook()
        {
            return xlApp.ActiveWorkbook;
        }

        /// <summary>
        /// Starts a new Excel application for every call and opens the file in it. The caller owns
        /// that instance, reaches it through the returned workbook's Application, and quits it with
        /// quitTempApp, as StartFirmTransition and GetSelectedExcelInfo do.
        /// </summary>
        public Workbook getWorkBookByPath(string excelFilePath)
        {
            Microsoft.Office.Interop.Excel.Application tempApp = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                return tempApp.Application.Workbooks.Open(excelFilePath);
            }
            catch
            {
                // If opening fails, no workbook reaches the caller, so the new instance is quit
                // here before the exception is rethrown.
                quitTempApp(tempApp);
                throw;
            }
        }

        /// <summary>
        /// Closes an instance from getWorkBookByPath and releases its COM reference. A null
        /// argument is ignored, which lets finally blocks call it whether or not an instance was
        /// created.
        /// </summary>
        private void quitTempApp(Microsoft.Office.Interop.Excel.Application app)
        {
            if (app == null) return;
            // With alerts off, Quit does not stop on a save prompt for workbooks still open, so
            // their unsaved changes are dropped.
            app.DisplayAlerts = false;
            app.Quit();
            taskHelper.releaseObject(app);
        }

        /// <summary>
        /// Aktif sayfa adını döner
        /// </summary>
        /// <returns></returns>
        public string getActiveSheetName()
        {
            return ((Worksheet)(xlApp.ActiveWorkbook.ActiveSheet)).Name;
        }

        /// <summary>
        /// Aktif hücreye göre pivot tablo veya sorgu için boş hücre döndürür
        /// </summary>
        public Range getDestinationCell(Range cell)
        {
            // Walks down the column from the given cell, one row per recursive call, until it
            // reaches a cell that is empty and belongs to no pivot table or query table.
            // OFFSET_VALUE stays 0, so each step moves exactly one row.
            Range newCell = cell.get_Offset(0, 0);
            int OFFSET_VALUE = 0;

            if (newCell.Value2 != null)
            {
                // A cell holding any value counts as occupied.
                newCell = getDestinationCell(newCell.get_Offset(OFFSET_VALUE + 1, 0));
            }
            else
            {
                Boolean found = true;
                try
                {
                    // Reading PivotTable throws when the cell lies outside every pivot table.
                    // Success means the empty cell still belongs to a pivot, so the search moves
                    // on.
                    PivotTable pt1 = newCell.get_Offset(OFFSET_VALUE, 0).PivotTable;
                    newCell = getDestinationCell(newCell.get_Offset(OFFSET_VALUE + 1, 0));
                }
                catch (Exception)
                {
                    found = false;
                }

                if (!found)
                {
                    try
                    {
                        // The same probe for query tables; an exception here leaves newCell as the
                        // free cell.
                        QueryTable qt1 = newCell.get_Offset(OFFSET_VALUE, 0).QueryTable;
                        newCell = getDestinationCell(newCell.get_Offset(OFFSET_VALUE + 1, 0));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // Only the outermost call starts on the active cell's row, so only it adds a gap: if
            // the search moved at all, five more rows are skipped. Example: with the active cell
            // at A1, values in A1 to A3 and A4 free, the search finds A4 and the method returns
            // A9. An active cell that is already free is returned unchanged.
            if (cell.Row == xlApp.ActiveCell.Row && newCell.Row != cell.Row)
            {
                newCell = newCell.get_Offset(5, 0);
            }

            return newCell;
        }

        /// <summary>
        /// Inserts the report's SQL result as a query table at the next free cell below the active
        /// cell. A workbook without an id is first stamped with the report's workbook id.
        /// </summary>
        public bool createTable(NavSmartLib.Helper.Report report)
        {
            Workbook wb = xlApp.ActiveWorkbook;
            Worksheet ws = (Worksheet)(xlApp.ActiveWorkbook.ActiveSheet);

            // -1 is getWorkbookId's "no id" result, so an id already present is not overwritten
            // here.
            if (getWorkbookId(wb) == -1)
            {
                setWorkbookId(wb, report.workbookId);
            }

            // Screen updating is switched back on after the refresh, also when the query throws.
            xlApp.ScreenUpdating = false;
            try
            {
                // The OLE DB provider prefix is joined to the shared connection string. The
                // destination comes from getDestinationCell, so existing results and other tables
                // are not overwritten.
                QueryTable qt = (QueryTable)ws.QueryTables.Add("OLEDB;Provider=SQLOLEDB.1;Auto Translate=False;Persist Security Info = True;"
                    + NavSmartLib.AppGlobal.baseConnectionStringWithoutApplicationNameForPivot, getDestinationCell(xlApp.ActiveCell), report.reportSql);
                qt.SavePassword = true;
                // Example: report id 42 gives the name QT_LOGO_42, which getActivePivotAndTables
                // later parses back to 42.
                string tableName = string.Format("{0}{1}", _tablePrefix, report.reportId);
                qt.Name = tableName;
                // Whole rows are inserted for the result, so content below the table is pushed
                // down instead of being overwritten.
                qt.RefreshStyle = XlCellInsertionMode.xlInsertEntireRows;
                // false runs the refresh in the foreground, so the data is in place before screen
                // updating is restored and the method returns.
                qt.Refresh(false);
            }
            finally
            {
                xlApp.ScreenUpdating = true;
            }
            return true;
        }

        /// <summary>
        /// Builds a pivot table over the report's SQL at the next free cell, then optionally adds
        /// slicers, replays a stored layout and adds a chart. Screen updating is switched off first
        /// and switched back on at the end.
        /// </summary>
        public bool createPivot(NavSmartLib.Helper.Report report)
        {
            Workbook wb = xlApp.ActiveWorkbook;
            Worksheet ws = (Worksheet)(xlApp.ActiveWorkbook.ActiveSheet);
            xlApp.ScreenUpdating = false;

            if (getWorkbookId(wb) == -1)
            {
                setWorkbookId(wb, report.workbookId);
            }

            PivotCache pc;
            PivotTable pt;

            string connectionName = string.Format("{0}{1}", _connectionPrefix, report.reportId);
            string pivotName = string.Format("{0}{1}", _pivotPrefix, report.reportId);

            // Excel versions below 12 get a pivot cache that carries its own connection string and
            // SQL command. Newer versions get a named workbook connection and a cache created from
            // it.
            if (NavSmartLib.AppGlobal.ExcelVersion < 12)
            {
                pc = wb.PivotCaches().Add(XlPivotTableSourceType.xlExternal, System.Type.Missing);
                pc.Connection = "OLEDB;Provider=SQLOLEDB.1;Auto Translate=False;Persist Security Info = True;" + NavSmartLib.AppGlobal.baseConnectionStringWithoutApplicationNameForPivot;
                pc.SavePassword = true;
                pc.BackgroundQuery = true;
                pc.MaintainConnection = true;
                pc.CommandType = XlCmdType.xlCmdSql;
                pc.CommandText = report.reportSql;
                pt = ws.PivotTables(System.Type.Missing).Add(pc, getDestinationCell(xlApp.ActiveCell), pivotName, System.Type.Missing, System.Type.Missing);
            }
            else
            {
                // The connection is given the CON_LOGO_ prefix plus the report id as both its name
                // and its description, and the pivot cache below looks it up by that same name.
                wb.Connections.Add(connectionName, connectionName, "OLEDB;Provider=SQLOLEDB.1;Auto Translate=False;Persist Security Info = True;"
                    + NavSmartLib.AppGlobal.baseConnectionStringWithoutApplicationNameForPivot, report.reportSql, XlCmdType.xlCmdSql);


                // Versions above 12 get version 14 pivot objects, and version 12 gets version 12
                // ones; the same value is used for both the cache and the table. Slicers and table
                // styling are applied only in this branch.
                XlPivotTableVersionList versionNo = NavSmartLib.AppGlobal.ExcelVersion > 12 ? XlPivotTableVersionList.xlPivotTableVersion14 : XlPivotTableVersionList.xlPivotTableVersion12;
                pc = wb.PivotCaches().Create(XlPivotTableSourceType.xlExternal, wb.Connections[connectionName], versionNo);
                pc.SavePassword = true;
                pt = pc.CreatePivotTable(getDestinationCell(xlApp.ActiveCell), pivotName, System.Type.Missing, versionNo);

                if (report.fields != null)
                {
                    // Counts the slicers placed so far, so that each new slicer is stacked below
                    // the previous one.
                    int slicerKey = 0;
                    for (int i = 0; i < report.fields.Count; i++)
                    {
                        if (report.fields[i].fldSlicer)
                        {
                            // Square brackets are stripped from the field name before it is used
                            // as the slicer's source field.
                            string fieldName = report.fields[i].fldName.Replace("[", string.Empty).Replace("]", string.Empty);
                            // Top is 10 + slicerKey * 100 points, left is 540, and the size is 100
                            // by 100. Example: the third flagged field (slicerKey 2) gets a slicer
                            // whose top edge is at 210 points.
                            wb.SlicerCaches.Add(pt, fieldName, System.Type.Missing).Slicers.Add(ws, System.Type.Missing, System.Type.Missing, System.Type.Missing, 10 + (slicerKey * 100), 540, 100, 100);
                            slicerKey++;
                        }
                    }
                }

                // Switches off the compact layout and turns on in-grid drag and drop, with banded
                // rows in the named built-in style.
                pt.SmallGrid = false;
                pt.ShowTableStyleRowStripes = true;
                pt.TableStyle2 = "PivotStyleMedium9";
                pt.InGridDropZones = true;
            }

            // For model type 3, the stored XML design keyed by the report's model name is applied
            // to the new table through convertXMLToPivotDesign.
            if (report.modelType == 3)
            {
                convertXMLToPivotDesign(report.modelName, pt);
            }
            // Crosstab reports also get a chart built from the table's main range, which excludes
            // the page fields.
            if (report.resultType == (int)ResultTypeOptions.CROSSTAB)
            {
                createPivotChart(pt.TableRange1, report.reportName);
            }

            xlApp.ScreenUpdating = true;
            return true;
        }

        /// <summary>
        /// Adds a clustered column chart on the active sheet, titled with the report name, at left
        /// 400 and top 50 points with a 500 by 500 size. Returns true whenever it completes.
        /// </summary>
        public bool createPivotChart(Range dataRange, string reportName)
        {
            Worksheet ws = (Worksheet)(xlApp.ActiveWorkbook.ActiveSheet);
            _Chart chart = (_Chart)ws.ChartObjects(System.Type.Missing).Add(400, 50, 500, 500).Chart;
            chart.ChartType = XlChartType.xlColumnClustered;
            chart.HasTitle = true;
            chart.ChartTitle.Text = reportName;
            chart.SetSourceData(dataRange, System.Type.Missing);
            // Of the label content flags, only the value flag is set, so labels show the numbers
            // without series or category names.
            chart.ApplyDataLabels(XlDataLabelsType.xlDataLabelsShowValue, false, true, false, false, false, true, false, System.Type.Missing, false);
            chart.ShowDataLabelsOverMaximum = true;
            return true;
        }

        /// <summary>
        /// Writes a worksheet formula into the next free cell. The formula passes the report SQL,
        /// as a quoted string, to NORVINO_OKU with 1 as its first argument.
        /// </summary>
        public bool createTotal(NavSmartLib.Helper.Report report)
        {
            // Line breaks are turned into spaces so the SQL fits on one line inside the formula
            // text.
            string sql = report.reportSql.Replace(Environment.NewLine, " ");
            Range dest = getDestinationCell(xlApp.ActiveCell);
            string formula = string.Format("=NORVINO_OKU(1,\"{0}\")", sql);
            // The text starts with '=', so Excel stores it as a formula and evaluates it.
            dest.set_Value(System.Type.Missing, formula);
            return true;
        }

        /// <summary>
        /// Aktif sayfa üzerindeki veya tüm sayfalardaki tüm pivot tabloları ve sorguları yeniler
        /// </summary>
        /// <param name="thisPage"></param>
        public void refreshPivotAndTables(bool thisPage, int workBookID)
        {
            // Walks every worksheet of the active workbook. With thisPage set, only the sheet
            // whose name equals the active sheet's name is handled.
            Sheets worksheets = xlApp.ActiveWorkbook.Worksheets;

            Worksheet wsa = (Worksheet)(xlApp.ActiveWorkbook.ActiveSheet);

            foreach (Worksheet ws in worksheets)
            {
                if (!thisPage || ws.Name.Equals(wsa.Name))
                {
                    PivotTables pivotTables = ws.PivotTables(System.Type.Missing);
                    if (pivotTables.Count > 0)
                    {
                        foreach (PivotTable pivot in pivotTables)
                        {
                            // With workBookID 0, every pivot cache on the chosen sheets is
                            // refreshed. Otherwise a pivot is refreshed only when the third
                            // underscore-separated part of its name equals workBookID: PT_LOGO_42
                            // splits into PT, LOGO and 42, so it matches 42. Names with fewer than
                            // three parts are skipped.
                            if (workBookID == 0)
                            {
                                pivot.PivotCache().Refresh();
                            }
                            else if (pivot.Name.Split('_').Length > 2 && pivot.Name.Split('_')[2].Equals(Convert.ToString(workBookID)))
                            {
                                pivot.PivotCache().Refresh();
                            }
                        }
                    }

                    // Query tables are refreshed with no name or id filter.
                    QueryTables queryTables = ws.QueryTables;
                    if (queryTables.Count > 0)
                    {
                        foreach (QueryTable query in queryTables)
                        {
                            // Passing Missing leaves each query table's own BackgroundQuery
                            // setting to decide whether the refresh waits.
                            query.Refresh(System.Type.Missing);
                        }
                    }
                }
            }

            // A full recalculation of every formula in all open workbooks follows, including
            // formula cells such as those written by createTotal.
            xlApp.CalculateFull();
        }

        /// <summary>
        /// Pivotları baglantıları yeniden yazarak Refresh Eder
        /// </summary>
        public void StartFirmTransition(string excelDestinationFolder, XlsmartViewModel worksheet, NavSmartLib.Helper.Report report)
        {
            // Opens a saved model in its own Excel instance and stamps it with the report's
            // workbook id. Every pivot and query table on the sheet named by worksheet.SHEET is
            // pointed at the current connection, and at this report's ##TempXLSMART table where it
            // reads one. The result is then saved to excelDestinationFolder, which is used as a
            // file path.
            Workbook wb = null;
            Microsoft.Office.Interop.Excel.Application tempApp = null;
            try
            {

                // An existing target file is updated in place. Otherwise the model at OLDMODELPATH
                // is opened and later saved as a copy at the target path.
                if (File.Exists(excelDestinationFolder))
                {
                    wb = getWorkBookByPath(excelDestinationFolder);
                }
                else
                {
                    wb = getWorkBookByPath(worksheet.OLDMODELPATH);
                }
                // Kept so the finally block can quit the instance that getWorkBookByPath started.
                tempApp = wb.Application;
                setWorkbookId(wb, report.workbookId);

                foreach (Worksheet ws in wb.Sheets)
                {
                    // Only the sheet named by worksheet.SHEET is rewritten; other sheets keep
                    // their commands and connections.
                    if (worksheet.SHEET == ws.Name)
                    {

                        PivotTables pts = ws.PivotTables(System.Type.Missing);

                        if (pts.Count > 0)
                        {
                            foreach (PivotTable pt in pts)
                            {
                                string oldCommandText = pt.PivotCache().CommandText as String;
                                string newCommandText = string.Empty;

                                // The match ignores case because of ToUpper. Example: with report
                                // id 12, a command reading select * from ##TempXLSMART_7 becomes
                                // SELECT * FROM ##TempXLSMART_12; any other command is kept as it
                                // is.
                                if (oldCommandText.ToUpper().Contains("##TEMPXLSMART"))
                                {
                                    newCommandText = "SELECT * FROM ##TempXLSMART_" + report.reportId;
                                }

                                pt.PivotCache().CommandText = newCommandText == string.Empty ? oldCommandText : newCommandText;

                                pt.PivotCache().SavePassword = true;
                                // The connection string is rebuilt from the shared one; unlike in
                                // createPivot, it carries no Auto Translate setting.
                                pt.PivotCache().Connection = "OLEDB;Provider=SQLOLEDB.1;Persist Security Info = True;" + NavSmartLib.AppGlobal.baseConnectionStringWithoutApplicationNameForPivot;
                                // Background queries are off, so RefreshTable finishes before the
                                // workbook is saved below.
                                pt.PivotCache().BackgroundQuery = false;
                                pt.RefreshTable();
                            }
                        }
                        QueryTables qts = ws.QueryTables;
                        if (qts.Count > 0)
                        {
                            foreach (QueryTable qt in qts)
                            {
                                string oldCommandText = qt.CommandText as String;
                                string newCommandText = string.Empty;

                                if (oldCommandText.ToUpper().Contains("##TEMPXLSMART"))
                                {
                                    newCommandText = "SELECT * FROM ##TempXLSMART_" + report.reportId;
                                }

                                qt.CommandText = newCommandText == string.Empty ? oldCommandText : newCommandText;

                                qt.SavePassword = true;
                                qt.Connection = "OLEDB;Provider=SQLOLEDB.1;Persist Security Info = True;" + NavSmartLib.AppGlobal.baseConnectionStringWithoutApplicationNameForPivot;
                                // The same rewrite for query tables. Refresh receives false from
                                // the property just set, so it runs in the foreground.
                                qt.BackgroundQuery = false;
                                qt.Refresh(qt.BackgroundQuery);
                            }
                        }
                    }
                }

                if (File.Exists(excelDestinationFolder))
                {
                    wb.Save();
                }
                else
                {
                    // SaveCopyAs writes the target file while the opened source file on disk stays
                    // as it was.
                    wb.SaveCopyAs(excelDestinationFolder);
                }
                // Marked as saved so that Close below neither saves the opened file nor prompts
                // about it.
                wb.Saved = true;

                wb.Close(System.Type.Missing);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; the finally block still releases the
                // workbook and quits the instance.
                NavSmartLib.logUtil.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "TermTransitionForm_ExcelError", ex);
                return;
            }
            finally
            {
                if (wb != null)
                {
                    // The workbook COM object is released whether or not the transition succeeded;
                    // the temporary Excel instance created by getWorkBookByPath is closed as well,
                    // discarding any unsaved changes.
                    taskHelper.releaseObject(wb);


                }
                quitTempApp(tempApp);
            }
        }

        /// <summary>
        /// Aktif sayfa üzerindeki ve tüm sayfalardaki tüm pivot tablo ve query tablo ID'lerini verir
        /// </summary>
        /// <returns></returns>
        public List<int> getActivePivotAndTables()
        {
            // Collects report ids from every worksheet of the active workbook, taken from pivot
            // tables named with the pivot prefix and query tables named with the table prefix.
            Sheets worksheets = xlApp.ActiveWorkbook.Worksheets;

            List<int> activeIDs = new List<int>();

            foreach (Worksheet ws in worksheets)
            {
                PivotTables pivotTables = ws.PivotTables(System.Type.Missing);
                if (pivotTables.Count > 0)
                {
                    foreach (PivotTable pivot in pivotTables)
                    {
                        // The prefix must start the name and is compared ignoring case. The rest
                        // of the name goes to StrToIntDef with -1 as its default, and only results
                        // of 0 or more are added. Example: pt_logo_15 passes the prefix test and
                        // leaves 15 to parse.
                        if (!string.IsNullOrWhiteSpace(pivot.Name) && pivot.Name.IndexOf(_pivotPrefix, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            int id = NavSmartLib.AppGlobal.StrToIntDef(pivot.Name.Remove(0, _pivotPrefix.Length), -1);

                            if (id >= 0) activeIDs.Add(id);
                        }
                    }
                }

                QueryTables queryTables = ws.QueryTables;
                if (queryTables.Count > 0)
                {
                    foreach (QueryTable query in queryTables)
                    {
                        if (!string.IsNullOrWhiteSpace(query.Name) && query.Name.IndexOf(_tablePrefix, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            int id = NavSmartLib.AppGlobal.StrToIntDef(query.Name.Remove(0, _tablePrefix.Length), -1);

                            // An id found on both a pivot and a query table is added twice,
                            // because the list is not de-duplicated.
                            if (id >= 0) activeIDs.Add(id);
                        }
                    }
                }
            }

            return activeIDs;
        }
        /// <summary>
        /// Raporları göster veya gizle   hide true false 
        /// </summary>    
        public bool showHideData(Boolean hide, int id)
        {
            // Stays false when the user answers No, or when id is 0 and the active workbook has no
            // positive id.
            bool result = false;

            // An id of 0 stands for the whole active workbook: its id goes to refreshViews with 0
            // as the report argument. Any other id is sent as the report argument with 0 as the
            // workbook. Both paths ask the user to confirm first.
            if (id == 0)
            {
                int workbookId = getWorkbookId(xlApp.ActiveWorkbook);
                if (workbookId > 0)
                {
                    NavSmartLib.Helper.ModelExecHelper modelExecHelper = new NavSmartLib.Helper.ModelExecHelper();

                    if (XtraMessageBox.Show(LocalizationHelper.localize("ExcelHelper_SureToContinue"), LocalizationHelper.localize("ExcelHelper_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        result = modelExecHelper.refreshViews(workbookId, hide, 0);
                    }
                }
            }
            else
            {
                NavSmartLib.Helper.ModelExecHelper modelExecHelper = new NavSmartLib.Helper.ModelExecHelper();

                if (XtraMessageBox.Show(LocalizationHelper.localize("ExcelHelper_SureToContinue"), LocalizationHelper.localize("ExcelHelper_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    result = modelExecHelper.refreshViews(0, hide, id);
                }
            }
            return result;
        }
        /// <summary>
        /// Aktif sayfaya ID yazar
        /// </summary>
        public void setWorkbookId(Workbook wb, int workbookId)
        {
            var CustomProperties = wb.CustomDocumentProperties;
            // Existence is judged by the custom "ID" property alone, so a workbook with the
            // Category marker but no such property gets it added.
            bool hasId = false;
            foreach (var objProp in CustomProperties)
            {
                if (objProp.Name.Equals("ID")) { hasId = true; break; }
            }
            if (hasId)
            {
                // An existing ID property only has its value replaced.
                CustomProperties["ID"].Value = workbookId;
            }
            else
            {
                // false is the link-to-content flag, so the new number property stores workbookId
                // directly.
                CustomProperties.Add("ID", false, Office.MsoDocProperties.msoPropertyTypeNumber, workbookId);
            }
        }

        /// <summary>
        /// Aktif sayfadaki ID yi okur
        /// </summary>
        /// <returns></returns>
        public int getWorkbookId(Workbook wb)
        {
            // A null workbook means the active one.
            if (wb == null) { wb = xlApp.ActiveWorkbook; }

            var BuiltInProperties = wb.BuiltinDocumentProperties;
            string sCategoryValue = BuiltInProperties.Item("Category").value;

            // The Category marker takes precedence over the custom ID property, so an id written
            // by setWorkbookId is not read while Category carries the marker. The id is everything
            // after the first '#', with '#' characters removed: a category of (xlSmart)#25 gives
            // 25.
            if (!string.IsNullOrEmpty(sCategoryValue) && sCategoryValue.IndexOf("(xlSmart)") >= 0)
            {
                return Convert.ToInt32((sCategoryValue.Substring((sCategoryValue.IndexOf("#")), sCategoryValue.Length - (sCategoryValue.IndexOf("#"))).Replace("#", string.Empty)));
            }

            // Otherwise the first custom property named exactly ID is converted to an integer. -1
            // means neither source holds an id, which createTable and createPivot test before
            // stamping one.
            var CustomProperties = wb.CustomDocumentProperties;
            foreach (var objProp in CustomProperties)
            {
                if (objProp.Name.Equals("ID"))
                {
                    return Convert.ToInt32(objProp.Value);
                }
            }

            return -1;
        }

        public bool exportReport(int reportId)
        {

            return true;
        }

        /// <summary>
        /// Looks through every worksheet of the active workbook for the pivot named with the pivot
        /// prefix plus reportId, and serializes its layout with convertPivotDesignToXML when found.
        /// Every branch sets result to true, so the return value does not show whether a pivot was
        /// found or XML was produced.
        /// </summary>
        public bool exportReportDesign(int reportId)
        {
            bool result = true;

            string pivotName = string.Format("{0}{1}", _pivotPrefix, reportId);

            Sheets worksheets = xlApp.ActiveWorkbook.Worksheets;

            PivotTable pt = null;
            foreach (Worksheet ws in worksheets)
            {
                PivotTables pts = ws.PivotTables(System.Type.Missing);

                if (pts.Count > 0)
                {
                    foreach (PivotTable pte in pts)
                    {
                        if (pte.Name == pivotName)
                        {
                            pt = pte;
                            // break leaves only the inner loop, so scanning continues through the
                            // remaining sheets, and a same-named pivot on a later sheet replaces
                            // the earlier match.
                            break;
                        }
                    }
                }
            }

            if (pt != null)
            {
                if (!string.IsNullOrEmpty(convertPivotDesignToXML(pt)))
                {
                    result = true;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true; ;
            }

            return result;
        }
        /// <summary>
        /// PivotTable referansını XML haline getirir
        /// </summary>
        /// <param name="pivotTable"></param>
        /// <returns></returns>
        public string convertPivotDesignToXML(PivotTable pivotTable)
        {
            // Serializes the pivot layout into an x:PivotTable element in Excel's office XML
            // namespace, inside a root named xml. convertXMLToPivotDesign reads the same element
            // names back.
            XNamespace wsNameSpace = "urn:schemas-microsoft-com:office:excel";
            XElement doc = new XElement("xml",
                    new XAttribute(XNamespace.Xmlns + "x",
                    wsNameSpace));

            XElement root = new XElement(wsNameSpace + "PivotTable");
            doc.Add(root);

            // Calculated fields are collected first but not written on their own. They only serve
            // to drop same-named entries from the field list and to fill in data fields built on
            // them.
            List<XElement> dfColumns = new List<XElement>();

            foreach (PivotField cPf in pivotTable.CalculatedFields())
            {
                XElement element = createFieldXML(cPf, wsNameSpace);
                dfColumns.Add(element);
            }

            foreach (PivotField pf in pivotTable.PivotFields())
            {
                XElement element = createFieldXML(pf, wsNameSpace);
                Boolean addElement = true;

                // The values pseudo-field is marked with an empty DataField child, which the
                // import uses to restore whether values run down rows or across columns.
                if (pf.Name == pivotTable.DataPivotField.Name)
                {
                    element.Add(new XElement(wsNameSpace + "DataField"));
                }
                else
                {
                    // Any other field that shares a calculated field's name is left out.
                    foreach (XElement dfc in dfColumns)
                    {
                        if ((string)dfc.Element(wsNameSpace + "Name") == (string)element.Element(wsNameSpace + "Name"))
                        {
                            addElement = false;
                            break;
                        }
                    }
                }

                if (addElement)
                {
                    root.Add(element);
                }
            }

            // Each data field whose ParentField names a calculated field takes that field's name
            // and formula, so the import can recreate it. Example: a data field over a calculated
            // field Margin is written with Name Margin and Margin's expression.
            foreach (PivotField pf in pivotTable.DataFields)
            {
                XElement element = createFieldXML(pf, wsNameSpace);

                foreach (XElement dfc in dfColumns)
                {
                    if ((string)dfc.Element(wsNameSpace + "Name") == (string)element.Element(wsNameSpace + "ParentField"))
                    {
                        element.Element(wsNameSpace + "Name").Value = (string)dfc.Element(wsNameSpace + "Name");
                        element.Add(new XElement(wsNameSpace + "Expression", (string)dfc.Element(wsNameSpace + "Expression")));
                    }
                }

                root.Add(element);
            }

            StringWriter sw = new StringWriter();

            doc.Save(sw);
            return sw.ToString();
        }
        /// <summary>
        /// XmlElement oluşturur
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public XElement createFieldXML(PivotField pf, XNamespace x)
        {
            // Builds one x:PivotField element with Name always present and the other children only
            // when the field exposes them. A property read that throws for this kind of field just
            // leaves its child out.
            XElement fieldElement = new XElement(x + "PivotField");
            fieldElement.Add(new XElement(x + "Name", pf.Name));
            // Hidden or unrecognized orientations give an empty string and no Orientation child;
            // on import, a missing orientation hides the field.
            string orientation = getPivotOrientation(pf);
            if (!string.IsNullOrEmpty(orientation))
            {
                fieldElement.Add(new XElement(x + "Orientation", orientation));
            }
            try
            {
                fieldElement.Add(new XElement(x + "NumberFormat", pf.NumberFormat));
            }
            catch (Exception)
            {

            }

            try
            {
                // ParentField is written only when the source name differs from the display name
                // and does not start with '-'. Example: a data field captioned Sum of Amount over
                // the field Amount gets ParentField Amount.
                if (pf.SourceName != pf.Name && pf.SourceName.Substring(0, 1) != "-")
                {
                    fieldElement.Add(new XElement(x + "ParentField", pf.SourceName));
                }
            }
            catch (Exception)
            {

            }

            try
            {
                // Every '=' in the formula text is removed, not only the leading one.
                fieldElement.Add(new XElement(x + "Expression", pf.Formula.Replace("=", string.Empty)));
            }
            catch (Exception)
            {

            }

            try
            {
                // Only average is told apart; every other summary function, including count, is
                // written as Sum.
                string OpFunction = "Sum";
                if (pf.Function == XlConsolidationFunction.xlAverage)
                {
                    OpFunction = "Avg";
                }
                fieldElement.Add(new XElement(x + "Function", OpFunction));
            }
            catch (Exception)
            {

            }

            try
            {
                string calculation = string.Empty;
                // Only percent of grand total and percent of column total are recorded; any other
                // Show Values As setting produces no ShowAs child.
                if (pf.Calculation == XlPivotFieldCalculation.xlPercentOfTotal) { calculation = "ShowAsPercentOfGrandTotal"; }
                else if (pf.Calculation == XlPivotFieldCalculation.xlPercentOfColumn) { calculation = "ShowAsPercentOfColumnTotal"; }

                if (!string.IsNullOrEmpty(calculation))
                {
                    fieldElement.Add(new XElement(x + "ShowAs", calculation));
                }
            }
            catch (Exception)
            {

            }

            if (pf.Position >= 0)
            {
                fieldElement.Add(new XElement(x + "Position", pf.Position));
            }

            return fieldElement;
        }
        /// <summary>
        /// Excellerin üzerindeki veriyi NORVINO üzerinden kullanıcı ve firmaya göre filtreleyerek result olarak döner
        /// </summary>
        /// <param name="excelPaths"></param>
        /// <returns></returns>
        public List<XlsmartViewModel> GetSelectedExcelInfo(string[] excelPaths)
        {
            // Returns the report rows whose workbook id matches the id stored in one of the given
            // files. Each returned row is tagged with that file's path and with REPORTSTATUS set
            // to true.
            List<XlsmartViewModel> result = new List<XlsmartViewModel>();
            List<XlsmartViewModel> returnResult = new List<XlsmartViewModel>();

            Workbook wb = null;
            Microsoft.Office.Interop.Excel.Application tempApp = null;
            try
            {
                NavSmartLib.Helper.ModelExecHelper modelExecHelper = new NavSmartLib.Helper.ModelExecHelper();
                // All workbook report rows are loaded once, up front, and matched in memory for
                // every file.
                foreach (DataRow dataRow in modelExecHelper.listWorkbookReports(0).Rows)
                {
                    XlsmartViewModel xlsmartViewModel = new XlsmartViewModel(dataRow);
                    result.Add(xlsmartViewModel);
                }

                foreach (string excelPath in excelPaths)
                {
                    FileInfo excelFile = new FileInfo(excelPath);

                    // Each file gets its own Excel instance, which is quit before the next file is
                    // opened, so at most one such instance is open at a time.
                    wb = getWorkBookByPath(excelPath);
                    tempApp = wb.Application;
                    // A file without an id gives -1, which matches only rows whose WORKBOOKID is
                    // -1.
                    int workBookId = getWorkbookId(wb);

                    var tempQuery = result.Where(x => x.WORKBOOKID == workBookId).ToList();

                    if (tempQuery.Assigned())
                    {
                        foreach (var item in tempQuery)
                        {
                            // If two files carry the same id, the same row objects are added
                            // again, and OLDMODELPATH ends up holding the later file's path.
                            item.OLDMODELPATH = excelPath;
                            item.REPORTSTATUS = true;
                            returnResult.Add(item);
                        }
                    }

                    if (wb != null)
                    {
                        // false is passed for SaveChanges, so the file on disk is left as it was.
                        wb.Close(false, System.Type.Missing, System.Type.Missing);
                        taskHelper.releaseObject(wb);
                    }
                    quitTempApp(tempApp);
                    // Cleared so the finally block does not quit the same instance a second time.
                    tempApp = null;
                }
            }
            catch (Exception ex)
            {
                // An error stops the loop, but the rows matched so far are still returned, and the
                // finally block quits any instance left open by the failing file.
                NavSmartLib.logUtil.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "TermTransitionForm_ExcelError", ex);
            }
            finally
            {
                quitTempApp(tempApp);
            }
            return returnResult;
        }
        /// <summary>
        /// Aktif Alana TEmplate olarak ayarlanmış Dizaynı getirir.
        /// </summary>
        /// <param name="reportKey"></param>
        /// <param name="pivotTable"></param>
        /// <returns></returns>
        public bool convertXMLToPivotDesign(string reportKey, PivotTable pivotTable)
        {
            // Applies a stored design, fetched by report key from the DESIGN field, to the pivot
            // table in three passes: data fields are added, orientations are set, and positions
            // are applied last. Returns true only if all passes finish; an exception returns false
            // and leaves the changes made so far in place.
            bool result = false;
            try
            {
                // Field names are captured before any calculated fields are added, so the
                // orientation pass only touches fields the table had from the start.
                List<string> oldFields = new List<string>();
                foreach (PivotField pf in pivotTable.PivotFields())
                {
                    oldFields.Add(pf.Name);
                }

                string XmlText = new NavSmartLib.Helper.ModelExecHelper().getReportStringFieldByKey(reportKey, "DESIGN");

                if (string.IsNullOrEmpty(XmlText))
                {
                    return result;
                }

                // The first node under the parsed root is taken as the PivotTable element,
                // matching the layout that convertPivotDesignToXML writes.
                XElement root = (XElement)XElement.Parse(XmlText).FirstNode;
                XNamespace x = "urn:schemas-microsoft-com:office:excel";
                // An element the field lacks becomes null in the XMLPivotField, while an empty
                // element, such as the DataField marker, becomes an empty string.
                IEnumerable<XMLPivotField> allFields1 = from field in root.Descendants(x + "PivotField")
                                                        select new XMLPivotField(
                                                            (string)field.Element(x + "Name"),
                                                            null,
                                                            (string)field.Element(x + "DataField"),
                                                            (string)field.Element(x + "Function"),
                                                            (string)field.Element(x + "Orientation"),
                                                            (string)field.Element(x + "Position"),
                                                            (string)field.Element(x + "Expanded"),
                                                            (string)field.Element(x + "ParentField"),
                                                            (string)field.Element(x + "PLName"),
                                                            (string)field.Element(x + "NumberFormat"),
                                                            XMLPivotFieldTypeEnum.Field,
                                                            (string)field.Element(x + "Expression"),
                                                            (string)field.Element(x + "ShowAs")
                                                                )
                                    ;

                // PLTotal elements become data-field entries that take their Caption and Operator;
                // convertPivotDesignToXML itself writes no such elements.
                IEnumerable<XMLPivotField> allFields2 = from field in root.Descendants(x + "PLTotal")
                                                        select new XMLPivotField(
                                                            (string)field.Element(x + "Name"),
                                                            (string)field.Element(x + "Caption"),
                                                            null,
                                                            (string)field.Element(x + "Operator"),
                                                            (string)field.Element(x + "Orientation"),
                                                            null,
                                                            null,
                                                            (string)field.Element(x + "ParentField"),
                                                            null,
                                                            (string)field.Element(x + "NumberFormat"),
                                                            XMLPivotFieldTypeEnum.DataField,
                                                            null, null)
                                            ;
                // Concat is lazy, so each loop below runs the XML queries again and builds fresh
                // XMLPivotField objects.
                allFields1 = allFields1.Concat(allFields2);

                foreach (var currentPivotField in allFields1)
                {
                    // Only data-field entries are added here, and this happens before the
                    // orientation pass, so the fields exist when their formats and orientations
                    // are applied.
                    if (currentPivotField.FieldType == XMLPivotFieldTypeEnum.DataField)
                    {
                        addPivotDataField(pivotTable, currentPivotField);
                    }
                }

                foreach (var currentPivotField in allFields1)
                {
                    // The values pseudo-field follows the DataField marker: Row puts values down
                    // rows, and any other orientation puts them across columns.
                    if (currentPivotField.DataField != null)
                    {
                        if (currentPivotField.Orientation == "Row")
                        {
                            pivotTable.DataPivotField.Orientation = XlPivotFieldOrientation.xlRowField;
                        }
                        else
                        {
                            pivotTable.DataPivotField.Orientation = XlPivotFieldOrientation.xlColumnField;
                        }
                        // A position of -1 leaves the values field where it is.
                        if (Convert.ToInt32(currentPivotField.Position) != -1)
                        {
                            pivotTable.DataPivotField.Position = currentPivotField.Position;
                        }
                    }
                    else
                    {
                        if (currentPivotField.FieldType == XMLPivotFieldTypeEnum.DataField)
                        {
                            foreach (PivotField pf in pivotTable.DataFields)
                            {
                                // A data field matches by Name or by PLName and then gets its
                                // number format and orientation.
                                if (pf.Name == currentPivotField.Name || pf.Name == currentPivotField.PLName)
                                {
                                    setPivotNumberFormat(pf, false, currentPivotField.NumberFormat);
                                    setPivotOrientation(pf, currentPivotField.Orientation);
                                }
                            }
                        }
                        else if (oldFields.IndexOf(currentPivotField.Name) >= 0)
                        {
                            // Ordinary fields are reoriented only if they existed before the
                            // import.
                            foreach (PivotField pf in pivotTable.PivotFields())
                            {
                                if (pf.Name == currentPivotField.Name)
                                {
                                    setPivotOrientation(pf, currentPivotField.Orientation);
                                }
                            }
                        }
                    }
                }

                // Positions are set last and only over visible fields, because a position counts
                // within the area a field was just moved into.
                foreach (var currentPivotField in allFields1)
                {
                    foreach (PivotField pf in pivotTable.VisibleFields)
                    {
                        if (pf.Name == currentPivotField.Name && currentPivotField.Position != null)
                        {
                            setPivotPosition(pivotTable, pf, currentPivotField.Orientation, currentPivotField.Position);
                        }
                    }
                }
                result = true;
            }
            catch (Exception) { }
            return result;
        }
        /// <summary>
        /// XMLPivotField'ı PivotTable'a veri alanı olarak ekler
        /// </summary>
        /// <param name="pivotTable"></param>
        /// <param name="field"></param>
        public void addPivotDataField(PivotTable pivotTable, XMLPivotField field)
        {
            // An entry with an expression but no ShowAs becomes a calculated field, not a data
            // field over a source field.
            if (!string.IsNullOrEmpty(field.Expression) && string.IsNullOrEmpty(field.Calculation))
            {
                addCalculatedDataField(pivotTable, field);
                return;
            }

            // Avg selects average; any other value, including null, sums.
            XlConsolidationFunction fun = XlConsolidationFunction.xlSum;
            if (field.OpFunction == "Avg")
            {
                fun = XlConsolidationFunction.xlAverage;
            }

            foreach (PivotField pf in pivotTable.PivotFields())
            {
                // The first field in PivotFields order is used if it equals ParentField or its
                // name occurs anywhere in the expression, and the method then returns. Because
                // this is a substring test, Amount also matches an expression that mentions
                // NetAmount. Nothing is added when no field matches.
                if ((!string.IsNullOrEmpty(field.ParentField) && pf.Name == field.ParentField) || (!string.IsNullOrEmpty(field.Expression) && field.Expression.Contains(pf.Name)))
                {
                    PivotField data = pivotTable.AddDataField(pf, field.Name, fun);
                    switch (field.Calculation)
                    {
                        case "ShowAsPercentOfGrandTotal":
                            data.Calculation = XlPivotFieldCalculation.xlPercentOfTotal;
                            break;
                        case "ShowAsPercentOfColumnTotal":
                            data.Calculation = XlPivotFieldCalculation.xlPercentOfColumn;
                            break;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Expressionla calculated fileld ekler
        /// </summary>
        /// <param name="pivotTable"></param>
        /// <param name="field"></param>
        public void addCalculatedDataField(PivotTable pivotTable, XMLPivotField field)
        {
            // Example: [Measures].[Qty]*[Price] becomes Qty*Price. The Measures qualifier, the
            // literal "Toplam " and all square brackets are removed, so the formula names plain
            // fields.
            string expressionTemp = field.Expression.Replace("[Measures].", string.Empty).Replace("Toplam ", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);

            // true is the standard-formula flag; the new field is then moved into the data area.
            PivotField pf = pivotTable.CalculatedFields().Add(field.Name, expressionTemp, true);
            pf.Orientation = XlPivotFieldOrientation.xlDataField;
        }
        /// <summary>
        /// PivotFieldten orientationu getirir
        /// </summary>
        /// <param name="pf"></param>
        /// <returns></returns>
        public string getPivotOrientation(PivotField pf)
        {
            // Returns the names that setPivotOrientation accepts; hidden and any other orientation
            // give an empty string.
            switch (pf.Orientation)
            {
                case XlPivotFieldOrientation.xlRowField:
                    return "Row";
                case XlPivotFieldOrientation.xlColumnField:
                    return "Column";
                case XlPivotFieldOrientation.xlPageField:
                    return "Page";
                case XlPivotFieldOrientation.xlDataField:
                    return "Data";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Pivot.Fieldlerin ortientationunu set eder
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="orientation"></param>
        public void setPivotOrientation(PivotField pf, string orientation)
        {
            // The orientation is assigned only when it differs from the current one. Filter and
            // Page both mean the report filter area. Null, empty or unknown text hides the field,
            // because a C# switch on a null string falls to default.
            switch (orientation)
            {
                case "Row":
                    if (pf.Orientation != XlPivotFieldOrientation.xlRowField)
                        pf.Orientation = XlPivotFieldOrientation.xlRowField;
                    break;
                case "Column":
                    if (pf.Orientation != XlPivotFieldOrientation.xlColumnField)
                        pf.Orientation = XlPivotFieldOrientation.xlColumnField;
                    break;
                case "Filter":
                case "Page":
                    if (pf.Orientation != XlPivotFieldOrientation.xlPageField)
                        pf.Orientation = XlPivotFieldOrientation.xlPageField;
                    break;
                case "Data":
                    if (pf.Orientation != XlPivotFieldOrientation.xlDataField)
                        pf.Orientation = XlPivotFieldOrientation.xlDataField;
                    break;
                default:
                    if (pf.Orientation != XlPivotFieldOrientation.xlHidden)
                        pf.Orientation = XlPivotFieldOrientation.xlHidden;
                    break;
            }
        }
        /// <summary>
        /// Pivot.Fieldlerin PositionUnu set eder
        /// </summary>
        /// <param name="pivotTable"></param>
        /// <param name="pf"></param>
        /// <param name="orientation"></param>
        /// <param name="position"></param>
        public void setPivotPosition(PivotTable pivotTable, PivotField pf, string orientation, string position)
        {
            // The text is converted with Convert.ToInt32, so null gives 0, and non-numeric text
            // throws, which convertXMLToPivotDesign turns into a false result.
            int pos = Convert.ToInt32(position);
            PivotFields pFields = null;
            switch (orientation)
            {
                case "Row":
                    pFields = pivotTable.RowFields as PivotFields;
                    break;
                case "Column":
                    pFields = pivotTable.ColumnFields as PivotFields;
                    break;
                case "Filter":
                case "Page":
                    pFields = pivotTable.PageFields as PivotFields;
                    break;
                case "Data":
                    pFields = pivotTable.DataFields as PivotFields;
                    break;
            }
            // The position is set only if the target area holds at least that many fields: with
            // three row fields, 2 is applied and 4 is ignored. An unknown orientation leaves
            // pFields null, and nothing changes.
            if (pFields != null && pFields.Count >= pos)
            {
                pf.Position = pos;
            }

        }
        /// <summary>
        /// PivotFieldlerin Numberformatını Set Eder
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="isGroupedDate"></param>
        /// <param name="format"></param>
        public void setPivotNumberFormat(PivotField pf, Boolean isGroupedDate, string format)
        {
            // Null formats, Standard and grouped-date fields are left alone. Every "Percent" in
            // the text becomes 0.00%, so a stored format of Percent is applied as 0.00%.
            if (format != null && !isGroupedDate && !format.Equals("Standard"))
            {
                format = format.Replace("Percent", "0.00%");
                pf.NumberFormat = format;
            }
        }
    }
}
