/*
 * Lists backups in a grid and acts on the selected row's Id column through DatabaseBackupHelper.
 * The list reloads on Load and after every delete attempt, including one whose prompt was
 * declined.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace NavSmartLib.DatabaseBackup
{
    /// <summary>The workbook backups in the product's database: Open opens the chosen one in Excel, Delete removes it.</summary>
    public class DatabaseBackupBrowser : XtraForm
    {
        private readonly DatabaseBackupHelper _helper = new DatabaseBackupHelper();
        private readonly GridControl gridControl;

        public DatabaseBackupBrowser()
        {
            gridControl = BrowserLayout.AddGrid(this, "DatabaseBackupBrowser", "Rapor Yedekleri",
                BrowserLayout.Button("btnOpen", "Aç", (s, e) => onChosen(id => _helper.OpenBackup(id))),
                BrowserLayout.Button("btnDelete", "Sil", (s, e) => onChosen(id => { if (AppGlobal.ConfirmYn($"{id} silinsin mi?")) _helper.DeleteBackup(id); refreshList(); })),
                BrowserLayout.Button("btnClose", "Kapat"));
            Load += (s, e) => refreshList();
        }

        private void refreshList()
        {
            string errStr = string.Empty;
            // The grid takes whatever the helper returns even when errStr reports an error, and
            // that error is then shown.
            gridControl.DataSource = _helper.GetDatabaseBackups(ref errStr);
            if (!string.IsNullOrEmpty(errStr)) AppGlobal.ShowError(errStr);
        }

        private void onChosen(Action<int> action)
        {
            // Without a current row bound to a DataRowView nothing happens, and an exception from
            // the action is shown as its message instead of propagating.
            if (!(gridControl.CurrentRow?.DataBoundItem is DataRowView row)) return;
            try
            {
                action(Convert.ToInt32(row["Id"]));
            }
            catch (Exception ex)
            {
                AppGlobal.ShowError(ex.Message);
            }
        }
    }
}
