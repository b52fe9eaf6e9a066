using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using NavSmartLib.DbConfig;

namespace NavSmartLib
{
    /// <summary>
    /// The desktop programs' global state: where the program runs from, the saved settings, the open
    /// connection to the product's database, and the message boxes they show.
    /// </summary>
    public static class AppGlobal
    {
        public static string _appPath;
        public static DbConfigCls appDBInfo;
        public static SqlConnection baseConnection;

        /// <summary>Reads the saved settings; false when none are saved yet.</summary>
        public static bool initTaltarexLib(string appPath)
        {
            _appPath = appPath;
            appDBInfo = DbConfigHelper.ReadDbConfig();
            return appDBInfo != null;
        }

        /// <summary>Opens the connection to the configured database in place of any earlier one.</summary>
        public static bool prepareBaseConnection(ref string errStr)
        {
            try
            {
                var connection = new SqlConnection(DbConfigHelper.getConnStr(appDBInfo));
                connection.Open();
                baseConnection?.Dispose();
                baseConnection = connection;
                return true;
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return false;
            }
        }

        public static void ShowInfo(string msg, string caption = "Bilgi")
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(string msg, string caption = "Hata")
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static bool ConfirmYn(string msg)
        {
            return MessageBox.Show(msg, "Onay", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static Version getAppVersion()
        {
            return typeof(AppGlobal).Assembly.GetName().Version;
        }

        /// <summary>
        /// The database keeps no version of its own: its tables are at the program's version once
        /// they exist, and at 0.0.0.0 before.
        /// </summary>
        public static Version getDBVersion()
        {
            return DbConfigHelper.LogoMindNavigatorExists() ? getAppVersion() : new Version(0, 0, 0, 0);
        }
    }
}
