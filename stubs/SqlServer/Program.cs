// Stand-in for Microsoft SQL Server: a small TDS endpoint on 127.0.0.1 that SqlClient connects to
// (connection strings with Encrypt=False), running the T-SQL it receives on SQLite, one database
// file per database name in a data folder; logins live in the master database.
// Usage: SqlServer <port, 0 for a free one> <data folder> <initial sa password>
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: SqlServer <port, 0 for a free one> <data folder> <initial sa password>");
            Environment.Exit(2);
        }
        var data = new Databases(Directory.CreateDirectory(args[1]).FullName);
        data.CreateMaster(args[2]);
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        for (var spid = 51; ; spid++)
        {
            var session = new Session(listener.AcceptTcpClient(), data, spid);
            new Thread(session.Run) { IsBackground = true }.Start();
        }
    }
}

/// <summary>The data folder: one SQLite file per database; master holds the logins.</summary>
sealed class Databases(string folder)
{
    public string PathOf(string name) => Path.Combine(folder, name + ".db");

    public IEnumerable<string> Names() => Directory.GetFiles(folder, "*.db").Select(Path.GetFileNameWithoutExtension)
        .OrderBy(n => n.Equals("master", StringComparison.OrdinalIgnoreCase) ? "" : n, StringComparer.OrdinalIgnoreCase);

    public string Find(string name) => Names().FirstOrDefault(n => n.Equals(name, StringComparison.OrdinalIgnoreCase));

    /// <summary>Opens (creating it when new) a database, with the T-SQL functions and the procedure table.</summary>
    public SqliteConnection Open(string name)
    {
        if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.StartsWith('.'))
            throw new SqlError(1801, $"'{name}' is not a valid database name.");
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = PathOf(name), Pooling = false, DefaultTimeout = 30 }.ToString());
        c.Open();
        Functions.Register(c);
        using var cmd = c.CreateCommand();
        // Quartz's job store lives in the file <name>.qrtz beside it (Engine.Lock).
        cmd.CommandText = $"ATTACH DATABASE '{PathOf(name)[..^3].Replace("'", "''")}.qrtz' AS qrtz; PRAGMA journal_mode = WAL; PRAGMA qrtz.journal_mode = WAL;"
                          + "CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);"
                          + "CREATE TABLE IF NOT EXISTS qrtz.__procs (name TEXT)";
        cmd.ExecuteNonQuery();
        return c;
    }

    /// <summary>master with its logins and linked servers; sa gets the given password when master is new.</summary>
    public void CreateMaster(string saPassword)
    {
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = "CREATE TABLE IF NOT EXISTS syslogins (name nvarchar(128) PRIMARY KEY COLLATE NOCASE, password varbinary(32), isntname int NOT NULL, dbname nvarchar(128));"
                          + "CREATE TABLE IF NOT EXISTS __servers (name nvarchar(128) PRIMARY KEY COLLATE NOCASE, product nvarchar(128), provider nvarchar(128),"
                          + " data_source nvarchar(4000), location nvarchar(4000), catalog nvarchar(128), remote_name nvarchar(128));"
                          + "INSERT OR IGNORE INTO syslogins VALUES ('sa', @p, 0, 'master')";
        cmd.Parameters.AddWithValue("@p", Hash(saPassword));
        cmd.ExecuteNonQuery();
    }

    public void AddLogin(string name, string password, string database)
    {
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = "INSERT INTO syslogins VALUES (@n, @p, 0, @d)";
        cmd.Parameters.AddWithValue("@n", name);
        cmd.Parameters.AddWithValue("@p", Hash(password));
        cmd.Parameters.AddWithValue("@d", database);
        try { cmd.ExecuteNonQuery(); }
        catch (SqliteException) { throw new SqlError(15025, $"The server principal '{name}' already exists."); }
    }

    /// <summary>The login's default database when name and password match, else null.</summary>
    public string CheckLogin(string name, string password)
    {
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = "SELECT dbname FROM syslogins WHERE name = @n AND password = @p";
        cmd.Parameters.AddWithValue("@n", name);
        cmd.Parameters.AddWithValue("@p", Hash(password));
        return cmd.ExecuteScalar() as string;
    }

    /// <summary>Adds a linked server (sp_addlinkedserver); a linked server reaches the databases of this stand-in, its catalog by default.</summary>
    public void AddLinkedServer(string name, string product, string provider, string dataSource, string location, string catalog)
    {
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = "INSERT INTO __servers (name, product, provider, data_source, location, catalog) VALUES (@n, @pr, @pv, @d, @l, @c)";
        foreach (var (key, value) in new[] { ("@n", name), ("@pr", product), ("@pv", provider), ("@d", dataSource), ("@l", location), ("@c", catalog) })
            cmd.Parameters.AddWithValue(key, (object)value ?? DBNull.Value);
        try { cmd.ExecuteNonQuery(); }
        catch (SqliteException) { throw new SqlError(15028, $"The server '{name}' already exists."); }
    }

    /// <summary>Runs a statement on master's linked servers with @n the server's name; false when no server has the name.</summary>
    public bool OnLinkedServer(string sql, string name, string value = null)
    {
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        cmd.Parameters.AddWithValue("@n", name);
        cmd.Parameters.AddWithValue("@v", (object)value ?? DBNull.Value);
        return cmd.ExecuteNonQuery() > 0;
    }

    /// <summary>The linked servers: name, product, provider, data source, location, catalog.</summary>
    public List<string[]> LinkedServers()
    {
        var servers = new List<string[]>();
        using var c = Open("master");
        using var cmd = c.CreateCommand();
        cmd.CommandText = "SELECT name, product, provider, data_source, location, catalog FROM __servers ORDER BY rowid";
        using var r = cmd.ExecuteReader();
        while (r.Read()) servers.Add(Enumerable.Range(0, 6).Select(i => r.IsDBNull(i) ? null : r.GetString(i)).ToArray());
        return servers;
    }

    static byte[] Hash(string password) => SHA256.HashData(Encoding.Unicode.GetBytes(password));
}
