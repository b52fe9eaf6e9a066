// Stand-in for Microsoft SQL Server: splits T-SQL batches into tokens and statements
// (IF/ELSE, BEGIN/END blocks and plain statements, which T-SQL need not end with ';').
using System.Text;

namespace SqlServerStandIn;

enum TK { Word, Quoted, Str, Num, Hex, Var, Op, LP, RP, Comma, Semi, Dot }

/// <summary>A token; Text is the name without brackets, the string without quotes.</summary>
sealed record Tok(TK K, string Text, int Pos)
{
    public string U => Text.ToUpperInvariant();
    public bool Is(string word) => K == TK.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsName => K is TK.Word or TK.Quoted;
}

abstract record Stmt;
sealed record Plain(List<Tok> Toks) : Stmt;
sealed record Block(List<Stmt> Body) : Stmt;
sealed record If(List<Tok> Cond, Stmt Then, Stmt Else) : Stmt;

static class TSql
{
    public static List<Tok> Lex(string s)
    {
        var list = new List<Tok>();
        var i = 0;
        while (i < s.Length)
        {
            var c = s[i];
            var start = i;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && At(s, i + 1) == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '/' && At(s, i + 1) == '*') { var e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; continue; }
            if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\''))
            {
                i += c == '\'' ? 1 : 2;
                // The N prefix is dropped, so N'x' and 'x' give the same token here, while SQL
                // Server types the first as nvarchar and the second as varchar.
                list.Add(new(TK.Str, Delimited('\''), start));
            }
            else if (c == '[' || c == '"')
            {
                i++;
                list.Add(new(TK.Quoted, Delimited(c == '[' ? ']' : '"'), start));
            }
            else if (c == '0' && (At(s, i + 1) == 'x' || At(s, i + 1) == 'X'))
            {
                i += 2;
                while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                list.Add(new(TK.Hex, s[(start + 2)..i], start));
            }
            else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || At(s, i + 1) is '+' or '-')) { i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
                list.Add(new(TK.Num, s[start..i], start));
            }
            else if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
            {
                i++;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '#' or '$' or '@')) i++;
                list.Add(new(c == '@' ? TK.Var : TK.Word, s[start..i], start));
            }
            else
            {
                i++;
                var kind = c switch { '(' => TK.LP, ')' => TK.RP, ',' => TK.Comma, ';' => TK.Semi, '.' => TK.Dot, _ => TK.Op };
                if (kind == TK.Op && i < s.Length && s.Substring(i - 1, 2) is "<>" or "!=" or "<=" or ">=" or "!<" or "!>" or "+=" or "-=") i++;
                list.Add(new(kind, s[start..i], start));
            }
        }
        return list;

        // The text up to the closing character, which stands doubled for itself inside.
        string Delimited(char close)
        {
            var sb = new StringBuilder();
            while (i < s.Length)
            {
                // An unclosed string or bracketed name runs to the end of the batch and is taken
                // as it stands, where SQL Server reports an error instead.
                if (s[i] == close) { if (At(s, i + 1) == close) { sb.Append(close); i += 2; continue; } i++; break; }
                sb.Append(s[i++]);
            }
            return sb.ToString();
        }
    }

    static char At(string s, int i) => i < s.Length ? s[i] : '\0';

    /// <summary>Words that begin a new statement when met outside parentheses.</summary>
    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    {
        "IF", "ELSE", "BEGIN", "END", "DECLARE", "SET", "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER",
        "EXEC", "EXECUTE", "PRINT", "RETURN", "TRUNCATE", "COMMIT", "ROLLBACK", "USE", "WHILE", "MERGE"
    };

    public static List<Stmt> Parse(List<Tok> t)
    {
        var i = 0;
        var list = new List<Stmt>();
        while (i < t.Count) { if (t[i].K == TK.Semi) i++; else list.Add(Statement(t, ref i)); }
        return list;
    }

    static Stmt Statement(List<Tok> t, ref int i)
    {
        var head = t[i];
        var next = i + 1 < t.Count ? t[i + 1] : null;
        if (head.Is("IF"))
        {
            i++;
            var cond = Collect(t, ref i, head, condition: true);
            var then = Statement(t, ref i);
            var j = i;
            while (j < t.Count && t[j].K == TK.Semi) j++;
            if (j < t.Count && t[j].Is("ELSE")) { i = j + 1; return new If(cond, then, Statement(t, ref i)); }
            return new If(cond, then, null);
        }
        if (head.Is("BEGIN") && !(next?.Is("TRAN") == true || next?.Is("TRANSACTION") == true))
        {
            i++;
            var body = new List<Stmt>();
            while (i < t.Count && !t[i].Is("END")) { if (t[i].K == TK.Semi) i++; else body.Add(Statement(t, ref i)); }
            i++;
            return new Block(body);
        }
        // A procedure, function or view takes the rest of the batch, as in T-SQL.
        if ((head.Is("CREATE") || head.Is("ALTER")) && next != null && (next.Is("PROC") || next.Is("PROCEDURE") || next.Is("FUNCTION") || next.Is("VIEW")))
        {
            var rest = t.GetRange(i, t.Count - i);
            i = t.Count;
            return new Plain(rest);
        }
        return new Plain(Collect(t, ref i, head, condition: false));
    }

    /// <summary>Tokens up to the end of a statement (or of an IF condition): ';' or a statement word outside parentheses and CASE.</summary>
    static List<Tok> Collect(List<Tok> t, ref int i, Tok head, bool condition)
    {
        var start = i;
        int depth = 0, cases = 0;
        bool setSeen = false, selectSeen = false;
        if (!condition) i++;
        for (; i < t.Count; i++)
        {
            var x = t[i];
            if (x.K == TK.LP) depth++;
            else if (x.K == TK.RP) depth--;
            if (depth > 0 || x.K != TK.Word && x.K != TK.Semi) continue;
            if (x.K == TK.Semi) break;
            if (x.Is("CASE")) { cases++; continue; }
            if (x.Is("END") && cases > 0) { cases--; continue; }
            if (cases > 0 || !Starts.Contains(x.Text)) { selectSeen |= x.Is("VALUES"); continue; }
            if (condition) break;
            var prev = t[i - 1];
            if (x.Is("SET") && head.Is("UPDATE") && !setSeen) { setSeen = true; continue; }
            if (x.Is("SELECT") && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) continue;
            if (x.Is("SELECT") && (head.Is("INSERT") || head.Is("WITH")) && !selectSeen) { selectSeen = true; continue; }
            break;
        }
        return t.GetRange(start, i - start);
    }

    /// <summary>Splits tokens at commas outside parentheses.</summary>
    public static List<List<Tok>> SplitCommas(List<Tok> t)
    {
        var parts = new List<List<Tok>> { new() };
        var depth = 0;
        foreach (var x in t)
        {
            if (x.K == TK.LP) depth++;
            if (x.K == TK.RP) depth--;
            if (x.K == TK.Comma && depth == 0) parts.Add(new());
            else parts[^1].Add(x);
        }
        return parts;
    }

    /// <summary>The index of the parenthesis closing the one at <paramref name="open"/>.</summary>
    public static int Close(List<Tok> t, int open)
    {
        var depth = 0;
        for (var i = open; i < t.Count; i++)
        {
            if (t[i].K == TK.LP) depth++;
            else if (t[i].K == TK.RP && --depth == 0) return i;
        }
        throw new SqlError(102, "Incorrect syntax near '('.");
    }
}
