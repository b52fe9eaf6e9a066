// Stand-in for Microsoft SQL Server: rewrites the T-SQL forms the callers send into SQLite:
// [names], N'', TOP, OFFSET/FETCH, CAST/CONVERT, DATEADD/DATEDIFF, ISNULL, table hints,
// dbo. and db..object names, sys.databases, sys.servers, dbo.sysobjects and dbo.syscolumns.
using System.Text;

namespace SqlServerStandIn;

partial class Engine
{
    static readonly Dictionary<string, string> Renamed = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ISNULL"] = "ifnull", ["LEN"] = "length", ["SUBSTRING"] = "substr", ["COUNT_BIG"] = "count",
        ["SCOPE_IDENTITY"] = "last_insert_rowid", ["CEILING"] = "ceil"
    };

    /// <summary>Words after a table name that are no alias of it.</summary>
    static readonly HashSet<string> NotAlias = new(StringComparer.OrdinalIgnoreCase)
    {
        "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "GROUP", "ORDER", "HAVING", "UNION",
        "EXCEPT", "INTERSECT", "SET", "VALUES", "WITH", "OFFSET", "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "ELSE",
        "END", "BEGIN", "DECLARE", "EXEC", "EXECUTE", "CREATE", "DROP", "RETURN", "FETCH"
    };

    /// <summary>The SQLite text of T-SQL tokens; the variables it names are added to <paramref name="used"/>.</summary>
    string Sql(List<Tok> t, HashSet<string> used)
    {
        var sb = new StringBuilder();
        Emit(t, 0, t.Count, sb, used);
        return sb.ToString();
    }

    void Emit(List<Tok> t, int from, int to, StringBuilder sb, HashSet<string> used)
    {
        var limits = new Stack<(int Depth, string Limit)>();
        var depth = 0;
        void Out(string s) { if (sb.Length > 0 && sb[^1] != '(') sb.Append(' '); sb.Append(s); }
        string Sub(int a, int b) { var s = new StringBuilder(); Emit(t, a, b, s, used); return s.ToString(); }
        Tok At(int k) => k < to ? t[k] : null;
        void CloseLimits(int d) { while (limits.Count > 0 && limits.Peek().Depth == d) Out("LIMIT " + limits.Pop().Limit); }

        for (var i = from; i < to; i++)
        {
            var x = t[i];
            var next = At(i + 1);
            switch (x.K)
            {
                case TK.Var:
                    var name = x.Text.StartsWith("@@") ? "@__" + x.Text[2..].ToLowerInvariant() : x.Text.ToLowerInvariant();
                    used.Add(name);
                    Out(name);
                    continue;
                case TK.Str: Out(Literal(IsoDate.IsMatch(x.Text) ? Values.Format(Values.ToDateTime(x.Text)) : x.Text)); continue;
                case TK.Num: Out(x.Text); continue;
                case TK.Hex: Out($"X'{(x.Text.Length % 2 == 1 ? "0" : "")}{x.Text}'"); continue;
                case TK.Op:
                    // A '+' becomes || only when a neighbouring token is a string literal, while
                    // SQL Server chooses concatenation from the operand types; here two string
                    // columns joined with '+' reach SQLite as numeric addition.
                    var textual = (i > from && t[i - 1].K == TK.Str) || next?.K == TK.Str;
                    Out(x.Text switch { "+" when textual => "||", "!<" => ">=", "!>" => "<=", _ => x.Text });
                    continue;
                case TK.LP:
                    // (max) after a type name: SQLite takes no size there.
                    if (At(i + 1)?.Is("MAX") == true && At(i + 2)?.K == TK.RP && i > from && t[i - 1].IsName) { i += 2; continue; }
                    depth++; Out("("); continue;
                case TK.RP: CloseLimits(depth); depth--; sb.Append(')'); continue;
                case TK.Comma: sb.Append(','); continue;
                case TK.Semi: CloseLimits(depth); sb.Append(';'); continue;
                case TK.Dot: sb.Append('.'); continue;
            }

            if (x.K == TK.Word)
            {
                var prev = i > from ? t[i - 1] : null;
                if (x.Is("TOP") && prev != null && (prev.Is("SELECT") || prev.Is("DISTINCT") || prev.Is("ALL")))
                {
                    string limit;
                    if (next?.K == TK.LP) { var c = TSql.Close(t, i + 1); limit = Sub(i + 1, c + 1); i = c; }
                    else { limit = Sub(i + 1, i + 2); i++; }
                    limits.Push((depth, limit));
                    continue;
                }
                if (x.Is("OFFSET"))
                {
                    var j = i + 1;
                    while (j < to && !(t[j].Is("ROW") || t[j].Is("ROWS"))) j++;
                    var offset = Sub(i + 1, j);
                    var fetch = "-1";
                    i = j;
                    if (At(j + 1)?.Is("FETCH") == true)
                    {
                        var k = j + 3; // FETCH NEXT|FIRST
                        while (k < to && !(t[k].Is("ROW") || t[k].Is("ROWS"))) k++;
                        fetch = Sub(j + 3, k);
                        i = k + 1; // ONLY
                    }
                    Out($"LIMIT ({fetch}) OFFSET ({offset})");
                    continue;
                }
                // Table hints and index options in WITH (...) are dropped unread, so hints such as
                // NOLOCK or index choices have no effect here, unlike SQL Server, which applies
                // them.
                if (x.Is("WITH") && next?.K == TK.LP) { i = TSql.Close(t, i + 1); continue; } // table hints, index options
                if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED")) continue;
                if ((x.Is("ON") && next?.IsName == true && next.Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) || x.Is("TEXTIMAGE_ON")) { i++; continue; }
                if (x.Is("COLLATE") && next != null)
                {
                    // Every collation name is reduced to BINARY when it contains _CS or BIN and to
                    // NOCASE otherwise, so SQL Server's accent, kana and width sensitivity are not
                    // kept.
                    var cs = next.Text.Contains("_CS", StringComparison.OrdinalIgnoreCase) || next.Text.Contains("BIN", StringComparison.OrdinalIgnoreCase);
                    Out("COLLATE " + (cs ? "BINARY" : "NOCASE"));
                    i++;
                    continue;
                }
                // A table-valued function without arguments is kept as a view.
                if (next?.K == TK.LP && At(i + 2)?.K == TK.RP && prev != null && (prev.Is("FROM") || prev.Is("JOIN"))) { Out(Quote(x.Text)); i += 2; continue; }
                if (next?.K == TK.LP)
                {
                    var close = TSql.Close(t, i + 1);
                    if (Renamed.TryGetValue(x.Text, out var renamed)) { Out(renamed); continue; }
                    if (x.Is("DATEADD") || x.Is("DATEDIFF"))
                    {
                        Out(x.Text.ToLowerInvariant() + "(" + Literal(t[i + 2].Text) + "," + Sub(i + 4, close) + ")");
                        i = close;
                        continue;
                    }
                    if (x.Is("CONVERT") || x.Is("TRY_CONVERT") || x.Is("CAST") || x.Is("TRY_CAST"))
                    {
                        int typeFrom, typeTo, exprFrom, exprTo;
                        if (x.Text.EndsWith("CAST", StringComparison.OrdinalIgnoreCase))
                        {
                            var asAt = close - 1;
                            while (asAt > i && !t[asAt].Is("AS")) asAt--;
                            (exprFrom, exprTo, typeFrom, typeTo) = (i + 2, asAt, asAt + 1, close);
                        }
                        else
                        {
                            var parts = TSql.SplitCommas(t.GetRange(i + 2, close - i - 2));
                            var comma = i + 2 + parts[0].Count;
                            (typeFrom, typeTo, exprFrom, exprTo) = (i + 2, comma, comma + 1, comma + 1 + parts[1].Count);
                        }
                        var type = string.Concat(t.GetRange(typeFrom, typeTo - typeFrom).Select(k => k.Text));
                        Out($"tsql_convert({Literal(type)},{Sub(exprFrom, exprTo)})");
                        i = close;
                        continue;
                    }
                    if (x.Is("IDENT_CURRENT"))
                    {
                        var table = t[i + 2].Text.Split('.')[^1].Trim('[', ']');
                        Out($"(SELECT seq FROM sqlite_sequence WHERE name = {Literal(table)})");
                        i = close;
                        continue;
                    }
                    if (x.Is("DB_NAME") && close == i + 2) { Out(Literal(_db)); i = close; continue; }
                }
                if (!x.Text.StartsWith('#') && next?.K != TK.Dot) { Out(x.Text); continue; }
            }

            // A name: [db].[schema].[object], db..object, schema.object or alias.column.
            var names = new List<string> { x.Text };
            var end = i + 1;
            while (end + 1 < to && t[end].K == TK.Dot)
            {
                if (t[end + 1].IsName) { names.Add(t[end + 1].Text); end += 2; }
                else if (t[end + 1].K == TK.Dot) { names.Add(""); end++; }
                else break;
            }
            i = end - 1;
            string db = null, schema = null, obj = names[^1];
            if (names.Count == 3) (db, schema) = (names[0], names[1]);
            else if (names.Count == 2 && (names[0].Equals("dbo", StringComparison.OrdinalIgnoreCase) || names[0].Equals("sys", StringComparison.OrdinalIgnoreCase))) schema = names[0];
            else if (names.Count == 2) { Out(Quote(names[0]) + "." + Quote(names[1])); continue; }

            var prefix = Attach(db);
            string special = null;
            if (schema?.Equals("sys", StringComparison.OrdinalIgnoreCase) == true && obj.Equals("databases", StringComparison.OrdinalIgnoreCase))
                special = "(" + string.Join(" UNION ALL ", _data.Names().Select((n, k) => $"SELECT {Literal(n)} COLLATE NOCASE AS name, {k + 1} AS database_id, 'ONLINE' AS state_desc")) + ")";
            else if (schema?.Equals("sys", StringComparison.OrdinalIgnoreCase) == true && obj.Equals("servers", StringComparison.OrdinalIgnoreCase))
                special = "(SELECT NULL AS server_id, NULL AS name, NULL AS product, NULL AS provider, NULL AS data_source, NULL AS location, NULL AS catalog, NULL AS is_linked WHERE 0"
                          + string.Concat(_data.LinkedServers().Select((s, k) => $" UNION ALL SELECT {k + 1}, " + string.Join(", ", s.Select(v => v == null ? "NULL" : Literal(v))) + ", 1")) + ")";
            else if (obj.Equals("sysobjects", StringComparison.OrdinalIgnoreCase))
                special = $"(SELECT name, rowid AS id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype FROM {prefix}sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> '__procs'"
                          + (prefix == "" ? " UNION ALL SELECT name, 1000000 + rowid, 'U' FROM qrtz.sqlite_master WHERE type = 'table' AND name <> '__procs'" : "")
                          + $" UNION ALL SELECT name, -rowid, 'P' FROM {prefix}__procs)";
            else if (obj.Equals("syscolumns", StringComparison.OrdinalIgnoreCase))
                special = $"(SELECT p.name AS name, m.rowid AS id, xtype_of(p.type) AS xtype, p.cid + 1 AS colid, p.\"notnull\" = 0 AS isnullable"
                          + $" FROM {prefix}sqlite_master m JOIN pragma_table_info(m.name, {Literal(prefix == "" ? "main" : db)}) p WHERE m.type IN ('table', 'view'))";
            if (special != null)
            {
                var aliased = At(i + 1) is { } a && (a.K == TK.Quoted || a.K == TK.Word && !NotAlias.Contains(a.Text));
                Out(special + (aliased ? "" : " AS " + obj));
                continue;
            }
            Out(prefix + Quote(obj));
            if (names.Count > 1 && At(i + 1)?.K == TK.LP && At(i + 2)?.K == TK.RP) i += 2;
        }
        CloseLimits(0);
    }

    /// <summary>An ISO 8601 date and time ('2024-01-15T10:30:00'), which SQL Server always reads as one.</summary>
    static readonly System.Text.RegularExpressions.Regex IsoDate = new(@"^\d{4}-\d\d-\d\dT\d\d:\d\d(:\d\d(\.\d{1,7})?)?$");

    static string Literal(string s) => "'" + s.Replace("'", "''") + "'";
    static string Quote(string s) => "\"" + s.Replace("\"", "\"\"") + "\"";
}
