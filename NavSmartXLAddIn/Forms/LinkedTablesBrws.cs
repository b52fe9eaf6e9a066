/*
 * Fills a server chooser on Load from the linked servers' name column, and each choice loads that
 * server's tables into the grid below.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace NavSmartLib.LinkedTables
{
    /// <summary>The tables the linked servers offer: the linked server chosen above, its tables below.</summary>
    public class LinkedTablesBrws : XtraForm
    {
        private readonly LinkedServerHelper _helper = new LinkedServerHelper();
        private readonly ComboBoxEdit cmbServer;
        private readonly GridControl gridControl;

        public LinkedTablesBrws()
        {
            gridControl = BrowserLayout.AddGrid(this, "LinkedTablesBrws", "Bağlantılı Tablolar", BrowserLayout.Button("btnClose", "Kapat"));
            cmbServer = BrowserLayout.AddChooser(this, "cmbServer", (s, e) =>
            {
                string errStr = string.Empty;
                // The grid takes the result even on error, and errStr is then shown.
                gridControl.DataSource = _helper.getLinkedTables(Convert.ToString(cmbServer.SelectedItem), ref errStr);
                if (!string.IsNullOrEmpty(errStr)) AppGlobal.ShowError(errStr);
            });
            Load += (s, e) =>
            {
                string errStr = string.Empty;
                DataTable servers = _helper.getLinkedServers(ref errStr);
                // A null table means the lookup failed: its error is shown and the chooser stays
                // empty.
                if (servers == null) { AppGlobal.ShowError(errStr); return; }
                foreach (DataRow row in servers.Rows) cmbServer.Properties.Items.Add(row["name"]);
                // Selecting index 0 fires the chooser handler, so the first server's tables appear
                // without a click.
                if (servers.Rows.Count > 0) cmbServer.SelectedIndex = 0;
            };
        }
    }
}
