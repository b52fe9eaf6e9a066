// Stand-in for Microsoft SQL Server: runs the statements of one session on SQLite - batches,
// sp_executesql and stored procedures, variables, IF/BEGIN/END, SELECT INTO, transactions and bulk loads -
// and writes their results as TDS tokens.
using System.Data;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed partial class Engine(Databases data, string database, int spid) : IDisposable
{
    sealed class ReturnSignal : Exception;

    readonly Databases _data = data;
    readonly string _loginDb = database;
    readonly Dictionary<string, SqliteConnection> _conns = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<SqliteConnection, HashSet<string>> _attached = [];
    readonly Dictionary<string, Dictionary<string, SqlType>> _declared = new(StringComparer.OrdinalIgnoreCase);
    string _db = database, _text, _bulkTarget;
    bool _tran, _locked, _noCount, _fmtOnly;
    long _rowCount, _tranId;
    int _procDepth;
    public Tokens Out;

    SqliteConnection Conn => _conns.TryGetValue(_db, out var c) ? c : _conns[_db] = _data.Open(_db);

    /// <summary>A pooled connection is taken again: its transaction, options and temporary tables go.</summary>
    public void Reset()
    {
        Dispose();
        (_db, _tran, _locked, _noCount, _fmtOnly, _bulkTarget) = (_loginDb, false, false, false, false, null);
    }

    public void Dispose()
    {
        foreach (var c in _conns.Values) c.Dispose();
        _conns.Clear();
        _attached.Clear();
    }

    public void Batch(string sql)
    {
        try { RunText(sql, new(StringComparer.OrdinalIgnoreCase)); }
        catch (ReturnSignal) { }
    }

    public void Rpc(string db, string proc, List<(string Name, object Value)> args)
    {
        try { RunProc(db, proc, args); }
        catch (SqlError e) { Out.SqlError(e); Out.WriteDone(Tokens.DoneProc, Tokens.Error); }
    }

    void RunText(string text, Dictionary<string, (object Value, string Type)> scope)
    {
        var saved = _text;
        _text = text;
        try { foreach (var s in TSql.Parse(TSql.Lex(text))) Run(s, scope); }
        finally { _text = saved; }
    }

    void Run(Stmt s, Dictionary<string, (object Value, string Type)> v)
    {
        switch (s)
        {
            case Block b: foreach (var x in b.Body) Run(x, v); break;
            case If f when Truth(f.Cond, v): Run(f.Then, v); break;
            case If f: if (f.Else != null) Run(f.Else, v); break;
            case Plain p:
                try
                {
                    if (_tran && !_locked && !p.Toks[0].Is("COMMIT") && !p.Toks[0].Is("ROLLBACK")) Lock(p.Toks);
                    Statement(p.Toks, v);
                }
                catch (SqliteException e) { throw Map(e); }
                break;
        }
    }

    void Statement(List<Tok> t, Dictionary<string, (object Value, string Type)> v)
    {
        var h = t[0];
        var second = t.Count > 1 ? t[1] : h;
        switch (h.U)
        {
            case "SELECT" when t.FindIndex(x => x.Is("INTO")) is var into and > 0: SelectInto(t, into, v); break;
            case "SELECT" or "WITH": Select(t, v); break;
            case "INSERT" when second.Is("BULK"):
                var names = t.Skip(2).TakeWhile(x => x.IsName || x.K == TK.Dot).ToList();
                _bulkTarget = Sql(names, []);
                Done(0, 0, false);
                break;
            case "INSERT": Change(SkipIdentity(t), v, 0xC3); break;
            case "UPDATE": Change(t, v, 0xC5); break;
            case "DELETE": Change(t, v, 0xC4); break;
            case "TRUNCATE": Change([new(TK.Word, "DELETE", 0), new(TK.Word, "FROM", 0), .. t.Skip(2)], v, 0xC4); break;
            case "CREATE" or "ALTER" when second.Is("DATABASE"):
                if (_data.Find(t[2].Text) != null) throw new SqlError(1801, $"Database '{t[2].Text}' already exists. Choose a different database name.");
                _data.Open(t[2].Text).Dispose();
                Done(0, 0, false);
                break;
            case "CREATE" or "ALTER" when second.Is("PROC") || second.Is("PROCEDURE"): CreateProc(t); break;
            case "CREATE" or "ALTER" when second.Is("FUNCTION"): CreateFunction(t); break;
            case "CREATE" when second.Is("TABLE"): Ddl(TableDefinition(JobStore(t)), v); break;
            case "DROP" when second.Is("PROC") || second.Is("PROCEDURE"):
                // Deleting no row raises no error here, so dropping a procedure that does not
                // exist succeeds silently, while SQL Server raises error 3701.
                Scalar($"DELETE FROM __procs WHERE name = {Literal(t[^1].Text)}");
                Done(0, 0, false);
                break;
            case "DROP" when second.Is("FUNCTION"): Ddl([h, new(TK.Word, "VIEW", 0), .. t.Skip(2)], v); break;
            case "CREATE" or "DROP" or "ALTER": Ddl(JobStore(t), v); break;
            case "DECLARE":
                foreach (var d in TSql.SplitCommas(t.GetRange(1, t.Count - 1)))
                {
                    var (type, initial) = Declaration(d);
                    v[d[0].Text] = (initial == null ? null : Convert(type, Eval(initial, v)), type);
                }
                break;
            case "SET" when second.K == TK.Var:
                var declared = v.TryGetValue(second.Text, out var old) ? old.Type : throw new SqlError(137, $"Must declare the scalar variable \"{second.Text}\".");
                v[second.Text] = (Convert(declared, Eval(t.GetRange(3, t.Count - 3), v)), declared);
                break;
            case "SET": // session options; only these two change what the stand-in does
                if (second.Is("NOCOUNT")) _noCount = t[2].Is("ON");
                if (second.Is("FMTONLY")) _fmtOnly = t[2].Is("ON");
                break;
            case "EXEC" or "EXECUTE": Exec(t, v); break;
            case "BEGIN": BeginTran(); Done(0, 0, false); break;
            case "COMMIT": Commit(); Done(0, 0, false); break;
            case "ROLLBACK": Rollback(); Done(0, 0, false); break;
            case "USE":
                var db = _data.Find(second.Text) ?? throw NoDatabase(second.Text);
                Out.EnvChange(1, System.Text.Encoding.Unicode.GetBytes(db), System.Text.Encoding.Unicode.GetBytes(_db));
                _db = db;
                Done(0, 0, false);
                break;
            // PRINT sends nothing to the client here, while SQL Server returns the printed text as
            // an informational message.
            case "PRINT": break;
            case "RETURN": throw new ReturnSignal();
            default: throw new SqlError(102, $"Incorrect syntax near '{h.Text}'.");
        }
    }

    void Done(byte curCmd, long count, bool counted) =>
        Out.WriteDone(_procDepth > 0 ? Tokens.DoneInProc : Tokens.Done, (ushort)(counted && !_noCount ? Tokens.Count : 0), curCmd, count);

    SqliteCommand Command(List<Tok> t, Dictionary<string, (object Value, string Type)> v)
    {
        var used = new HashSet<string>();
        var sql = Sql(t, used);
        var cmd = Conn.CreateCommand();
        cmd.CommandText = sql;
        foreach (var name in used)
        {
            object value = name switch
            {
                "@__rowcount" => _rowCount,
                "@__trancount" => _tran ? 1L : 0L,
                "@__spid" => (long)spid,
                "@__error" => 0L,
                "@__version" => "Microsoft SQL Server stand-in on SQLite",
                _ => v.TryGetValue(name, out var e) ? e.Value : throw new SqlError(137, $"Must declare the scalar variable \"{name}\".")
            };
            cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
        }
        return cmd;
    }

    object Scalar(string sqliteText)
    {
        using var cmd = Conn.CreateCommand();
        cmd.CommandText = sqliteText;
        var r = cmd.ExecuteScalar();
        return r is DBNull ? null : r;
    }

    object Eval(List<Tok> expr, Dictionary<string, (object Value, string Type)> v)
    {
        using var cmd = Command([new(TK.Word, "SELECT", 0), .. expr], v);
        var r = cmd.ExecuteScalar();
        return r is DBNull ? null : r;
    }

    bool Truth(List<Tok> cond, Dictionary<string, (object Value, string Type)> v) =>
        Values.ToLong(Eval([new(TK.Word, "CASE", 0), new(TK.Word, "WHEN", 0), .. cond, new(TK.Word, "THEN", 0), new(TK.Num, "1", 0),
            new(TK.Word, "ELSE", 0), new(TK.Num, "0", 0), new(TK.Word, "END", 0)], v)) == 1;

    /// <summary>A declaration "@name [AS] type [= expression] [OUTPUT]": its type text and the expression (null without one).</summary>
    static (string Type, List<Tok> Initial) Declaration(List<Tok> d)
    {
        var eq = d.FindIndex(x => x.Text == "=");
        var type = string.Concat(d.Skip(1).Take((eq < 0 ? d.Count : eq) - 1).Where(x => !x.Is("OUTPUT") && !x.Is("OUT") && !x.Is("AS")).Select(x => x.Text));
        return (type, eq < 0 ? null : d.GetRange(eq + 1, d.Count - eq - 1));
    }

    static object Convert(string type, object value) => value == null || string.IsNullOrEmpty(type) ? value : Functions.Convert(type, value);

    void Select(List<Tok> t, Dictionary<string, (object Value, string Type)> v)
    {
        var rows = new List<object[]>();
        List<(string Name, string Catalog, string Table, string Column, bool Identity)> info;
        using (var cmd = Command(t, v))
        using (var r = cmd.ExecuteReader())
        {
            var schema = r.GetSchemaTable();
            // An expression without an alias (SQLite names it by its text) has no name, as in SQL Server.
            info = schema.Rows.Cast<DataRow>().Select((row, i) => (row["IsExpression"] is true && !t.Any(x => x.IsName && x.Text.Equals(r.GetName(i), StringComparison.OrdinalIgnoreCase)) ? "" : r.GetName(i),
                row["BaseCatalogName"] as string, row["BaseTableName"] as string,
                row["BaseColumnName"] as string, row["IsAutoIncrement"] is true)).ToList();
            while (!_fmtOnly && r.Read())
            {
                var values = new object[r.FieldCount];
                r.GetValues(values);
                rows.Add(values);
            }
        }
        var cols = info.Select((c, i) => new Column(c.Name, Declared(c.Catalog, c.Table, c.Column) ?? SqlType.Infer(rows.Select(row => row[i])), c.Identity)).ToList();
        Result(cols, rows);
    }

    void Result(List<Column> cols, List<object[]> rows)
    {
        Out.ColMetadata(cols);
        foreach (var row in rows) Out.Row(cols, row);
        _rowCount = rows.Count;
        Done(0xC1, rows.Count, true);
    }

    /// <summary>The type a table declares for a column (SQLite keeps the declared type text).</summary>
    SqlType Declared(string catalog, string table, string column)
    {
        if (table == null || column == null) return null;
        var key = _db + "." + catalog + "." + table;
        if (!_declared.TryGetValue(key, out var types))
        {
            types = new(StringComparer.OrdinalIgnoreCase);
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = $"PRAGMA {Quote(catalog ?? "main")}.table_info({Quote(table)})";
            using var r = cmd.ExecuteReader();
            while (r.Read()) types[r.GetString(1)] = SqlType.FromDeclared(r.GetString(2));
            _declared[key] = types;
        }
        return types.GetValueOrDefault(column);
    }

    void Change(List<Tok> t, Dictionary<string, (object Value, string Type)> v, byte curCmd)
    {
        if (_fmtOnly) return;
        using var cmd = Command(t, v);
        _rowCount = cmd.ExecuteNonQuery();
        Done(curCmd, _rowCount, true);
    }

    /// <summary>INSERT without a column list leaves out the IDENTITY column, as SQL Server does.</summary>
    List<Tok> SkipIdentity(List<Tok> t)
    {
        var end = t[1].Is("INTO") ? 2 : 1;
        if (end + 1 >= t.Count || !t[end].IsName || !(t[end + 1].Is("VALUES") || t[end + 1].Is("SELECT"))) return t;
        using var cmd = Conn.CreateCommand();
        cmd.CommandText = "SELECT p.name, p.pk = 1 AND p.type = 'INTEGER' AND m.sql LIKE '%AUTOINCREMENT%' FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.name = @n";
        cmd.Parameters.AddWithValue("@n", t[end].Text);
        var cols = new List<Tok>();
        var identity = false;
        using (var r = cmd.ExecuteReader())
            while (r.Read())
                if (r.GetBoolean(1)) identity = true;
                else cols.AddRange([new(TK.Comma, ",", 0), new(TK.Quoted, r.GetString(0), 0)]);
        if (!identity) return t;
        cols[0] = new(TK.LP, "(", 0);
        return [.. t.Take(end + 1), .. cols, new(TK.RP, ")", 0), .. t.Skip(end + 1)];
    }

    void Ddl(List<Tok> t, Dictionary<string, (object Value, string Type)> v)
    {
        using var cmd = Command(t, v);
        cmd.ExecuteNonQuery();
        _declared.Clear();
        Done(0, 0, false);
    }

    /// <summary>
    /// CREATE TABLE: an IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT (the
    /// table's other primary key clause goes); #temp tables are TEMP tables.
    /// </summary>
    static List<Tok> TableDefinition(List<Tok> t)
    {
        var open = t.FindIndex(x => x.K == TK.LP);
        var close = TSql.Close(t, open);
        var defs = TSql.SplitCommas(t.GetRange(open + 1, close - open - 1));
        var identity = defs.Any(d => d.Any(x => x.Is("IDENTITY")));
        var result = t.Take(open + 1).ToList();
        if (IsTemp(t[2])) result.Insert(1, new(TK.Word, "TEMP", 0));
        foreach (var d in defs)
        {
            if (identity && (d[0].Is("PRIMARY") || d[0].Is("CONSTRAINT") && d.Any(x => x.Is("PRIMARY")))) continue;
            if (result[^1].K != TK.LP) result.Add(new(TK.Comma, ",", 0));
            // Text compares without case, as under SQL Server's default collation.
            if (d.Count > 1 && SqlType.FromDeclared(d[1].Text)?.Kind == Kind.Text && !d.Any(x => x.Is("COLLATE")))
                d.AddRange([new(TK.Word, "COLLATE", 0), new(TK.Word, "CI", 0)]);
            if (!d.Any(x => x.Is("IDENTITY"))) { result.AddRange(d); continue; }
            result.Add(d[0]);
            result.AddRange("INTEGER PRIMARY KEY AUTOINCREMENT".Split(' ').Select(w => new Tok(TK.Word, w, 0)));
            var k = d.FindIndex(x => x.Is("IDENTITY"));
            if (k + 1 < d.Count && d[k + 1].K == TK.LP) k = TSql.Close(d, k + 1);
            result.AddRange(d.Skip(k + 1).Where(x => !x.Is("PRIMARY") && !x.Is("KEY") && !x.Is("CLUSTERED")));
        }
        result.AddRange(t.Skip(close));
        return result;
    }

    /// <summary>A #temporary table is the session's own; a ##global one every session sees, as an ordinary table of the database.</summary>
    static bool IsTemp(Tok name) => name.Text.StartsWith('#') && !name.Text.StartsWith("##");

    /// <summary>SELECT ... INTO table ...: the table is made from the result (SQLite's CREATE TABLE AS).</summary>
    void SelectInto(List<Tok> t, int into, Dictionary<string, (object Value, string Type)> v) =>
        Ddl([new(TK.Word, "CREATE", 0), .. IsTemp(t[into + 1]) ? [new(TK.Word, "TEMP", 0)] : new List<Tok>(), new(TK.Word, "TABLE", 0), t[into + 1],
            new(TK.Word, "AS", 0), .. t.Take(into), .. t.Skip(into + 2)], v);

    /// <summary>CREATE PROCEDURE name [@p type [= default] [OUTPUT], ...] AS body: kept as text in __procs.</summary>
    void CreateProc(List<Tok> t)
    {
        var k = 2;
        while (k + 1 < t.Count && t[k + 1].K == TK.Dot) k += 2;
        var asAt = t.FindIndex(k + 1, x => x.Is("AS"));
        var parameters = asAt > k + 1 ? _text[t[k + 1].Pos..t[asAt].Pos].Trim().TrimStart('(').TrimEnd(')') : "";
        using var cmd = Conn.CreateCommand();
        cmd.CommandText = "INSERT OR REPLACE INTO __procs (name, params, body) VALUES (@n, @p, @b)";
        cmd.Parameters.AddWithValue("@n", t[k].Text);
        cmd.Parameters.AddWithValue("@p", parameters);
        cmd.Parameters.AddWithValue("@b", _text[t[asAt + 1].Pos..]);
        cmd.ExecuteNonQuery();
        Done(0, 0, false);
    }

    /// <summary>An inline table-valued function without parameters: kept as a view of its SELECT.</summary>
    void CreateFunction(List<Tok> t)
    {
        var ret = t.FindIndex(x => x.Is("RETURN"));
        var open = t.FindIndex(x => x.K == TK.LP);
        if (ret < 0 || t[open + 1].K != TK.RP) throw new SqlError(50000, "Only table-valued functions without parameters are supported.");
        var select = t.GetRange(ret + 1, t.Count - ret - 1);
        if (select[0].K == TK.LP && TSql.Close(select, 0) == select.Count - 1) select = select.GetRange(1, select.Count - 2);
        Scalar($"DROP VIEW IF EXISTS {Quote(t[open - 1].Text)}");
        Ddl([new(TK.Word, "CREATE", 0), new(TK.Word, "VIEW", 0), t[open - 1], new(TK.Word, "AS", 0), .. select], []);
    }

    /// <summary>EXEC [@ret =] [db..]name args, or EXEC (sql text).</summary>
    void Exec(List<Tok> t, Dictionary<string, (object Value, string Type)> v)
    {
        var i = 1;
        if (t[i].K == TK.Var && t.Count > i + 1 && t[i + 1].Text == "=") i += 2;
        if (t[i].K == TK.LP)
        {
            RunText(Values.ToText(Eval(t.GetRange(i + 1, TSql.Close(t, i) - i - 1), v)), new(StringComparer.OrdinalIgnoreCase));
            return;
        }
        var names = new List<string> { "" };
        for (; i < t.Count && (t[i].IsName || t[i].K == TK.Dot); i++)
            if (t[i].K == TK.Dot) names.Add(""); else names[^1] = t[i].Text;
        var args = new List<(string, object)>();
        if (i < t.Count)
            foreach (var a in TSql.SplitCommas(t.GetRange(i, t.Count - i)))
            {
                // The OUTPUT and OUT markers are dropped, so every argument goes in by value only.
                // No value is copied back into the caller's variables and no return-value tokens
                // are written, while SQL Server hands OUTPUT parameters back to the caller.
                var expr = a.Where(x => !x.Is("OUTPUT") && !x.Is("OUT")).ToList();
                var named = expr.Count > 2 && expr[0].K == TK.Var && expr[1].Text == "=";
                args.Add((named ? expr[0].Text : "", Eval(named ? expr.GetRange(2, expr.Count - 2) : expr, v)));
            }
        RunProc(names.Count >= 3 ? names[^3] : null, names[^1], args);
        Done(0, 0, false);
    }

    void RunProc(string db, string proc, List<(string Name, object Value)> args)
    {
        object Arg(string name, int position) =>
            args.FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Value ?? (position < args.Count && args[position].Name == "" ? args[position].Value : null);
        _procDepth++;
        var saved = _db;
        try
        {
            if (!string.IsNullOrEmpty(db) && !db.Equals("tempdb", StringComparison.OrdinalIgnoreCase)) _db = _data.Find(db) ?? throw NoDatabase(db);
            switch (proc.ToLowerInvariant())
            {
                case "sp_executesql":
                    var scope = new Dictionary<string, (object, string)>(StringComparer.OrdinalIgnoreCase);
                    foreach (var (name, value) in args.Skip(2)) scope[name] = (value, null);
                    RunText(Values.ToText(Arg("@stmt", 0)), scope);
                    break;
                case "sp_addlogin":
                    _data.AddLogin(Values.ToText(Arg("@loginame", 0)), Values.ToText(Arg("@passwd", 1) ?? ""), Values.ToText(Arg("@defdb", 2) ?? "master"));
                    break;
                case "sp_addlinkedserver":
                    // The argument at position 5 (@provstr) is never read here, while SQL Server
                    // keeps it as the provider string of the linked server.
                    _data.AddLinkedServer(Text(Arg("@server", 0)), Text(Arg("@srvproduct", 1)), Text(Arg("@provider", 2)), Text(Arg("@datasrc", 3)), Text(Arg("@location", 4)), Text(Arg("@catalog", 6)));
                    break;
                case "sp_addlinkedsrvlogin":
                    // Only @rmtsrvname and @rmtuser are used, and @useself, @locallogin and
                    // @rmtpassword are ignored, while SQL Server uses them to map local logins to
                    // remote credentials.
                    if (!_data.OnLinkedServer("UPDATE __servers SET remote_name = @v WHERE name = @n", Text(Arg("@rmtsrvname", 0)), Text(Arg("@rmtuser", 3))))
                        throw NoServer(Text(Arg("@rmtsrvname", 0)));
                    break;
                case "sp_dropserver":
                    if (!_data.OnLinkedServer("DELETE FROM __servers WHERE name = @n", Text(Arg("@server", 0))))
                        throw NoServer(Text(Arg("@server", 0)));
                    break;
                case "sp_tables_ex":
                    var server = _data.LinkedServers().FirstOrDefault(s => s[0].Equals(Text(Arg("@table_server", 0)), StringComparison.OrdinalIgnoreCase)) ?? throw NoServer(Text(Arg("@table_server", 0)));
                    var catalog = _data.Find(Text(Arg("@table_catalog", 3)) ?? server[5] ?? "") ?? throw NoDatabase(server[5]);
                    // The table list is read from a local database file named by the catalog, not
                    // from the linked server's data source. The schema is always dbo and REMARKS
                    // always null, while SQL Server asks the remote provider for this list.
                    var tables = new List<object[]>();
                    using (var c = _data.Open(catalog))
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_%' ESCAPE '\\' ORDER BY name";
                        using var r = cmd.ExecuteReader();
                        while (r.Read()) tables.Add([catalog, "dbo", r.GetString(0), r.GetString(1) == "table" ? "TABLE" : "VIEW", null]);
                    }
                    Result([new("TABLE_CAT", SqlType.NVarChar), new("TABLE_SCHEM", SqlType.NVarChar), new("TABLE_NAME", SqlType.NVarChar), new("TABLE_TYPE", SqlType.NVarChar), new("REMARKS", SqlType.NVarChar)], tables);
                    break;
                case "sp_tablecollations_100" or "sp_tablecollations_90":
                    var table = Values.ToText(Arg("@object", 0)).Split('.')[^1].Trim('[', ']');
                    var rows = new List<object[]>();
                    using (var cmd = Conn.CreateCommand())
                    {
                        cmd.CommandText = $"PRAGMA table_info({Quote(table)})";
                        using var r = cmd.ExecuteReader();
                        while (r.Read())
                        {
                            var text = SqlType.FromDeclared(r.GetString(2))?.Kind == Kind.Text;
                            // Every text column reports one fixed collation, whatever COLLATE
                            // clause it was created with, while SQL Server reports each column's
                            // own collation.
                            rows.Add([r.GetInt64(0) + 1, r.GetString(1), text ? Tokens.Collation : null, text ? "SQL_Latin1_General_CP1_CI_AS" : null]);
                        }
                    }
                    Result([new("colid", SqlType.Int), new("name", SqlType.NVarChar), new("tds_collation_100", SqlType.VarBinary), new("collation_name", SqlType.NVarChar)], rows);
                    break;
                default: RunStoredProcedure(proc, args); break;
            }
        }
        catch (ReturnSignal) { }
        catch (SqliteException e) { throw Map(e); }
        finally { _procDepth--; _db = saved; }
        // The status is always 0, even when the body ran RETURN with a value, because that value
        // is never evaluated. SQL Server returns the integer given to RETURN.
        Out.ReturnStatus(0);
        Out.WriteDone(Tokens.DoneProc, 0);
    }

    void RunStoredProcedure(string proc, List<(string Name, object Value)> args)
    {
        string parameters, body;
        using (var cmd = Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT params, body FROM __procs WHERE name = @n";
            cmd.Parameters.AddWithValue("@n", proc);
            using var r = cmd.ExecuteReader();
            if (!r.Read()) throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
            (parameters, body) = (r.GetString(0), r.GetString(1));
        }
        var scope = new Dictionary<string, (object Value, string Type)>(StringComparer.OrdinalIgnoreCase);
        var declared = TSql.SplitCommas(TSql.Lex(parameters)).Where(p => p.Count > 0).ToList();
        for (var k = 0; k < declared.Count; k++)
        {
            var p = declared[k];
            var (type, defaultExpression) = Declaration(p);
            var given = args.FindIndex(a => a.Name.Equals(p[0].Text, StringComparison.OrdinalIgnoreCase));
            if (given < 0 && k < args.Count && args[k].Name == "") given = k;
            if (given < 0 && defaultExpression == null) throw new SqlError(201, $"Procedure or function '{proc}' expects parameter '{p[0].Text}', which was not supplied.");
            scope[p[0].Text] = (Convert(type, given >= 0 ? args[given].Value : Eval(defaultExpression, scope)), type);
        }
        RunText(body, scope);
    }

    /// <summary>SQLite's transaction begins with the transaction's first statement (see Lock).</summary>
    public void BeginTran()
    {
        // A nested BEGIN TRANSACTION does nothing here, and the first COMMIT ends the whole
        // transaction. SQL Server counts nesting in @@TRANCOUNT and commits only when the
        // outermost COMMIT brings it to zero.
        if (_tran) return;
        (_tran, _locked) = (true, false);
        Out.EnvChange(8, BitConverter.GetBytes(++_tranId), []);
    }

    public void Commit()
    {
        if (!_tran) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (_locked) Scalar("COMMIT");
        _tran = false;
        Out.EnvChange(9, [], BitConverter.GetBytes(_tranId));
    }

    public void Rollback()
    {
        if (!_tran) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (_locked) Scalar("ROLLBACK");
        _tran = false;
        Out.EnvChange(10, [], BitConverter.GetBytes(_tranId));
    }

    /// <summary>
    /// SQLite locks a whole file where SQL Server locks rows, and the portal calls the scheduler while
    /// its own transaction is open; so Quartz's job store (the *QRTZ_* tables) is a file of its own
    /// (Databases.Open), and a transaction takes the write lock of one file at its first statement,
    /// as BEGIN IMMEDIATE would: the job store's when that statement names a Quartz table, else the
    /// database's. Writes to the other file wait for its lock when they come.
    /// </summary>
    void Lock(List<Tok> t)
    {
        _locked = true;
        Scalar("BEGIN");
        Scalar($"DELETE FROM {(t.Any(IsJobStore) ? "qrtz" : "main")}.__procs WHERE 0");
    }

    static bool IsJobStore(Tok x) => x.IsName && x.Text.Contains("QRTZ_", StringComparison.OrdinalIgnoreCase);

    /// <summary>CREATE TABLE or INDEX of a Quartz job-store object makes it in the job store's file.</summary>
    static List<Tok> JobStore(List<Tok> t)
    {
        var k = t.FindIndex(x => x.Is("TABLE") || x.Is("INDEX")) + 1;
        return t[0].Is("CREATE") && k > 0 && k + 1 < t.Count && IsJobStore(t[k]) && t[k + 1].K != TK.Dot
            ? [.. t.Take(k), new(TK.Word, "qrtz", 0), new(TK.Dot, ".", 0), .. t.Skip(k)] : t;
    }

    /// <summary>The rows of a bulk load into the table the preceding INSERT BULK named.</summary>
    public void BulkInsert(List<Column> cols, List<object[]> rows)
    {
        var target = _bulkTarget ?? throw new SqlError(4804, "The bulk load has no INSERT BULK before it.");
        try
        {
            Scalar("SAVEPOINT bulk");
            using var cmd = Conn.CreateCommand();
            cmd.CommandText = $"INSERT INTO {target} ({string.Join(", ", cols.Select(c => Quote(c.Name)))}) VALUES ({string.Join(", ", cols.Select((_, k) => "@p" + k))})";
            for (var k = 0; k < cols.Count; k++) cmd.Parameters.Add(new SqliteParameter("@p" + k, null));
            foreach (var row in rows)
            {
                for (var k = 0; k < cols.Count; k++) cmd.Parameters[k].Value = row[k] ?? DBNull.Value;
                cmd.ExecuteNonQuery();
            }
            Scalar("RELEASE bulk");
        }
        catch (SqliteException e)
        {
            Scalar("ROLLBACK TO bulk");
            Scalar("RELEASE bulk");
            throw Map(e);
        }
        Done(0, rows.Count, true);
    }

    /// <summary>The attach prefix of another database named in a statement ("" for the current one).</summary>
    string Attach(string db)
    {
        if (string.IsNullOrEmpty(db) || db.Equals(_db, StringComparison.OrdinalIgnoreCase) || db.Equals("tempdb", StringComparison.OrdinalIgnoreCase)) return "";
        var name = _data.Find(db) ?? throw NoDatabase(db);
        var conn = Conn;
        if (!_attached.TryGetValue(conn, out var set)) _attached[conn] = set = new(StringComparer.OrdinalIgnoreCase);
        if (set.Add(name)) Scalar($"ATTACH DATABASE {Literal(_data.PathOf(name))} AS {Quote(name)}");
        return Quote(name) + ".";
    }

    static SqlError NoServer(string server) => new(7202, $"Could not find server '{server}' in sys.servers.");

    static string Text(object value) => value == null || value is DBNull ? null : Values.ToText(value);

    static SqlError NoDatabase(string db) => new(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");

    /// <summary>SQLite's errors as the SQL Server errors that mean the same.</summary>
    static SqlError Map(SqliteException e)
    {
        var m = e.Message;
        var detail = m.Contains(": '") ? m[(m.LastIndexOf(": '", StringComparison.Ordinal) + 3)..].TrimEnd('.', '\'') : m;
        string After(string prefix) => detail[(detail.IndexOf(prefix, StringComparison.Ordinal) + prefix.Length)..].Trim();
        if (detail.Contains("no such table: ")) return new(208, $"Invalid object name '{After("no such table: ")}'.");
        if (detail.Contains("no such column: ")) return new(207, $"Invalid column name '{After("no such column: ")}'.");
        if (detail.Contains("UNIQUE constraint failed")) return new(2627, $"Violation of PRIMARY KEY constraint. Cannot insert duplicate key ({After("failed:")}).", 14);
        if (detail.Contains("NOT NULL constraint failed: ")) return new(515, $"Cannot insert the value NULL into column '{After("failed: ")}'; column does not allow nulls.");
        if (detail.Contains("already exists")) return new(2714, $"There is already an object named '{detail.Split(' ')[1]}' in the database.");
        if (detail.Contains("syntax error")) return new(102, $"Incorrect syntax: {detail}.", 15);
        return new(50000, detail);
    }
}
