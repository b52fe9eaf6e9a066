/*
 * Lists the portal's web reports through WizardReportHelper. It deletes the current report after a
 * yes/no confirmation, then reloads the list whether the delete succeeded or not. The form
 * disposes its own helper when it closes, so that helper cannot be used after the form is gone.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using NavSmartLib.Shared.Models.DTOs.WebReports;
using NavSmartLib.WebReportWizard;

namespace NavSmartLib.WebReportManagement
{
    /// <summary>The web portal's reports the user may see; Delete removes the chosen one from the portal.</summary>
    public class WebReportBrowser : XtraForm
    {
        private readonly WizardReportHelper _helper = new WizardReportHelper();
        private readonly GridControl gridControl;

        public WebReportBrowser()
        {
            gridControl = BrowserLayout.AddGrid(this, "WebReportBrowser", "Raporları Yönet", BrowserLayout.Button("btnDelete", "Sil", btnDelete_Click), BrowserLayout.Button("btnClose", "Kapat"));
            Load += (s, e) => refreshList();
            FormClosed += (s, e) => _helper.Dispose();
        }

        private void refreshList()
        {
            var reports = _helper.GetWebReports();
            // On a failed fetch the error is shown and the grid keeps its previous data source.
            if (!reports.Succeeded) { AppGlobal.ShowError(reports.Message); return; }
            gridControl.DataSource = reports.Data;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Returns without asking when no row is current or the user declines.
            if (!(gridControl.CurrentRow?.DataBoundItem is WebReportBrowserDto report) || !AppGlobal.ConfirmYn($"{report.Name} silinsin mi?")) return;
            var result = _helper.DeleteWebReport(report.Id);
            if (!result.Succeeded) AppGlobal.ShowError(result.Message);
            refreshList();
        }
    }
}
