using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ExcelDna.Integration;
using NavSmartLib;
using NavSmartLib.Helper;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace NavSmartXLAddIn
{
    /// <summary>
    /// The automatic refresh interval (off, 5, 10, 15, 30 or 60 minutes). OK keeps it and, for a
    /// positive one, schedules the first "AutoRefresh" run that many minutes later.
    /// </summary>
    public class AutoRefreshSettings : XtraForm
    {
        private static readonly int[] Minutes = { 0, 5, 10, 15, 30, 60 };
        private readonly ComboBoxEdit cmbInterval = new ComboBoxEdit();

        public AutoRefreshSettings()
        {
            Name = "AutoRefreshSettings";
            Text = LocalizationHelper.localize("ExcelRibbonHelper_AutoRefresh");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 90);
            var ribbon = new ExcelRibbonHelper();
            for (int i = 0; i < Minutes.Length; i++)
            {
                cmbInterval.Properties.Items.Add(ribbon.GetCmbItemLabel(null, i));
            }
            cmbInterval.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbInterval.SelectedIndex = Math.Max(0, Array.IndexOf(Minutes, AppGlobal._autoRefreshInterval));
            cmbInterval.SetBounds(12, 12, 236, 22);
            var btnOk = new SimpleButton { Text = "Tamam", DialogResult = DialogResult.OK };
            btnOk.SetBounds(92, 54, 75, 26);
            btnOk.Click += (s, e) =>
            {
                AppGlobal._autoRefreshInterval = Minutes[cmbInterval.SelectedIndex];
                if (AppGlobal._autoRefreshInterval > 0)
                {
                    ((Application)ExcelDnaUtil.Application).OnTime(DateTime.Now.AddMinutes(AppGlobal._autoRefreshInterval), "AutoRefresh");
                }
            };
            var btnCancel = new SimpleButton { Text = "İptal", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(173, 54, 75, 26);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { cmbInterval, btnOk, btnCancel });
        }
    }
}
