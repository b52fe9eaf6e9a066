/*
 * Builds the scope dialog in code around a caller-owned IntPassClass: its IntVal picks the
 * starting radio button, and OK writes the choice back into that same object, so the caller reads
 * IntVal once the dialog returns. Cancel leaves IntVal as it was.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib.Helper;

namespace NavSmartLib
{
    /// <summary>Asks what a refresh covers: the active sheet (0) or the whole workbook (1), handed back in the IntPassClass.</summary>
    public class ApplyDialog : XtraForm
    {
        private readonly IntPassClass _processType;
        /// <summary>
        /// Both radio buttons sit directly on the form, so WinForms keeps them mutually exclusive.
        /// </summary>
        private readonly RadioButton rdbThisPage = new RadioButton();
        private readonly RadioButton rdbAllPages = new RadioButton();

        public ApplyDialog(IntPassClass processType)
        {
            _processType = processType;
            Name = "ApplyDialog";
            Text = LocalizationHelper.localize("ApplyDialog_Caption");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 120);
            rdbThisPage.Text = LocalizationHelper.localize("ApplyDialog_ThisPage");
            rdbThisPage.SetBounds(12, 12, 276, 24);
            rdbAllPages.Text = LocalizationHelper.localize("ApplyDialog_AllPages");
            rdbAllPages.SetBounds(12, 42, 276, 24);
            (processType.IntVal == 0 ? rdbThisPage : rdbAllPages).Checked = true;
            var btnOk = new SimpleButton { Text = "Tamam", DialogResult = DialogResult.OK };
            btnOk.SetBounds(132, 84, 75, 26);
            // Any IntVal other than 0 starts with all pages checked, and OK then normalizes it;
            // for example, 5 left unchanged becomes 1.
            btnOk.Click += (s, e) => _processType.IntVal = rdbThisPage.Checked ? 0 : 1;
            var btnCancel = new SimpleButton { Text = "İptal", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(213, 84, 75, 26);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { rdbThisPage, rdbAllPages, btnOk, btnCancel });
        }
    }
}
