/*
 * Builds a fixed-size, centred dialog in code that shows a five-line info label and a single close
 * button.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavigatorLibInternal;
using NavSmartLib.Helper;

namespace NavSmartLib.About
{
    /// <summary>The add-in's name and version, the logged-in user and the database it works on.</summary>
    public class AboutForm : XtraForm
    {
        public AboutForm()
        {
            Name = "AboutForm";
            Text = LocalizationHelper.localize("ExcelRibbonHelper_About");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 150);
            // The lines are product title, version, a blank spacer, the user name and the
            // server/database pair; a session that is not a NaviSessionInfo leaves the name blank,
            // and a null appDBInfo leaves only "SQL Server:  / ".
            var lblInfo = new LabelControl
            {
                Name = "lblInfo",
                AutoSize = false,
                Text = string.Join("\n", "Mind Navigator for Dorlevel", TorvezaNavigatorConstants.VERSION_TEXT, string.Empty,
                    LocalizationHelper.localize("NavigatorLogin_lblUserName") + ": " + (NaviWebUtils.GetSessionInfo() as NavigatorLib.NaviSessionInfo)?.UserName,
                    "SQL Server: " + AppGlobal.appDBInfo?.SqlServerName + " / " + AppGlobal.appDBInfo?.DbName)
            };
            lblInfo.SetBounds(12, 12, 336, 90);
            var btnClose = new SimpleButton { Name = "btnClose", Text = "Kapat", DialogResult = DialogResult.Cancel };
            btnClose.SetBounds(273, 112, 75, 26);
            // Setting CancelButton makes Esc act as this button, and its Cancel result closes the
            // form when it is shown as a dialog.
            CancelButton = btnClose;
            Controls.AddRange(new Control[] { lblInfo, btnClose });
        }
    }
}
