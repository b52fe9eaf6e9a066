using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using NavSmartLib.Helper;
using Newtonsoft.Json;

namespace NavSmartLib.DbConfig
{
    /// <summary>
    /// Reads and saves the settings file, tests and builds the connection to the product's database,
    /// and creates its tables from the schema script.
    /// </summary>
    public static class DbConfigHelper
    {
        /// <summary>The table whose presence shows that the product's tables were created.</summary>
        private const string MetaTableName = "QDM_XLSMART";

        /// <summary>The saved settings, or null when the file does not exist yet.</summary>
        public static DbConfigCls ReadDbConfig()
        {
            if (!File.Exists(DbConfigCls.FilePath))
                return null;
            return JsonConvert.DeserializeObject<DbConfigCls>(File.ReadAllText(DbConfigCls.FilePath));
        }

        public static bool SaveDbConfig(DbConfigCls dbConfig, ref string errStr)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DbConfigCls.FilePath)));
                File.WriteAllText(DbConfigCls.FilePath, JsonConvert.SerializeObject(dbConfig, Formatting.Indented));
                return true;
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return false;
            }
        }

        public static bool TestDbConnection(DbConfigCls dbConfig, ref string errStr)
        {
            try
            {
                using (var connection = new SqlConnection(getConnStr(dbConfig)))
                    connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return false;
            }
        }

        public static string getConnStr(DbConfigCls dbConfig)
        {
            return new SqlConnectionStringBuilder
            {
                DataSource = dbConfig.SqlServerName,
                InitialCatalog = dbConfig.DbName,
                UserID = dbConfig.UserName,
                Password = dbConfig.Password,
                Encrypt = false
            }.ConnectionString;
        }

        /// <summary>
        /// Runs the schema script on the configured database, batch by batch. The update
        /// (onlyUpdate) is skipped when the database is already at the program's version; a new
        /// install (createDatabase) first creates the database where the server lacks it.
        /// </summary>
        public static bool CreateMetaDbObjects(Version appVersion, Version dbVersion, ref string errStr, bool onlyUpdate, bool createDatabase)
        {
            if (onlyUpdate && dbVersion >= appVersion)
                return true;
            var dbConfig = AppGlobal.appDBInfo;
            try
            {
                if (createDatabase && !PerformaExists())
                {
                    using (var connection = new SqlConnection(getMasterConnStr(dbConfig)))
                    using (var command = new SqlCommand("CREATE DATABASE " + new SqlCommandBuilder().QuoteIdentifier(dbConfig.DbName), connection))
                    {
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                using (var connection = new SqlConnection(getConnStr(dbConfig)))
                {
                    connection.Open();
                    foreach (var batch in Regex.Split(ReadSchemaScript(), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        if (string.IsNullOrWhiteSpace(batch))
                            continue;
                        using (var command = new SqlCommand(batch, connection))
                            command.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Brings the product's tables of the configured database up to the program's version (the
        /// add-in's login); false with errStr set when that fails.
        /// </summary>
        public static bool CheckAndUpdateDatabase(bool fromUI, ref string errStr)
        {
            return CreateMetaDbObjects(AppGlobal.getAppVersion(), AppGlobal.getDBVersion(), ref errStr, true, false);
        }

        /// <summary>Whether the server holds the configured database.</summary>
        public static bool PerformaExists()
        {
            return Exists(getMasterConnStr(AppGlobal.appDBInfo), "SELECT name FROM sys.databases WHERE name = @name", AppGlobal.appDBInfo.DbName);
        }

        /// <summary>Whether the product's tables exist in the configured database.</summary>
        public static bool LogoMindNavigatorExists()
        {
            return Exists(getConnStr(AppGlobal.appDBInfo), "SELECT name FROM dbo.sysobjects WHERE name = @name AND xtype = 'U'", MetaTableName);
        }

        private static bool Exists(string connStr, string sql, string name)
        {
            string errStr = string.Empty;
            var dt = new LThreadSafeDBIO(connStr).GetDataTableOfQueryFromBaseConnection(sql, new[] { new SqlParameter("@name", name) }, 0, ref errStr);
            return dt != null && dt.Rows.Count > 0;
        }

        private static string getMasterConnStr(DbConfigCls dbConfig)
        {
            return new SqlConnectionStringBuilder(getConnStr(dbConfig)) { InitialCatalog = "master" }.ConnectionString;
        }

        private static string ReadSchemaScript()
        {
            using (var stream = typeof(DbConfigCls).Assembly.GetManifestResourceStream("NavSmartLib.Shared.DataAccess.Schema.sql"))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
