using System.Data;
using System.Text.RegularExpressions;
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
    static string Folder(string name) => Path.Combine(AppContext.BaseDirectory, name);

    /// <summary>
    /// Runs a script in a database, batch by batch (batches end at a line GO).
    /// </summary>
    public static void Script(string db, string path)
    {
        using var connection = DorlevelConnection.Create(db);
        connection.Open();
        foreach (var batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline).Where(b => !string.IsNullOrWhiteSpace(b)))
            new SqlCommand(batch, connection).ExecuteNonQuery();
    }

    /// <summary>
    /// Creates the database unless it is there; tells whether it created it.
    /// </summary>
    public static bool Database(string db)
    {
        using var master = DorlevelConnection.Create("master");
        master.Open();
        var exists = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", master);
        exists.Parameters.AddWithValue("@name", db);
        if (Convert.ToInt32(exists.ExecuteScalar()) > 0) return false;
        new SqlCommand("CREATE DATABASE [" + db + "]", master).ExecuteNonQuery();
        return true;
    }

    public static DataTable Rows(string db, string sql)
    {
        using var connection = DorlevelConnection.Create(db);
        connection.Open();
        var table = new DataTable();
        table.Load(new SqlCommand(sql, connection).ExecuteReader());
        return table;
    }

    public static void Execute(string db, string sql)
    {
        using var connection = DorlevelConnection.Create(db);
        connection.Open();
        new SqlCommand(sql, connection).ExecuteNonQuery();
    }

    /// <summary>
    /// The badge databases with their test data put back.
    /// </summary>
    public static void RozetData()
    {
        Database("DORLEVEL");
        Script("DORLEVEL", Folder("rozet/DORLEVEL.sql"));
        foreach (var company in new[] { "ROZA", "ROZA_1", "ROZA_2", "ROZB", "ROZC" })
            if (Database(company)) Script(company, Folder("rozet/company.sql"));
        Script("DORLEVEL", Folder("rozet/data.sql"));
    }

    /// <summary>
    /// The cash-flow tables (the schema scripts of 010) in DORLEVEL and in the company database.
    /// </summary>
    public static void CashFlowTables(string companyDb)
    {
        Database("DORLEVEL");
        Script("DORLEVEL", Folder("rozet/DORLEVEL.sql"));
        Script("DORLEVEL", Folder("cashflow/CASHFLOWLINKMAP.sql"));
        Database(companyDb);
        Script(companyDb, Folder("cashflow/FINANSTEMP.sql"));
    }
}
