using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavSmartLib;
using NavSmartLib.Helper;

namespace NavSmartXLAddIn
{
    /// <summary>
    /// The automatic refresh interval (off, 5, 10, 15, 30 or 60 minutes): the ribbon's interval
    /// drop-down as a window, its items and change handler the ribbon's own. OK keeps the interval
    /// and, for a positive one, schedules the first "AutoRefresh" run that many minutes later.
    /// </summary>
    public class AutoRefreshSettings : XtraForm
    {
        private readonly ComboBoxEdit cmbInterval = new ComboBoxEdit();

        public AutoRefreshSettings()
        {
            Name = "AutoRefreshSettings";
            Text = LocalizationHelper.localize("ExcelRibbonHelper_AutoRefresh");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 90);
            var ribbon = new ExcelRibbonHelper();
            int selected = 0;
            for (int i = 0; i < ribbon.GetCmbItemCount(null); i++)
            {
                cmbInterval.Properties.Items.Add(ribbon.GetCmbItemLabel(null, i));
                if (ribbon.GetCmbItemID(null, i) == AppGlobal._autoRefreshInterval.ToString())
                {
                    selected = i;
                }
            }
            cmbInterval.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbInterval.SelectedIndex = selected;
            cmbInterval.SetBounds(12, 12, 236, 22);
            var btnOk = new SimpleButton { Text = "Tamam", DialogResult = DialogResult.OK };
            btnOk.SetBounds(92, 54, 75, 26);
            btnOk.Click += (s, e) => ribbon.CmbChanged(null, ribbon.GetCmbItemID(null, cmbInterval.SelectedIndex), cmbInterval.SelectedIndex);
            var btnCancel = new SimpleButton { Text = "İptal", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(173, 54, 75, 26);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { cmbInterval, btnOk, btnCancel });
        }
    }
}
