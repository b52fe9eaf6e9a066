/*
 * Builds a fixed-size login dialog entirely in code. The constructor reads the saved database
 * settings once, and they decide both the ERP type and the text prefilled in the companies box. On
 * OK, the matching LoginHelper method is called with the typed credentials and the chosen
 * language. Only the default ERP type is given a company list; the other type is given none. A
 * successful login sets DialogResult to OK, which closes the modal dialog. A refused login puts
 * the returned error into the red message label and leaves the form open for another try.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;
using NavSmartLib.Shared.Enums;
using NavSmartXLAddIn;

namespace NavSmartLib
{
    /// <summary>
    /// The add-in's login window: user name, password, the ERP companies (Dorlevel, comma
    /// separated) and the language. OK logs in to the ERP the settings name; a refused login
    /// shows why and keeps the window open.
    /// </summary>
    public class NavigatorLogin : XtraForm
    {
        private readonly TextEdit txtUserName = new TextEdit();
        private readonly TextEdit txtPassword = new TextEdit();
        private readonly TextEdit txtCompanies = new TextEdit();
        private readonly ComboBoxEdit cmbLanguage = new ComboBoxEdit();
        private readonly LabelControl lblMessage = new LabelControl();
        private readonly SimpleButton btnOk = new SimpleButton();
        private readonly SimpleButton btnCancel = new SimpleButton();
        /// <summary>
        /// Set once from the settings read in the constructor, and btnOk_Click branches on it. A
        /// settings change therefore only affects a newly created form.
        /// </summary>
        private readonly ErpType erpType;

        public NavigatorLogin()
        {
            Name = "NavigatorLogin";
            Text = "Giriş";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(340, 220);
            DbConfigCls settings = DbConfigHelper.ReadDbConfig();
            // When no settings come back, this falls back to the default ERP type, and the
            // null-conditional below leaves the companies box empty.
            erpType = settings?.ErpType ?? ErpType.Dorlevel;

            txtUserName.Name = "txtUserName";
            txtPassword.Name = "txtPassword";
            txtCompanies.Name = "txtCompanies";
            cmbLanguage.Name = "cmbLanguage";
            lblMessage.Name = "lblMessage";
            btnOk.Name = "btnOk";
            txtPassword.Properties.PasswordChar = '*';
            txtCompanies.Text = settings?.ErpDatabaseName;
            // The box stays enabled only for the default ERP type. For the other type it shows the
            // saved name greyed out, and OK never reads it.
            txtCompanies.Enabled = erpType == ErpType.Dorlevel;
            cmbLanguage.Properties.Items.AddRange(new object[] { "TRTR", "ENUS" });
            // With the text editor disabled, the language can only be one of the two listed codes,
            // so SelectedItem is never free text. Index 0 makes the first code the default.
            cmbLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbLanguage.SelectedIndex = 0;
            lblMessage.AutoSize = false;
            lblMessage.ForeColor = Color.Red;
            lblMessage.SetBounds(12, 132, 316, 44);
            btnOk.Text = "Tamam";
            btnOk.SetBounds(172, 184, 75, 26);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = "İptal";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(253, 184, 75, 26);
            // Enter runs btnOk's click handler and Escape triggers Cancel, whose DialogResult
            // closes the form. btnOk has no DialogResult of its own, so a failed login does not
            // close the dialog.
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // Lays out four label/editor rows 30 pixels apart, at y 12, 42, 72 and 102, so they
            // end above the message label at 132. Each label's text is localized under
            // "NavigatorLogin_" plus the label's name.
            int top = 12;
            foreach (var (key, editor) in new (string, Control)[] { ("lblUserName", txtUserName), ("lblPassword", txtPassword), ("lblCompanies", txtCompanies), ("lblLanguage", cmbLanguage) })
            {
                var label = new LabelControl { Name = key, Text = LocalizationHelper.localize("NavigatorLogin_" + key) };
                label.Location = new Point(12, top + 3);
                editor.SetBounds(120, top, 208, 22);
                Controls.Add(label);
                Controls.Add(editor);
                top += 30;
            }
            Controls.AddRange(new Control[] { lblMessage, btnOk, btnCancel });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string errStr = string.Empty;
            string language = Convert.ToString(cmbLanguage.SelectedItem);
            bool loggedIn;
            // The wait cursor is put back in finally, so a login call that throws doesn't leave it
            // stuck; the exception itself still propagates out of the handler.
            Cursor = Cursors.WaitCursor;
            try
            {
                if (erpType == ErpType.Dorlevel)
                {
                    // Splits on commas, trims each part and drops empty ones: " A, ,B " becomes
                    // ["A", "B"], and an empty box gives an empty array.
                    string[] companies = (txtCompanies.Text ?? string.Empty).Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray();
                    loggedIn = LoginHelper.LoginForDorlevel(true, txtUserName.Text, txtPassword.Text, companies, language, ref errStr);
                }
                else
                {
                    loggedIn = LoginHelper.LoginForTiger(true, txtUserName.Text, txtPassword.Text, language, ref errStr);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (loggedIn)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // errStr holds whatever the login helper wrote through ref; if it wrote nothing,
                // the label is simply cleared.
                lblMessage.Text = errStr;
            }
        }
    }
}
