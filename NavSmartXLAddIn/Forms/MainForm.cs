/*
 * Builds the designer in code and fills the Report it is given, held as _report. A field grid is
 * bound to the _fields table (FIELD, SELECTED, SLICER), and SetModel refills it whenever a model
 * is chosen, whether from the models form or from a stored report. For an existing report the
 * constructor loads it after the layout, disables the result-type choice and carries the workbook
 * and sheet over to _report. OK copies the editors and ticked fields into _report and saves it;
 * only a successful save sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using NavSmartLib.Helper;
using NavSmartXLAddIn.TermTransition;

namespace NavSmartLib
{
    /// <summary>
    /// The report designer: the report's name, its model (picked in the models form), the model's
    /// fields it shows (and, for a pivot, those that get a slicer), a filter and how its rows come
    /// to the sheet. OK saves the report (ModelExecHelper.updateReportTable), which fills the
    /// report's id, SQL and workbook id; a report given with an id is loaded for editing first and
    /// keeps its result type.
    /// </summary>
    public class MainForm : XtraForm
    {
        private readonly Report _report;
        private readonly TextEdit txtReportName = new TextEdit { Name = "txtReportName" };
        private readonly TextEdit txtModel = new TextEdit { Name = "txtModel", ReadOnly = true };
        private readonly SimpleButton btnModel = new SimpleButton { Name = "btnModel", Text = "..." };
        private readonly GridControl gridFields = new GridControl { Name = "gridFields" };
        private readonly GridView gridViewFields = new GridView();
        private readonly TextEdit txtFilter = new TextEdit { Name = "txtFilter" };
        private readonly ImageComboBoxEdit cmbResultType = new ImageComboBoxEdit { Name = "cmbResultType" };
        /// <summary>
        /// Every row gets a string FIELD and bool SELECTED and SLICER values, so the casts in
        /// btnOk_Click never meet DBNull.
        /// </summary>
        private readonly DataTable _fields = new DataTable();
        private string _modelName;

        public MainForm(Report report)
        {
            _report = report;
            Name = "MainForm";
            Text = LocalizationHelper.localize("MainForm_Caption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 420);

            _fields.Columns.Add("FIELD", typeof(string));
            _fields.Columns.Add("SELECTED", typeof(bool));
            _fields.Columns.Add("SLICER", typeof(bool));
            gridViewFields.Columns.AddRange(new[]
            {
                new GridColumn { FieldName = "FIELD", Caption = LocalizationHelper.localize("MainForm_Field"), Visible = true, Width = 220 },
                new GridColumn { FieldName = "SELECTED", Caption = LocalizationHelper.localize("MainForm_Selected"), Visible = true, Width = 80 },
                new GridColumn { FieldName = "SLICER", Caption = LocalizationHelper.localize("MainForm_Slicer"), Visible = true, Width = 80 }
            });
            // FIELD is read-only in the grid, so only the two tick columns can be edited.
            gridViewFields.Columns[0].OptionsColumn.AllowEdit = false;
            gridFields.MainView = gridViewFields;
            gridFields.DataSource = _fields;
            gridFields.SetBounds(12, 72, 436, 200);
            // Item values are ResultTypeOptions cast to int, so EditValue converts straight back
            // to a result type.
            cmbResultType.Properties.Items.AddRange(new[]
            {
                new ImageComboBoxItem(LocalizationHelper.localize("MainForm_Pivot"), (int)ResultTypeOptions.PIVOT, -1),
                new ImageComboBoxItem(LocalizationHelper.localize("MainForm_PivotChart"), (int)ResultTypeOptions.CROSSTAB, -1),
                new ImageComboBoxItem(LocalizationHelper.localize("MainForm_Table"), (int)ResultTypeOptions.BRING_ALL_ROWS, -1),
                new ImageComboBoxItem(LocalizationHelper.localize("MainForm_Total"), (int)ResultTypeOptions.BRING_TOTAL_ROWS, -1)
            });
            cmbResultType.EditValue = (int)ResultTypeOptions.BRING_ALL_ROWS;
            btnModel.Click += btnModel_Click;

            AddRow("lblReportName", txtReportName, 12);
            AddRow("lblModel", txtModel, 42);
            // AddRow gave txtModel the full 328 width, and taking 34 off leaves room for the
            // browse button at 418.
            txtModel.Width -= 34;
            btnModel.SetBounds(418, 41, 30, 24);
            AddRow("lblFilter", txtFilter, 284);
            AddRow("lblResultType", cmbResultType, 314);
            var btnOk = new SimpleButton { Name = "btnOk", Text = "Tamam" };
            btnOk.SetBounds(292, 384, 75, 26);
            btnOk.Click += btnOk_Click;
            var btnCancel = new SimpleButton { Name = "btnCancel", Text = "İptal", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(373, 384, 75, 26);
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { btnModel, gridFields, btnOk, btnCancel });

            // Loading runs last so that the editors and grid it fills already exist, and a new
            // report (id 0 or less) keeps the defaults.
            if (report.reportId > 0)
            {
                LoadReport(new ModelExecHelper().getReport(report.reportId));
            }
        }

        private void AddRow(string labelKey, Control editor, int top)
        {
            var label = new LabelControl { Name = labelKey, Text = LocalizationHelper.localize("MainForm_" + labelKey), Location = new Point(12, top + 3) };
            // Labels sit at x 12, dropped 3 pixels to line up with the editor at x 120.
            editor.SetBounds(120, top, 328, 22);
            Controls.Add(label);
            Controls.Add(editor);
        }

        private void LoadReport(Report stored)
        {
            if (stored == null)
            {
                return;
            }
            // btnOk_Click does not set these, so copying them here keeps the report bound to its
            // workbook and sheet when it is saved.
            _report.workbookId = stored.workbookId;
            _report.workbookName = stored.workbookName;
            _report.sheetName = stored.sheetName;
            txtReportName.Text = stored.reportName;
            txtFilter.Text = stored.filter;
            cmbResultType.EditValue = stored.resultType;
            cmbResultType.Enabled = false;
            // Stored columns are comma-separated and trimmed; null columns give a list holding one
            // empty name, so no field starts ticked, unlike a fresh model, where every field is
            // ticked.
            SetModel(stored.modelName, stored.modelCaption, (stored.columns ?? string.Empty).Split(',').Select(c => c.Trim()).ToList());
        }

        /// <summary>Shows the model and lists its fields, those of selected ticked (all when none are given).</summary>
        private void SetModel(string modelName, string caption, List<string> selected)
        {
            _modelName = modelName;
            txtModel.Text = caption;
            _fields.Rows.Clear();
            // Slicer ticks always restart cleared, and a null field list leaves the grid empty.
            foreach (FieldRec field in new FilterHelper().getFieldList(modelName, null, null) ?? new List<FieldRec>())
            {
                _fields.Rows.Add(field.fldName, selected == null || selected.Contains(field.fldName), false);
            }
        }

        private void btnModel_Click(object sender, EventArgs e)
        {
            using (var models = new ModelsForm())
            {
                // The ModelsForm is disposed after use, and closing it without a model keeps the
                // current model and ticks.
                models.ShowDialog(this);
                if (!string.IsNullOrEmpty(models.selectedModel))
                {
                    SetModel(models.selectedModel, models.selectedModelCaption, null);
                }
            }
        }

        /// <summary>
        /// A user model's reports are of model type 3 and take its stored pivot layout
        /// (ExcelHelper.createPivot), run its stored procedure first and keep its flags; a standard
        /// model's are of type 0.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_modelName))
            {
                AppGlobal.ShowWarning(LocalizationHelper.localize("MainForm_SelectModel"));
                return;
            }
            // PostEditor commits a tick that is still being edited to _fields; without it, the
            // last click could be missing from the saved fields.
            gridViewFields.PostEditor();
            List<FieldRec> fields = _fields.Rows.Cast<DataRow>().Where(r => (bool)r["SELECTED"])
                .Select(r => new FieldRec { fldName = (string)r["FIELD"], fldSlicer = (bool)r["SLICER"] }).ToList();
            // The model counts as a user model when one of getDynamicModels(true) has it as its
            // physical name; otherwise the user-model fields below fall back to null, false and 0.
            DynamicModelRec userModel = new DynamicModelHelper().getDynamicModels(true).FirstOrDefault(m => m.RPG_PHYSICAL_NAME == _modelName);
            // A blank or whitespace name falls back to the model caption, so for example "  " is
            // saved as the model's display text.
            _report.reportName = string.IsNullOrWhiteSpace(txtReportName.Text) ? txtModel.Text : txtReportName.Text;
            _report.modelName = _modelName;
            _report.modelCaption = txtModel.Text;
            _report.modelType = userModel == null ? 0 : 3;
            _report.storedProc = userModel?.RPG_STOREDPROC;
            _report.modelOffline = userModel?.RPG_ISOFFLINE == 1;
            _report.NP_FLG1 = userModel?.FLG1 ?? 0;
            _report.filter = txtFilter.Text;
            // The same result type goes to both resultType and reportType.
            _report.resultType = _report.reportType = Convert.ToInt32(cmbResultType.EditValue);
            _report.fields = fields;
            _report.pcName = Environment.MachineName;
            _report.created_by = AppGlobal.ErpInfo.loggedinUserNr;
            // A readonly field cannot be passed by ref outside the constructor, so the call gets a
            // local variable holding _report.
            Report report = _report;
            try
            {
                new ModelExecHelper().updateReportTable(ref report, fields);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Only the message is shown, and the form stays open for another try.
                AppGlobal.ShowError(ex.Message);
            }
        }
    }
}
