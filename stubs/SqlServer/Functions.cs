// Stand-in for Microsoft SQL Server: the T-SQL built-in functions the callers use, as SQLite
// functions over the stand-in's value forms (dates as text, see Values).
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Functions
{
    public static void Register(SqliteConnection c)
    {
        c.CreateFunction("getdate", () => Values.Format(DateTime.Now), isDeterministic: false);
        c.CreateFunction("getutcdate", () => Values.Format(DateTime.UtcNow), isDeterministic: false);
        c.CreateFunction("sysdatetime", () => Values.Format(DateTime.Now), isDeterministic: false);
        c.CreateFunction("sysutcdatetime", () => Values.Format(DateTime.UtcNow), isDeterministic: false);
        c.CreateFunction("sysdatetimeoffset", () => Values.Format(DateTimeOffset.Now), isDeterministic: false);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), isDeterministic: false);
        c.CreateFunction("year", (object d) => IsNull(d) ? null : (object)(long)Values.ToDateTime(d).Year);
        c.CreateFunction("month", (object d) => IsNull(d) ? null : (object)(long)Values.ToDateTime(d).Month);
        c.CreateFunction("day", (object d) => IsNull(d) ? null : (object)(long)Values.ToDateTime(d).Day);
        c.CreateFunction("dateadd", (string part, object n, object d) => IsNull(n) || IsNull(d) ? null : DateAdd(part, Values.ToLong(n), d));
        c.CreateFunction("datediff", (string part, object a, object b) => IsNull(a) || IsNull(b) ? null : (object)DateDiff(part, a, b));
        c.CreateFunction("tsql_convert", (string type, object v) => IsNull(v) ? null : Convert(type, v));
        c.CreateFunction("xtype_of", (string declared) => XType(declared));
    }

    static bool IsNull(object v) => v is null or DBNull;

    /// <summary>
    /// A part name not listed here counts as day in this stub, so dayofyear ("dy", "y"), weekday
    /// ("dw") and misspelt names all act as day, while SQL Server rejects names it does not know
    /// and reads "y" as dayofyear.
    /// </summary>
    static string Part(string part) => part.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => "year",
        "quarter" or "qq" or "q" => "quarter",
        "month" or "mm" or "m" => "month",
        "week" or "wk" or "ww" => "week",
        "hour" or "hh" => "hour",
        "minute" or "mi" or "n" => "minute",
        "second" or "ss" or "s" => "second",
        "millisecond" or "ms" => "millisecond",
        _ => "day"
    };

    static object DateAdd(string part, long n, object d)
    {
        DateTime Add(DateTime t) => Part(part) switch
        {
            "year" => t.AddYears((int)n),
            "quarter" => t.AddMonths((int)n * 3),
            "month" => t.AddMonths((int)n),
            "week" => t.AddDays(n * 7),
            "hour" => t.AddHours(n),
            "minute" => t.AddMinutes(n),
            "second" => t.AddSeconds(n),
            "millisecond" => t.AddMilliseconds(n),
            _ => t.AddDays(n)
        };
        var s = Values.ToText(d);
        if (!Values.IsDateTimeOffsetText(s)) return Values.Format(Add(Values.ToDateTime(d)));
        var o = Values.ToDateTimeOffset(s);
        return Values.Format(new DateTimeOffset(Add(o.DateTime), o.Offset));
    }

    /// <summary>The number of date-part boundaries crossed from a to b; values with an offset count in UTC.</summary>
    static long DateDiff(string part, object a, object b)
    {
        DateTime T(object v) { var s = Values.ToText(v); return Values.IsDateTimeOffsetText(s) ? Values.ToDateTimeOffset(s).UtcDateTime : Values.ToDateTime(s); }
        DateTime x = T(a), y = T(b);
        long Floor(DateTime t, long unit) => t.Ticks / unit;
        // The count comes back as a 64-bit long with no overflow check, whereas SQL Server's
        // DATEDIFF returns int and raises an overflow error when the count does not fit.
        return Part(part) switch
        {
            "year" => y.Year - x.Year,
            "quarter" => (y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3),
            "month" => (y.Year * 12 + y.Month) - (x.Year * 12 + x.Month),
            "week" => (Floor(y, TimeSpan.TicksPerDay) - (int)y.DayOfWeek - Floor(x, TimeSpan.TicksPerDay) + (int)x.DayOfWeek) / 7,
            "hour" => Floor(y, TimeSpan.TicksPerHour) - Floor(x, TimeSpan.TicksPerHour),
            "minute" => Floor(y, TimeSpan.TicksPerMinute) - Floor(x, TimeSpan.TicksPerMinute),
            "second" => Floor(y, TimeSpan.TicksPerSecond) - Floor(x, TimeSpan.TicksPerSecond),
            "millisecond" => Floor(y, TimeSpan.TicksPerMillisecond) - Floor(x, TimeSpan.TicksPerMillisecond),
            _ => Floor(y, TimeSpan.TicksPerDay) - Floor(x, TimeSpan.TicksPerDay)
        };
    }

    /// <summary>CAST/CONVERT to a T-SQL type, giving the stand-in's value form of that type.</summary>
    public static object Convert(string type, object v)
    {
        var t = SqlType.FromDeclared(type);
        switch (t?.Kind)
        {
            case Kind.Int or Kind.Bit:
                var l = v is string s && bool.TryParse(s, out var flag) ? (flag ? 1 : 0) : Values.ToLong(v);
                return t.Kind == Kind.Bit ? (l != 0 ? 1L : 0L) : l;
            case Kind.Float: return Values.ToDouble(v);
            // The rounded decimal is returned as a double, so digits beyond double precision are
            // lost; SQL Server keeps the exact decimal value.
            case Kind.Decimal: return (double)Math.Round(Values.ToDecimal(v), t.Scale, MidpointRounding.AwayFromZero);
            case Kind.Text: return Values.ToText(v);
            case Kind.Binary: return v as byte[] ?? System.Text.Encoding.Unicode.GetBytes(Values.ToText(v));
            case Kind.Date: return Values.Format(Values.ToDateTime(v).Date);
            case Kind.DateTime or Kind.DateTime2: return Values.Format(Values.ToDateTime(v));
            case Kind.Time: return Values.Format(Values.ToDateTime(v)).Substring(11);
            case Kind.DateTimeOffset: return Values.Format(Values.ToDateTimeOffset(v));
            case Kind.Guid: return Guid.Parse(Values.ToText(v)).ToString().ToUpperInvariant();
            default: return v;
        }
    }

    /// <summary>The system type id of a declared column type, as syscolumns.xtype gives it.</summary>
    static object XType(string declared)
    {
        var name = (declared ?? "").Replace("\"", "").Replace("[", "").Split('(')[0].Trim().ToLowerInvariant();
        return name switch
        {
            "bigint" => 127L, "int" or "integer" => 56L, "smallint" => 52L, "tinyint" => 48L, "bit" => 104L,
            "float" => 62L, "real" => 59L, "decimal" => 106L, "numeric" => 108L, "money" => 60L,
            "nvarchar" => 231L, "varchar" => 167L, "nchar" => 239L, "char" => 175L, "ntext" => 99L, "text" => 35L,
            "varbinary" => 165L, "binary" => 173L, "image" => 34L, "datetime" => 61L, "smalldatetime" => 58L,
            "datetime2" => 42L, "date" => 40L, "time" => 41L, "datetimeoffset" => 43L, "uniqueidentifier" => 36L,
            _ => null
        };
    }
}
