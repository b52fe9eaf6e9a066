// Run data of the examples and tests of 009 and 010 (not part of either library): creates missing
// databases on the SQL Server that the settings file names and runs T-SQL scripts in them, batch
// by batch (a batch ends at a line GO).
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dorlevel.Database;
using Microsoft.Data.SqlClient;

static class SqlScripts
{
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

    public static void Run(string db, string path)
    {
        using var connection = DorlevelConnection.Create(db);
        connection.Open();
        foreach (var batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline).Where(b => !string.IsNullOrWhiteSpace(b)))
            new SqlCommand(batch, connection).ExecuteNonQuery();
    }

    /// <summary>
    /// Runs one statement; values go in as @p0, @p1, ...
    /// </summary>
    public static void Execute(string db, string sql, params object[] values)
    {
        using var connection = DorlevelConnection.Create(db);
        connection.Open();
        var command = new SqlCommand(sql, connection);
        for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// The badge check's databases (scripts in 009's example/sql) with their data put back.
    /// </summary>
    public static void Rozet(string folder)
    {
        Database("DORLEVEL");
        Run("DORLEVEL", Path.Combine(folder, "DORLEVEL.sql"));
        foreach (var company in new[] { "ROZA", "ROZA_1", "ROZA_2", "ROZB", "ROZC" })
            if (Database(company)) Run(company, Path.Combine(folder, "company.sql"));
        Run("DORLEVEL", Path.Combine(folder, "data.sql"));
    }

    /// <summary>
    /// The cash-flow tables (010's schema scripts) in DORLEVEL and in a company database, with the
    /// company in the company list.
    /// </summary>
    public static void CashFlow(string rozetFolder, string schemaFolder, string db, string description)
    {
        Database("DORLEVEL");
        Run("DORLEVEL", Path.Combine(rozetFolder, "DORLEVEL.sql"));
        Run("DORLEVEL", Path.Combine(schemaFolder, "CASHFLOWLINKMAP.sql"));
        Execute("DORLEVEL", "DELETE FROM SIRKETLER30 WHERE SIRKET = @p0", db);
        Execute("DORLEVEL", "INSERT INTO SIRKETLER30 VALUES (@p0, 2024, NULL, @p1)", db, description);
        Database(db);
        Run(db, Path.Combine(schemaFolder, "FINANSTEMP.sql"));
    }
}
