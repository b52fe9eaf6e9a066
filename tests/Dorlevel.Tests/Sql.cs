using System.Data;
using Dorlevel.Database;
using Microsoft.Data.SqlClient;

namespace Dorlevel.Tests;

/// <summary>
/// Tests that use the SQL Server stand-in (test.sh starts it and points NAVSMART_CONFIG at it) run
/// one at a time.
/// </summary>
[CollectionDefinition("SqlServer", DisableParallelization = true)]
public class SqlServerCollection { }

static class Sql
{
    public static string Folder(string name) => Path.Combine(AppContext.BaseDirectory, name);

    public static DataTable Rows(string db, string sql)
    {
        using var connection = DorlevelConnection.Create(db);
        connection.Open();
        var table = new DataTable();
        table.Load(new SqlCommand(sql, connection).ExecuteReader());
        return table;
    }
}
