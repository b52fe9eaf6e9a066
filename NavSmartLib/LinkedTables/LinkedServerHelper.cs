using System.Data;
using System.Data.SqlClient;
using NavSmartLib.DbConfig;
using NavSmartLib.Helper;
using NavSmartLib.Shared.Enums;

namespace NavSmartLib.LinkedTables
{
    /// <summary>The ERP kinds a linked server is made for.</summary>
    public enum ErpTypeOptions
    {
        ErpType_Logo = ErpType.Logo,
        ErpType_Dorlevel = ErpType.Dorlevel
    }

    /// <summary>A linked server's data source.</summary>
    public class DbFields
    {
        public string dbName;
        public string dbDataSource;
        public string dbCat;
        public string dbProviderName;
        public string dbProductName;
        public string dbLocation;
    }

    public class DBLoginInfo
    {
        public string userName;
        public string password;
    }

    /// <summary>Linked servers of the product's SQL Server, made for the ERP's databases.</summary>
    public class LinkedServerHelper
    {
        /// <summary>The OLE DB provider a linked server of the ERP kind uses: SQL Server's for both.</summary>
        public static string getProviderName(int erpType)
        {
            return "SQLNCLI";
        }

        /// <summary>
        /// Adds the linked server named after the database, with the login it connects as; false
        /// (the error logged) when the server refuses either.
        /// </summary>
        public bool createLinkedServer(DbFields dbField, DBLoginInfo loginInfo)
        {
            string errStr = string.Empty;
            AppGlobal.ExecuteNonQueryFromBaseConnection(
                "EXEC sp_addlinkedserver @server = @server, @srvproduct = @srvproduct, @provider = @provider, @datasrc = @datasrc, @location = @location, @catalog = @catalog " +
                "EXEC sp_addlinkedsrvlogin @rmtsrvname = @server, @useself = 'FALSE', @locallogin = NULL, @rmtuser = @rmtuser, @rmtpassword = @rmtpassword",
                new[]
                {
                    new SqlParameter("@server", dbField.dbName), new SqlParameter("@srvproduct", dbField.dbProductName ?? string.Empty),
                    new SqlParameter("@provider", dbField.dbProviderName ?? string.Empty), new SqlParameter("@datasrc", dbField.dbDataSource ?? string.Empty),
                    new SqlParameter("@location", dbField.dbLocation ?? string.Empty), new SqlParameter("@catalog", dbField.dbCat ?? string.Empty),
                    new SqlParameter("@rmtuser", loginInfo.userName ?? string.Empty), new SqlParameter("@rmtpassword", loginInfo.password ?? string.Empty)
                }, ref errStr);
            if (!string.IsNullOrEmpty(errStr))
            {
                logUtil.Error(typeof(LinkedServerHelper), "createLinkedServer " + errStr);
                return false;
            }
            return true;
        }

        /// <summary>The linked servers (name, product, provider, data_source, location, catalog), or null with errStr set.</summary>
        public DataTable getLinkedServers(ref string errStr)
        {
            return new LThreadSafeDBIO(DbConfigHelper.getConnStr(AppGlobal.appDBInfo)).GetDataTableOfQueryFromBaseConnection(
                "SELECT name, product, provider, data_source, location, catalog FROM sys.servers WHERE is_linked = 1 ORDER BY name", null, 0, ref errStr);
        }

        /// <summary>Drops the linked server with its logins; false with errStr set when it cannot.</summary>
        public bool dropLinkedServer(string serverName, ref string errStr)
        {
            errStr = string.Empty;
            AppGlobal.ExecuteNonQueryFromBaseConnection("EXEC sp_dropserver @server = @server, @droplogins = 'droplogins'",
                new[] { new SqlParameter("@server", serverName) }, ref errStr);
            return string.IsNullOrEmpty(errStr);
        }

        /// <summary>The tables of the linked server's catalog (TABLE_CAT, TABLE_SCHEM, TABLE_NAME, TABLE_TYPE, REMARKS), or null with errStr set.</summary>
        public DataTable getLinkedTables(string serverName, ref string errStr)
        {
            return new LThreadSafeDBIO(DbConfigHelper.getConnStr(AppGlobal.appDBInfo)).GetDataTableOfQueryFromBaseConnection(
                "EXEC sp_tables_ex @table_server = @server", new[] { new SqlParameter("@server", serverName) }, 0, ref errStr);
        }
    }
}
