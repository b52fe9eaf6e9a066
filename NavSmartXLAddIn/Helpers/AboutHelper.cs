/*
 * Shows the administrator's guide, a text file in the Help folder beside the add-in's XLL, as a
 * message box with a localized caption. The whole file is read into one string. When the file is
 * missing, an error naming its full path is shown instead.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NavigatorLibInternal;
using NavSmartLib.Helper;

namespace NavSmartLib.About
{
    public static class AboutHelper
    {
        /// <summary>The administrator's guide (Help/YoneticiRehberi.txt beside the add-in), shown in a window.</summary>
        public static void ShowAdminGuide()
        {
            string path = Path.Combine(NaviWebUtils.getXllDirectory(), "Help", "YoneticiRehberi.txt");
            if (!File.Exists(path))
            {
                AppGlobal.ShowError($"Gerekli bir dosya bulunamadı ! ({path})");
                return;
            }
            XtraMessageBox.Show(File.ReadAllText(path), LocalizationHelper.localize("ExcelRibbonHelper_AdminGuide"), MessageBoxButtons.OK);
        }
    }
}
