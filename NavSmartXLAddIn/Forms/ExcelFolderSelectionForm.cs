/*
 * Builds two label/text/browse rows and an OK/Cancel pair in code. Each browse button asks
 * TermTransitionHelper for a folder and writes it into its own row's editor. OK proceeds only when
 * both texts name existing directories, then opens TermTransitionForm modeless on the two paths
 * and closes itself.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib;
using NavSmartLib.Helper;

namespace NavSmartXLAddIn.TermTransition
{
    /// <summary>
    /// Picks the folders of the firm/period transition: the one whose workbooks hold the reports to
    /// move, and the one their copies go to. OK opens the transition form on them.
    /// </summary>
    public class ExcelFolderSelectionForm : XtraForm
    {
        private readonly TextEdit txtSourceFolder = new TextEdit { Name = "txtSourceFolder" };
        private readonly TextEdit txtDestinationFolder = new TextEdit { Name = "txtDestinationFolder" };

        public ExcelFolderSelectionForm()
        {
            Name = "ExcelFolderSelectionForm";
            Text = LocalizationHelper.localize("ExcelRibbonHelper_FirmTransition");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 110);
            int top = 12;
            // Rows are 30 pixels apart, with tops at 12 and 42, and each label's text comes from
            // its key prefixed with "ExcelFolderSelectionForm_".
            foreach (var (key, editor) in new[] { ("lblSourceFolder", txtSourceFolder), ("lblDestinationFolder", txtDestinationFolder) })
            {
                var label = new LabelControl { Name = key, Text = LocalizationHelper.localize("ExcelFolderSelectionForm_" + key), Location = new Point(12, top + 3) };
                editor.SetBounds(140, top, 272, 22);
                var browse = new SimpleButton { Text = "..." };
                browse.SetBounds(418, top - 1, 30, 24);
                // The foreach variables are fresh on each iteration, so each button's handler
                // captures its own editor, and an empty path leaves the current text untouched.
                browse.Click += (s, e) =>
                {
                    string path = new TermTransitionHelper().GetSelectedFolderPath();
                    if (path.Length > 0) editor.Text = path;
                };
                Controls.AddRange(new Control[] { label, editor, browse });
                top += 30;
            }
            var btnOk = new SimpleButton { Name = "btnOk", Text = "Tamam" };
            btnOk.SetBounds(292, 74, 75, 26);
            btnOk.Click += btnOk_Click;
            var btnCancel = new SimpleButton { Name = "btnCancel", Text = "İptal" };
            btnCancel.SetBounds(373, 74, 75, 26);
            btnCancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { btnOk, btnCancel });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Blank text also fails Directory.Exists, so both fields must hold existing folders; a
            // typed path works as well as a browsed one.
            if (!Directory.Exists(txtSourceFolder.Text) || !Directory.Exists(txtDestinationFolder.Text))
            {
                AppGlobal.ShowWarning(LocalizationHelper.localize("ExcelFolderSelectionForm_SelectFolders"));
                return;
            }
            // The transition form is shown modeless and this one closes at once, so nothing here
            // waits on the transition.
            new TermTransitionForm(txtSourceFolder.Text, txtDestinationFolder.Text).Show();
            Close();
        }
    }
}
