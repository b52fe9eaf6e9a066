using System;
using System.Data.SqlClient;
using NavSmartLib.DbConfig;

namespace NavSmartLib.Helper
{
    /// <summary>Reads from the SQL Server of the product's database what the licence check needs.</summary>
    public static class MasterErpHelper
    {
        /// <summary>
        /// The number of connections the add-in holds open on the server (its users logged in),
        /// or -1 when it cannot be read.
        /// </summary>
        public static int getActiveConnCount()
        {
            string errStr = string.Empty;
            var builder = new SqlConnectionStringBuilder(DbConfigHelper.getConnStr(AppGlobal.appDBInfo)) { InitialCatalog = "master" };
            var dt = new LThreadSafeDBIO(builder.ConnectionString).GetDataTableOfQueryFromBaseConnection(
                "SELECT COUNT(*) FROM master.dbo.sysprocesses WHERE dbid = DB_ID(@db) AND program_name = @app",
                new[] { new SqlParameter("@db", AppGlobal.appDBInfo.DbName), new SqlParameter("@app", builder.ApplicationName) }, 0, ref errStr);
            return dt == null || dt.Rows.Count == 0 ? -1 : Convert.ToInt32(dt.Rows[0][0]);
        }
    }
}
