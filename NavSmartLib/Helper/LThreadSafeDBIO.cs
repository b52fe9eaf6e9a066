using System;
using System.Data;
using System.Data.SqlClient;

namespace NavSmartLib.Helper
{
    /// <summary>
    /// Runs queries on a connection string. Each call opens its own connection, so one instance can
    /// be used from any thread.
    /// </summary>
    public class LThreadSafeDBIO
    {
        private readonly string _connectionString;

        public LThreadSafeDBIO(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>The query's first result set, or null with errStr set when it fails. A timeout of 0 keeps the default.</summary>
        public DataTable GetDataTableOfQueryFromBaseConnection(string sql, SqlParameter[] parameters, int commandTimeout, ref string errStr)
        {
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                using (var command = new SqlCommand(sql, connection))
                using (var adapter = new SqlDataAdapter(command))
                {
                    if (parameters != null)
                        command.Parameters.AddRange(parameters);
                    if (commandTimeout > 0)
                        command.CommandTimeout = commandTimeout;
                    var dt = new DataTable();
                    adapter.Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                errStr = ex.Message;
                return null;
            }
        }
    }
}
