/*
 * Lists linked servers in a grid under a top panel of four editors prefilled from
 * AppGlobal.ErpInfo.ErpDBInfo. Add builds DbFields and login info from whatever the editors hold
 * and calls createLinkedServer, and Delete drops the selected row's server by its name column.
 * Both reload the grid afterwards whatever the outcome, as Load does.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace NavSmartLib.LinkedTables
{
    /// <summary>
    /// The linked servers of the product's SQL Server: adds one for a database (its data source,
    /// catalog and login; the ERP database's as offered) and drops the chosen one.
    /// </summary>
    public class LinkedServerBrowser : XtraForm
    {
        private readonly LinkedServerHelper _helper = new LinkedServerHelper();
        private readonly GridControl gridControl;
        private readonly TextEdit txtDataSource = new TextEdit { Name = "txtDataSource" };
        private readonly TextEdit txtDbName = new TextEdit { Name = "txtDbName" };
        private readonly TextEdit txtUserName = new TextEdit { Name = "txtUserName" };
        private readonly TextEdit txtPassword = new TextEdit { Name = "txtPassword" };

        public LinkedServerBrowser()
        {
            gridControl = BrowserLayout.AddGrid(this, "LinkedServerBrowser", "Bağlantılı Veritabanları",
                BrowserLayout.Button("btnAdd", "Ekle", btnAdd_Click), BrowserLayout.Button("btnDelete", "Sil", btnDelete_Click), BrowserLayout.Button("btnClose", "Kapat"));
            // The editors stand 158 pixels apart, at left 6, 164, 322 and 480, each under its
            // caption.
            var panel = new PanelControl { Dock = DockStyle.Top, Height = 64 };
            txtPassword.Properties.PasswordChar = '*';
            int left = 6;
            foreach (var (caption, editor, value) in new[] { ("Sunucu", txtDataSource, AppGlobal.ErpInfo.ErpDBInfo.SqlServerName), ("Veritabanı", txtDbName, AppGlobal.ErpInfo.ErpDBInfo.DbName),
                ("Kullanıcı", txtUserName, AppGlobal.ErpInfo.ErpDBInfo.UserName), ("Şifre", txtPassword, AppGlobal.ErpInfo.ErpDBInfo.Password) })
            {
                panel.Controls.Add(new LabelControl { Text = caption, Location = new Point(left, 8), AutoSize = true });
                editor.SetBounds(left, 28, 150, 22);
                editor.Text = value;
                panel.Controls.Add(editor);
                left += 158;
            }
            Controls.Add(panel);
            // SendToBack makes the top-docked panel dock first, so it stays above the other docked
            // controls.
            panel.SendToBack();
            Load += (s, e) => refreshList();
        }

        private void refreshList()
        {
            string errStr = string.Empty;
            // The grid takes the helper's result even when errStr reports a failure, and that
            // failure is then shown.
            gridControl.DataSource = _helper.getLinkedServers(ref errStr);
            if (!string.IsNullOrEmpty(errStr)) AppGlobal.ShowError(errStr);
        }

        /// <summary>Links the database under its own name, through SQL Server's provider.</summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The typed database name serves as name, catalog and location alike, and the product
            // name is the ErpType_Dorlevel enum value written as a decimal string.
            var dbField = new DbFields
            {
                dbName = txtDbName.Text,
                dbDataSource = txtDataSource.Text,
                dbCat = txtDbName.Text,
                dbLocation = txtDbName.Text,
                dbProviderName = LinkedServerHelper.getProviderName((int)ErpTypeOptions.ErpType_Dorlevel),
                dbProductName = Convert.ToString((int)ErpTypeOptions.ErpType_Dorlevel)
            };
            // createLinkedServer reports only success or failure, so the message shown is a fixed
            // one.
            if (!_helper.createLinkedServer(dbField, new DBLoginInfo { userName = txtUserName.Text, password = txtPassword.Text }))
                AppGlobal.ShowError("Bağlantılı sunucu eklenemedi.");
            refreshList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A missing or non-DataRowView current row does nothing; declining the prompt skips
            // the drop, but the list still refreshes.
            if (!(gridControl.CurrentRow?.DataBoundItem is DataRowView row)) return;
            string errStr = string.Empty;
            if (AppGlobal.ConfirmYn($"{row["name"]} silinsin mi?") && !_helper.dropLinkedServer(Convert.ToString(row["name"]), ref errStr))
                AppGlobal.ShowError(errStr);
            refreshList();
        }
    }
}
