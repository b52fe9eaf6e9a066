using System.IO;
using Microsoft.Data.SqlClient;
using NavSmartLib.DbConfig;
using Newtonsoft.Json;

namespace Dorlevel.Database
{
    /// <summary>
    /// Connections to a Dorlevel database on the SQL Server that the shared settings file
    /// (DbConfigCls.FilePath) names, with its user and password.
    /// </summary>
    public static class DorlevelConnection
    {
        public static SqlConnection Create(string pDbName)
        {
            var config = JsonConvert.DeserializeObject<DbConfigCls>(File.ReadAllText(DbConfigCls.FilePath));
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = config.SqlServerName,
                InitialCatalog = pDbName,
                UserID = config.UserName,
                Password = config.Password,
                Encrypt = false,
            };
            return new SqlConnection(builder.ConnectionString);
        }
    }
}
