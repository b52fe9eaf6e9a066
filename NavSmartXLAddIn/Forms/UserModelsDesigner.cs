/*
 * Dialog that edits one user-model record. The constructor builds four label/editor rows and fills
 * them from the passed DynamicModelRec. OK writes all four values back with one parameterized
 * UPDATE on QDM_USERMODELS, keyed by RPG_REF, through the base connection. A null model leaves the
 * editors empty and OK disabled, so btnOk_Click can rely on _model being set. Success sets
 * DialogResult to OK, which the caller uses to reload its list; a failed update shows the error
 * and keeps the dialog open.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib.Helper;

namespace NavSmartLib.Management
{
    /// <summary>
    /// Edits a user model (QDM_USERMODELS): its name, the view or table it reads, the stored
    /// procedure that fills it first and whether it is an offline model. Without a model there is
    /// nothing to save.
    /// </summary>
    public class UserModelsDesigner : XtraForm
    {
        /// <summary>
        /// Read only for its RPG_REF when saving; the edited values go to the database, not back
        /// into this object.
        /// </summary>
        private readonly DynamicModelRec _model;
        private readonly TextEdit txtName = new TextEdit { Name = "txtName" };
        private readonly TextEdit txtPhysicalName = new TextEdit { Name = "txtPhysicalName" };
        private readonly TextEdit txtStoredProc = new TextEdit { Name = "txtStoredProc" };
        private readonly CheckEdit chkOffline = new CheckEdit { Name = "chkOffline" };

        public UserModelsDesigner(DynamicModelRec model)
        {
            _model = model;
            Name = "UserModelsDesigner";
            Text = LocalizationHelper.localize("UserModelsDesigner_Caption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 170);
            int top = 12;
            foreach (var (key, editor) in new (string, Control)[] { ("lblName", txtName), ("lblPhysicalName", txtPhysicalName), ("lblStoredProc", txtStoredProc), ("lblOffline", chkOffline) })
            {
                // Labels are localized under "UserModelsDesigner_" plus the row key, and the rows
                // sit at y 12, 42, 72 and 102.
                Controls.Add(new LabelControl { Name = key, Text = LocalizationHelper.localize("UserModelsDesigner_" + key), Location = new Point(12, top + 3) });
                editor.SetBounds(130, top, 258, 22);
                Controls.Add(editor);
                top += 30;
            }
            txtName.Text = model?.RPG_NAME;
            txtPhysicalName.Text = model?.RPG_PHYSICAL_NAME;
            txtStoredProc.Text = model?.RPG_STOREDPROC;
            // The offline flag is stored as an integer, and only 1 ticks the box. Zero, any other
            // value or a null model leave it clear.
            chkOffline.Checked = model?.RPG_ISOFFLINE == 1;
            // Disabled when there is no model, because saving needs the model's RPG_REF.
            var btnOk = new SimpleButton { Name = "btnOk", Text = "Tamam", Enabled = model != null };
            btnOk.SetBounds(232, 134, 75, 26);
            btnOk.Click += btnOk_Click;
            var btnCancel = new SimpleButton { Name = "btnCancel", Text = "İptal", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(313, 134, 75, 26);
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { btnOk, btnCancel });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string errStr = string.Empty;
            // Blank or whitespace-only text is saved as SQL NULL, and anything else is trimmed: "
            // sp_Fill " becomes "sp_Fill", while "   " becomes NULL.
            SqlParameter Value(string name, string value) => new SqlParameter(name, string.IsNullOrWhiteSpace(value) ? (object)DBNull.Value : value.Trim());
            // Only a negative return counts as failure; any other value, zero included, closes the
            // dialog as saved.
            if (AppGlobal.ExecuteNonQueryFromBaseConnection(
                "UPDATE QDM_USERMODELS SET RPG_NAME = @NAME, RPG_PHYSICAL_NAME = @PHYSICAL_NAME, RPG_STOREDPROC = @STOREDPROC, RPG_ISOFFLINE = @ISOFFLINE WHERE RPG_REF = @REF",
                new[] { Value("@NAME", txtName.Text), Value("@PHYSICAL_NAME", txtPhysicalName.Text), Value("@STOREDPROC", txtStoredProc.Text),
                        new SqlParameter("@ISOFFLINE", chkOffline.Checked ? 1 : 0), new SqlParameter("@REF", Convert.ToInt32(_model.RPG_REF)) }, ref errStr) < 0)
            {
                AppGlobal.ShowError(errStr);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
