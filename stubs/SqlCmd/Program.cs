// Stand-in for SQL Server's sqlcmd: runs a query (-Q) or script files (-i a.sql,b.sql) on a server
// (-S), as a login (-U/-P), in a database (-d), each script batch by batch, split on its GO lines.
// It stops at the first error, printing it, with exit code 1.
// Usage: SqlCmd -S 127.0.0.1,14330 -U sa -P <password> [-d DORLEVEL] (-Q "<query>" | -i <file>[,<file>...])
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;

namespace SqlCmdStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        var options = new Dictionary<string, string>();
        for (var i = 0; i + 1 < args.Length; i += 2) options[args[i]] = args[i + 1];
        if (!options.ContainsKey("-S") || !options.ContainsKey("-Q") && !options.ContainsKey("-i"))
        {
            Console.Error.WriteLine("usage: SqlCmd -S server -U login -P password [-d database] (-Q query | -i file[,file...])");
            return 2;
        }
        var connectionString = new SqlConnectionStringBuilder
        {
            DataSource = options["-S"],
            UserID = options.GetValueOrDefault("-U", "sa"),
            Password = options.GetValueOrDefault("-P", ""),
            InitialCatalog = options.GetValueOrDefault("-d", "master"),
            Encrypt = false
        }.ConnectionString;
        try
        {
            using var connection = new SqlConnection(connectionString);
            connection.Open();
            if (options.TryGetValue("-Q", out var query)) Run(connection, query);
            foreach (var file in options.GetValueOrDefault("-i", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                Run(connection, File.ReadAllText(file));
            return 0;
        }
        catch (SqlException e)
        {
            Console.Error.WriteLine($"Msg {e.Number}, Level {e.Class}: {e.Message}");
            return 1;
        }
    }

    /// <summary>Runs a script's batches one after the other on the open connection.</summary>
    public static void Run(SqlConnection connection, string script)
    {
        foreach (var batch in Regex.Split(script, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            if (string.IsNullOrWhiteSpace(batch)) continue;
            using var command = new SqlCommand(batch, connection);
            command.ExecuteNonQuery();
        }
    }
}
