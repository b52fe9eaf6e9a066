using System;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Dorlevel.Database.Repository
{
    /// <summary>
    /// Runs SQL text in one Dorlevel database over one connection, opened at the first call and
    /// closed by Dispose. A result with rows comes back as it is; a statement that returns no rows
    /// (an empty SELECT, an INSERT, an EXEC) comes back as a one-row table whose only column,
    /// AfRowCo, holds the affected row count. The repositories of the Dorlevel tables build on it.
    /// </summary>
    public class GenericCustomRepo : IDisposable
    {
        private readonly SqlConnection fConnection;

        public GenericCustomRepo(string pDbName)
        {
            fConnection = DorlevelConnection.Create(pDbName);
        }

        /// <summary>
        /// The repository's connection, opened.
        /// </summary>
        protected SqlConnection Connection
        {
            get
            {
                if (fConnection.State != ConnectionState.Open) fConnection.Open();
                return fConnection;
            }
        }

        public DataTable ExecuteCustomSQL(string pSql)
        {
            using (var command = new SqlCommand(pSql, Connection))
            using (var reader = command.ExecuteReader())
            {
                var table = new DataTable();
                table.Load(reader);
                if (table.Rows.Count > 0) return table;

                var affected = new DataTable();
                affected.Columns.Add("AfRowCo", typeof(int));
                affected.Rows.Add(reader.RecordsAffected);
                return affected;
            }
        }

        public void Dispose()
        {
            fConnection.Dispose();
        }
    }
}
