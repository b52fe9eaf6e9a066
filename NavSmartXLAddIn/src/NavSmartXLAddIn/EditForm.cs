/*
 * Shows a grid of reports from ModelExecHelper.listWorkbookReports and lets the user pick, erase,
 * refresh, hide or redesign them. The list is scoped by the id in _passVal.IntVal, or by 0 when
 * "all reports" is checked. A row whose WORKBOOKID equals _passVal.IntVal and whose ID is in
 * _idList counts as a report of this workbook. Such rows are drawn red and can be edited,
 * refreshed and hidden but not erased. Other rows of this workbook are gray italic, and rows of
 * other workbooks can only be erased. Edit writes the chosen report ID back into the shared
 * IntPassClass and ends the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NavSmartLib;
using NavSmartLib.Helper;
using NavSmartLib.Management;
using Report = NavSmartLib.Helper.Report;

namespace NavSmartXLAddIn
{
    public partial class EditForm : XtraForm
    {
        /// <summary>
        /// Shared with the caller and used both ways: on entry IntVal holds the workbook id that
        /// scopes the list and the row checks; btnOk_Click overwrites it with the chosen report ID.
        /// </summary>
        public IntPassClass _passVal;

        /// <summary>
        /// Report IDs that, together with a WORKBOOKID equal to _passVal.IntVal, mark a row as a
        /// report of this workbook; every button and style check uses this pair.
        /// </summary>
        public List<int> _idList;

        /// <summary>
        /// Kept for the form's lifetime, but each menu call asks it for a fresh model list (reNew:
        /// true).
        /// </summary>
        private DynamicModelHelper _dynamicModelHelper = new DynamicModelHelper();

        /// <summary>
        /// Stores both arguments before InitializeComponent, so they are set before any
        /// designer-wired event can fire.
        /// </summary>
        public EditForm(IntPassClass param, List<int> idList)
        {
            logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm.1");
            _passVal = param;
            logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm.2");
            _idList = idList;
            logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm.3");
            InitializeComponent();
            logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm.4");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Any exception during setup is logged and swallowed, so the form still opens, possibly
        /// with an empty grid or default button states.
        /// </summary>
        private void EditForm_Load(object sender, EventArgs e)
        {
            logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.1");
            try
            {
                LocalizationHelper.localizeForm(this);
                logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.2");
                LoadReports();
                logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.3");
                chkAllReports.Checked = false;
                logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.4");
                // GetDataRow returns null when nothing is focused, for example when the list is
                // empty, and the button check is then skipped.
                DataRow dataRow = gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle);
                logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.5");
                if (dataRow != null)
                {
                    logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.6");
                    int workbookId = Convert.ToInt32(dataRow["WORKBOOKID"]);
                    logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.7");
                    int reportId = Convert.ToInt32(dataRow["ID"]);
                    logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.8");
                    // Only the erase button is set here, because the edit, refresh and hide
                    // buttons start enabled; e.g. IntVal 5 and _idList {12}: a first row with
                    // WORKBOOKID 5 and ID 12 disables erase.
                    if (workbookId == _passVal.IntVal && _idList.Contains(reportId))
                    {
                        logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.9");
                        btnErase.Enabled = false;
                        logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.10");
                        setFormCaption(allReports: false);
                        logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.11");
                    }
                }
                logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.12");
                gridControlReports.Refresh();
                logUtil.Debug(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load.13");
            }
            catch (Exception exception)
            {
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "EditForm_Load", exception);
            }
        }

        /// <summary>
        /// Rebuilds the grid's data source from _passVal.IntVal alone, without reading
        /// chkAllReports; called on load and after the model designer returns OK.
        /// </summary>
        private void LoadReports()
        {
            // With no IntPassClass, IntVal defaults to 0, the same id that chkAllReports passes
            // for the all-reports list.
            if (_passVal == null)
            {
                _passVal = new IntPassClass
                {
                    IntVal = 0
                };
            }
            editFormMenuShowUserModel.Caption = LocalizationHelper.localize("EditForm_EditFormMenuShowUserModel");
            ModelExecHelper modelExecHelper = new ModelExecHelper();
            gridControlReports.DataSource = modelExecHelper.listWorkbookReports(_passVal.IntVal);
            gridControlReports.Refresh();
        }

        /// <summary>
        /// Negative row handles (group or special rows) and the invalid handle are rejected, so
        /// only a real data row can become the dialog result.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (gridViewReports.FocusedColumn == null)
            {
                return;
            }
            if (gridViewReports.FocusedRowHandle >= 0)
            {
                // From here on IntVal holds a report ID, not a workbook id; setting DialogResult
                // ends a ShowDialog call and the caller reads the ID from the shared object.
                _passVal.IntVal = Convert.ToInt32(gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle)["ID"]);
                base.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Exports the focused report by its ID through ExcelHelper, with the same focus checks as
        /// btnOk_Click.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (gridViewReports.FocusedColumn == null)
            {
                return;
            }
            if (gridViewReports.FocusedRowHandle >= 0)
            {
                int id = Convert.ToInt32(gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle)["ID"]);
                ExcelHelper excelHelper = new ExcelHelper();
                excelHelper.exportReport(id);
            }
        }

        /// <summary>
        /// Erases the focused report only after a confirmation; reports of this workbook are
        /// refused with a warning before anything is deleted.
        /// </summary>
        private void btnErase_Click(object sender, EventArgs e)
        {
            if (gridViewReports.FocusedColumn == null)
            {
                return;
            }
            if (gridViewReports.FocusedRowHandle >= 0)
            {
                DataRow dataRow = gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle);
                if (dataRow != null)
                {
                    int workbookId = Convert.ToInt32(dataRow["WORKBOOKID"]);
                    int reportId = Convert.ToInt32(dataRow["ID"]);
                    if (workbookId == _passVal.IntVal && _idList.Contains(reportId))
                    {
                        // The OKCancel result of this warning is ignored; the method returns
                        // whatever the user clicks.
                        XtraMessageBox.Show(gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle)["REPORTNAME"]?.ToString() + LocalizationHelper.localize("EditForm_NoErase"), LocalizationHelper.localize("EditForm_Warning"), MessageBoxButtons.OKCancel);
                        return;
                    }
                }
                DialogResult dialogResult = XtraMessageBox.Show(gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle)["REPORTNAME"]?.ToString() + LocalizationHelper.localize("EditForm_EraseQuestion"), LocalizationHelper.localize("EditForm_Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                ModelExecHelper modelExecHelper = new ModelExecHelper();
                if (dialogResult == DialogResult.OK)
                {
                    // deleteReports returns a bool; the success message appears only on true, but
                    // the list is reloaded either way.
                    if (modelExecHelper.deleteReports(Convert.ToInt32(gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle)["ID"])))
                    {
                        XtraMessageBox.Show(LocalizationHelper.localize("EditForm_ReportErase"));
                    }
                    // Reloads with the same scope the checkbox currently selects: 0 for all
                    // reports, otherwise the workbook id.
                    gridControlReports.DataSource = ((!chkAllReports.Checked) ? modelExecHelper.listWorkbookReports(_passVal.IntVal) : modelExecHelper.listWorkbookReports(0));
                }
            }
            gridControlReports.Refresh();
        }

        private void chkAllReports_CheckedChanged(object sender, EventArgs e)
        {
            // The row is read before the data source is replaced, so the button checks below use
            // the row focused in the previous list.
            DataRow dataRow = gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle);
            // In all-reports mode edit, refresh and hide start disabled, and refresh and hide come
            // back only if the previously focused row is a report of this workbook.
            if (chkAllReports.Checked)
            {
                gridControlReports.DataSource = new ModelExecHelper().listWorkbookReports(0);
                btnOk.Enabled = false;
                btnRefresh.Enabled = false;
                btnHideInfo.Enabled = false;
                if (dataRow != null)
                {
                    int workbookId = Convert.ToInt32(dataRow["WORKBOOKID"]);
                    int reportId = Convert.ToInt32(dataRow["ID"]);
                    if (workbookId == _passVal.IntVal && _idList.Contains(reportId))
                    {
                        btnRefresh.Enabled = true;
                        btnHideInfo.Enabled = true;
                        btnErase.Enabled = false;
                    }
                    else
                    {
                        btnErase.Enabled = true;
                    }
                }
                setFormCaption(allReports: true);
            }
            else if (!chkAllReports.Checked)
            {
                // Whatever the row check below finds, the two lines after it leave erase disabled
                // and the caption in this-workbook mode.
                gridControlReports.DataSource = new ModelExecHelper().listWorkbookReports(_passVal.IntVal);
                if (dataRow != null)
                {
                    int workbookId = Convert.ToInt32(dataRow["WORKBOOKID"]);
                    int reportId = Convert.ToInt32(dataRow["ID"]);
                    if (workbookId == _passVal.IntVal && _idList.Contains(reportId))
                    {
                        btnOk.Enabled = true;
                        btnRefresh.Enabled = true;
                        btnHideInfo.Enabled = true;
                        btnErase.Enabled = false;
                        setFormCaption(allReports: false);
                    }
                }
                btnErase.Enabled = false;
                setFormCaption(allReports: false);
            }
            gridControlReports.Refresh();
        }

        /// <summary>
        /// Styles rows while they are drawn; e.g. with IntVal 5 and _idList {12, 14}: WORKBOOKID 5
        /// and ID 12 is red, WORKBOOKID 5 and ID 13 is gray italic, and WORKBOOKID 7 keeps the
        /// default look.
        /// </summary>
        private void gridViewReports_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                GridView gridView = sender as GridView;
                if (e.RowHandle >= 0)
                {
                    // The hidden WORKBOOKID and ID columns are found by field name and parsed from
                    // their display text; text that does not parse throws, and the catch below
                    // leaves the row unstyled.
                    int workbookId = Convert.ToInt32(gridView.GetRowCellDisplayText(e.RowHandle, gridView.Columns["WORKBOOKID"]));
                    int reportId = Convert.ToInt32(gridView.GetRowCellDisplayText(e.RowHandle, gridView.Columns["ID"]));
                    if (workbookId == _passVal.IntVal)
                    {
                        if (!_idList.Contains(reportId))
                        {
                            e.Appearance.ForeColor = Color.Gray;
                            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic);
                        }
                        else
                        {
                            e.Appearance.ForeColor = Color.Red;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "gridViewReports_RowStyle", exception);
            }
        }

        /// <summary>
        /// FocusedRowHandle equals int.MinValue, the grid's invalid handle, when no row is focused;
        /// only a real data row's ID reaches ExcelMenuHelper.
        /// </summary>
        private void btnHideInfo_Click(object sender, EventArgs e)
        {
            if (gridViewReports.FocusedRowHandle != int.MinValue)
            {
                DataRow dataRow = gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle);
                if (dataRow != null)
                {
                    int id = Convert.ToInt32(dataRow["ID"]);
                    ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
                    // hideTables is called with hideAll false. Only the focused report's ID is
                    // passed.
                    excelMenuHelper.hideTables(hideAll: false, id);
                }
            }
        }

        /// <summary>
        /// Refreshes the workbook tables of the focused report through ExcelMenuHelper, keyed by
        /// its ID.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (gridViewReports.FocusedRowHandle != int.MinValue)
            {
                DataRow dataRow = gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle);
                if (dataRow != null)
                {
                    int id = Convert.ToInt32(dataRow["ID"]);
                    ExcelMenuHelper excelMenuHelper = new ExcelMenuHelper();
                    excelMenuHelper.refreshTables(id);
                }
            }
        }

        private void setFormCaption(bool allReports)
        {
            // The localized "ReportList" text is followed by the localized scope text in
            // parentheses: with texts L and A the caption becomes "L (A)".
            Text = string.Format(LocalizationHelper.localize("ReportList") + " ({0})", (!allReports) ? LocalizationHelper.localize("EditForm_ThisWorkbookReport") : LocalizationHelper.localize("EditForm_AllReport"));
        }

        /// <summary>
        /// Recomputes every action button for the newly focused row, which also overrides the
        /// states set by chkAllReports_CheckedChanged.
        /// </summary>
        private void gridViewReports_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                if (gridViewReports.FocusedRowHandle != int.MinValue)
                {
                    DataRow dataRow = gridViewReports.GetDataRow(gridViewReports.FocusedRowHandle);
                    if (dataRow != null)
                    {
                        int workbookId = Convert.ToInt32(dataRow["WORKBOOKID"]);
                        int reportId = Convert.ToInt32(dataRow["ID"]);
                        // The two groups are exact opposites: a report of this workbook may be
                        // edited, refreshed and hidden but not erased; any other row may only be
                        // erased.
                        if (workbookId == _passVal.IntVal && _idList.Contains(reportId))
                        {
                            btnOk.Enabled = true;
                            btnRefresh.Enabled = true;
                            btnHideInfo.Enabled = true;
                            btnErase.Enabled = false;
                        }
                        else
                        {
                            btnOk.Enabled = false;
                            btnRefresh.Enabled = false;
                            btnHideInfo.Enabled = false;
                            btnErase.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                logUtil.Error(MethodBase.GetCurrentMethod().DeclaringType, "gridViewReports_FocusedRowChanged", exception);
            }
        }

        /// <summary>
        /// The Delete key goes through the same erase path, but only while the erase button is
        /// enabled for the focused row.
        /// </summary>
        private void gridViewReports_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && btnErase.Enabled)
            {
                btnErase_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens the user model designer for the model of the focused report; the handle is saved
        /// first so focus can be restored after the reload.
        /// </summary>
        private void editFormMenuShowUserModel_ItemClick(object sender, ItemClickEventArgs e)
        {
            int focusedRowHandle = gridViewReports.FocusedRowHandle;
            List<DynamicModelRec> dynamicModels = _dynamicModelHelper.getDynamicModels(reNew: true);
            Report report = new Report(gridViewReports.GetDataRow(focusedRowHandle));
            // The model is matched by RPG_PHYSICAL_NAME against the report's modelName; List.Find
            // yields null when none matches, and that null is passed to the designer.
            using (UserModelsDesigner userModelsDesigner = new UserModelsDesigner(dynamicModels.Find((DynamicModelRec p) => p.RPG_PHYSICAL_NAME == report.modelName)))
            {
                if (userModelsDesigner.ShowDialog(this) == DialogResult.OK)
                {
                    LoadReports();
                    // Focus is restored by row handle, that is by position in the reloaded list,
                    // not by report ID.
                    gridViewReports.FocusedRowHandle = focusedRowHandle;
                }
            }
        }

        /// <summary>
        /// Shows the custom menu only for rows whose dynamic model is found, has RPG_REF above 0
        /// and has type EXCEL or 6.
        /// </summary>
        private void gridViewReports_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            (sender as GridView).PostEditor();
            // PostEditor above commits any pending cell edit before the row data is read.
            List<DynamicModelRec> dynamicModels = _dynamicModelHelper.getDynamicModels(reNew: true);
            GridHitInfo hitInfo = e.HitInfo;
            // The report is taken from the row under the mouse, and that row is focused before the
            // menu is shown so the menu action uses the same row.
            Report report = new Report(gridViewReports.GetDataRow(hitInfo.RowHandle));
            DynamicModelRec dynamicModelRec = dynamicModels?.FirstOrDefault((DynamicModelRec r) => r.RPG_PHYSICAL_NAME == report.modelName);
            // When no model matches, the grid's own menu is hidden, so nothing appears.
            if (dynamicModelRec == null)
            {
                if (e.Menu != null)
                {
                    e.Menu.HidePopup();
                }
            }
            else if (Convert.ToInt32(dynamicModelRec.RPG_REF) > 0)
            {
                // Models with RPG_REF of 0 or less, or of other types, get no custom menu and the
                // grid's menu is left as it is.
                int modelType = Convert.ToInt32(dynamicModelRec.RPG_TYPE);
                if (modelType == (int)DynaminModelType.EXCEL || modelType == 6)
                {
                    gridViewReports.FocusedRowHandle = hitInfo.RowHandle;
                    popupEditFormMenu.ShowPopup(gridControlReports.PointToScreen(e.Point));
                }
            }
        }
    }
}
