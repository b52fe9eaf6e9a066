/*
 * Publishing page over a WizardReportContainer supplied by the caller. Its Items fill an editable
 * grid with an extra check-box column, and the folder list is fetched through the caller's
 * WizardReportHelper when the form loads. Publish walks the grid rows in order and publishes each
 * ticked item to the chosen folder, stopping at the first failure. The helper is not disposed
 * here, so disposing it stays with its owner.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using NavSmartLib.Shared.Models.DTOs;

namespace NavSmartLib.WebReportWizard
{
    /// <summary>The workbook's reports, each to tick for publishing, and the portal folder they go to; Publish creates a web report for each ticked one.</summary>
    public class WizardReportPage : XtraForm
    {
        private readonly WizardReportHelper _helper;
        private readonly WizardReportContainer _container;
        private readonly GridControl gridControl;
        private readonly ComboBoxEdit cmbFolder;

        public WizardReportPage(WizardReportHelper helper, WizardReportContainer container)
        {
            _helper = helper;
            _container = container;
            gridControl = BrowserLayout.AddGrid(this, "WizardReportPage", "Raporları Web'de Yayınla", BrowserLayout.Button("btnPublish", "Yayınla", btnPublish_Click), BrowserLayout.Button("btnClose", "Kapat"));
            // The grid has to be editable so the publish check boxes can be ticked.
            gridControl.ReadOnly = false;
            cmbFolder = BrowserLayout.AddChooser(this, "cmbFolder", null);
            cmbFolder.DisplayMember = nameof(WebFolderMenuItemDto.Name);
            // The check-box column has no data property, so the ticks live only in the grid cells
            // and are read back in btnPublish_Click.
            gridControl.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colPublish", HeaderText = "Yayınla" });
            gridControl.AutoGenerateColumns = true;
            gridControl.DataSource = container.Items;
            Load += (s, e) =>
            {
                var folders = _helper.GetFolders();
                if (!folders.Succeeded) { AppGlobal.ShowError(folders.Message); return; }
                cmbFolder.Properties.Items.AddRange(folders.Data.ToArray());
                // Preselects the first folder only when there is one; with none, Publish returns
                // at once.
                if (folders.Data.Count > 0) cmbFolder.SelectedIndex = 0;
            };
        }

        private void btnPublish_Click(object sender, EventArgs e)
        {
            if (!(cmbFolder.SelectedItem is WebFolderMenuItemDto folder)) return;
            // Commits a pending cell edit, so a box ticked just before clicking Publish is
            // counted.
            gridControl.EndEdit();
            var published = new System.Collections.Generic.List<string>();
            foreach (DataGridViewRow row in gridControl.Rows)
            {
                // An untouched cell's null value converts to false, so that row is skipped.
                if (!Convert.ToBoolean(row.Cells["colPublish"].Value)) continue;
                var item = (WizardReportItem)row.DataBoundItem;
                var result = _helper.PublishReport(_container.WorkbookId, item, folder.Id, item.ReportName);
                // On the first failure the loop stops. Items already published stay published, and
                // no summary is shown for them.
                if (!result.Succeeded) { AppGlobal.ShowError(item.ReportName + ": " + result.Message); return; }
                published.Add(item.ReportName);
            }
            // The summary puts the folder name first, then one published report per line, e.g.
            // "Sales:", "Report A", "Report B".
            if (published.Count > 0) AppGlobal.ShowInfo(string.Join(Environment.NewLine, published.Prepend(folder.Name + ":")));
        }
    }
}
