using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using NavSmartLib.DbConfig;
using NavSmartLib.Shared.Enums;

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
        public static string baseConnectionString;

        /// <summary>The base connection for pivot caches and query tables, in OLE DB form and with the pivot user where one is set.</summary>
        public static string baseConnectionStringWithoutApplicationNameForPivot;

        /// <summary>The ERP the user logs in to and what it allows; a Dorlevel one until the settings say otherwise.</summary>
        public static ErpInfo ErpInfo = new ErpInfoDorlevel();
        public static ParentErpTypeEnum parentErpType = ParentErpTypeEnum.DORLEVEL;

        /// <summary>Excel's major version (the add-in sets it when Excel loads it).</summary>
        public static int ExcelVersion;

        /// <summary>Minutes between automatic refreshes; 0 is off.</summary>
        public static int _autoRefreshInterval;

        /// <summary>True when the background agent, not a user, drives Excel.</summary>
        public static bool agentServiceMode;

        public static string CurrentLanguage;

        /// <summary>
        /// Reads the saved settings; false when none are saved yet. The ERP information starts anew
        /// for the ERP the settings name.
        /// </summary>
        public static bool initTaltarexLib(string appPath)
        {
            _appPath = appPath;
            appDBInfo = DbConfigHelper.ReadDbConfig();
            if (appDBInfo == null)
                return false;
            parentErpType = appDBInfo.ErpType == ErpType.Dorlevel ? ParentErpTypeEnum.DORLEVEL : ParentErpTypeEnum.LOGO;
            ErpInfo = parentErpType == ParentErpTypeEnum.DORLEVEL ? new ErpInfoDorlevel() : new ErpInfo();
            return true;
        }

        /// <summary>The ERP database's server, name and login.</summary>
        public static void initLogoDBInfos(string serverName, string dbName, string userName, string password)
        {
            ErpInfo.ErpDBInfo.SqlServerName = serverName;
            ErpInfo.ErpDBInfo.DbName = dbName;
            ErpInfo.ErpDBInfo.UserName = userName;
            ErpInfo.ErpDBInfo.Password = password;
        }

        /// <summary>Whether the product's tables live in the ERP's own database.</summary>
        public static bool isAppInLogoDB()
        {
            return string.Equals(appDBInfo.SqlServerName, ErpInfo.ErpDBInfo.SqlServerName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(appDBInfo.DbName, ErpInfo.ErpDBInfo.DbName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Opens the connection to the configured database in place of any earlier one.</summary>
        public static bool prepareBaseConnection(ref string errStr)
        {
            try
            {
                string connectionString = DbConfigHelper.getConnStr(appDBInfo);
                var connection = new SqlConnection(connectionString);
                connection.Open();
                baseConnection?.Dispose();
                baseConnection = connection;
                // The string as built: an open connection's own leaves the password out.
                baseConnectionString = connectionString;
                var pivot = new SqlConnectionStringBuilder(connectionString);
                if (appDBInfo.PivotUseDifferentUser)
                {
                    pivot.UserID = appDBInfo.PivotSqlUser;
                    pivot.Password = appDBInfo.PivotSqlPwd;
                }
                baseConnectionStringWithoutApplicationNameForPivot = string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", pivot.DataSource, pivot.InitialCatalog, pivot.UserID, pivot.Password);
                return true;
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return false;
            }
        }

        public static void closeBaseConnection()
        {
            baseConnection?.Dispose();
            baseConnection = null;
        }

        /// <summary>The first column of the first row, or null with errStr set when the query fails.</summary>
        public static object GetExecuteScalarResultFromBaseConnection(string sql, SqlParameter[] parameters, ref string errStr)
        {
            try
            {
                using (var command = new SqlCommand(sql, baseConnection))
                {
                    if (parameters != null)
                        command.Parameters.AddRange(parameters);
                    return command.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return null;
            }
        }

        /// <summary>The number of rows the statement changed, or -1 with errStr set when it fails.</summary>
        public static int ExecuteNonQueryFromBaseConnection(string sql, SqlParameter[] parameters, ref string errStr)
        {
            try
            {
                using (var command = new SqlCommand(sql, baseConnection))
                {
                    if (parameters != null)
                        command.Parameters.AddRange(parameters);
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return -1;
            }
        }

        public static int StrToIntDef(string value, int defaultValue)
        {
            return int.TryParse(value, out var number) ? number : defaultValue;
        }

        public static void ShowInfo(string msg, string caption = "Bilgi")
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(string msg, string caption = "Hata")
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowWarning(string msg, string caption = "Uyarı")
        {
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
