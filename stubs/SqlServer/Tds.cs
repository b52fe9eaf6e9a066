// Stand-in for Microsoft SQL Server: the TDS (MS-TDS) pieces it speaks - packet framing, the
// response tokens, and the data types of columns, RPC parameters and bulk-load rows.
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

/// <summary>Reads one TDS message (its packets joined) from the front.</summary>
sealed class Buf(byte[] b)
{
    public int P;
    public bool End => P >= b.Length;
    public byte U8() => b[P++];
    public ushort U16() { P += 2; return BitConverter.ToUInt16(b, P - 2); }
    public int I32() { P += 4; return BitConverter.ToInt32(b, P - 4); }
    public ulong U64() { P += 8; return BitConverter.ToUInt64(b, P - 8); }
    public byte[] Bytes(int n) { P += n; return b[(P - n)..P]; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarchar() => Ucs2(U8());
    public string Rest() => Encoding.Unicode.GetString(b, P, b.Length - P);
    public string At(int offset, int chars) => Encoding.Unicode.GetString(b, offset, chars * 2);

    /// <summary>ALL_HEADERS before a batch, RPC or transaction request: skipped.</summary>
    public void SkipAllHeaders() { var total = I32(); P += total - 4; }
}

/// <summary>The response tokens of one request, written into a buffer and sent as packets.</summary>
sealed class Tokens
{
    public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    public const ushort More = 1, Error = 2, Count = 0x10, Attn = 0x20;
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // SQL_Latin1_General_CP1_CI_AS

    public readonly MemoryStream Ms = new();
    public readonly BinaryWriter W;
    /// <summary>Data bytes per packet: the reply is cut into packets at multiples of it.</summary>
    public readonly int PacketData;
    int _lastDone = -1;
    public bool Empty => Ms.Length == 0;
    public Tokens(int packetData) { PacketData = packetData; W = new BinaryWriter(Ms, Encoding.Unicode); }

    /// <summary>A DONE-kind token; the one before it gets DONE_MORE, so only the last one ends the reply.</summary>
    public void WriteDone(byte token, ushort status, byte curCmd = 0, long count = 0)
    {
        if (_lastDone >= 0) Ms.GetBuffer()[_lastDone] |= (byte)More;
        W.Write(token);
        _lastDone = (int)Ms.Position;
        W.Write(status); W.Write((ushort)curCmd); W.Write(count);
    }

    public void BVarchar(string s) { W.Write((byte)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { W.Write((ushort)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }

    /// <summary>Writes a token whose USHORT length follows its type byte.</summary>
    public void Sized(byte token, Action body)
    {
        W.Write(token);
        var at = Ms.Position; W.Write((ushort)0);
        body();
        var end = Ms.Position; Ms.Position = at; W.Write((ushort)(end - at - 2)); Ms.Position = end;
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, () =>
    {
        W.Write(type); W.Write((byte)(newValue.Length / (type is 1 or 2 or 4 ? 2 : 1))); W.Write(newValue);
        W.Write((byte)(oldValue.Length / (type is 1 or 2 or 4 ? 2 : 1))); W.Write(oldValue);
    });

    public void SqlError(SqlError e) => Sized(0xAA, () =>
    {
        W.Write(e.Number); W.Write((byte)1); W.Write(e.Class);
        // State is always 1, the server name is fixed and the line number is always 1, while SQL
        // Server sends the error's own state, its instance name and the batch line the error arose
        // on.
        UsVarchar(e.Message); BVarchar("SqlServerStandIn"); BVarchar(""); W.Write(1);
    });

    public void ReturnStatus(int value) { W.Write((byte)0x79); W.Write(value); }

    public void ColMetadata(IReadOnlyList<Column> cols)
    {
        W.Write((byte)0x81); W.Write((ushort)cols.Count);
        foreach (var c in cols)
        {
            // Every column goes out as nullable, even one declared NOT NULL, which SQL Server
            // would flag as not nullable.
            W.Write(0u); W.Write((ushort)(c.Identity ? 0x0011 : 0x0005)); // nullable, updatable / identity
            c.Type.WriteInfo(W);
            BVarchar(c.Name);
        }
    }

    public void Row(IReadOnlyList<Column> cols, object[] values)
    {
        W.Write((byte)0xD1);
        for (var i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(this, values[i]);
    }
}

sealed record Column(string Name, SqlType Type, bool Identity = false);

sealed class SqlError(int number, string message, byte cls = 16) : Exception(message)
{
    public int Number => number;
    public byte Class => cls;
}

enum Kind { Int, Bit, Float, Decimal, Text, Binary, DateTime, DateTime2, Date, Time, DateTimeOffset, Guid }

/// <summary>
/// A SQL Server data type as it goes over the wire. Values inside the stand-in are SQLite's (long,
/// double, string, byte[], null); dates are text in <see cref="Values.DateFormat"/>.
/// </summary>
sealed record SqlType(Kind Kind, int Size = 0, byte Precision = 0, byte Scale = 0, byte Code = 0, bool Plp = false, bool Ansi = false)
{
    public static readonly SqlType Int = new(Kind.Int, 4), BigInt = new(Kind.Int, 8), Bit = new(Kind.Bit, 1), Float = new(Kind.Float, 8),
        NVarChar = new(Kind.Text), VarBinary = new(Kind.Binary), DateTime = new(Kind.DateTime, 8), DateTimeOffset = new(Kind.DateTimeOffset);

    /// <summary>The type of a column as its table declares it ("nvarchar(255)", "decimal(18,4)"), null when unknown.</summary>
    public static SqlType FromDeclared(string declared)
    {
        if (string.IsNullOrWhiteSpace(declared)) return null;
        var d = declared.Replace("\"", "").Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();
        var name = Regex.Match(d, @"^[a-z0-9_]+").Value;
        var args = Regex.Match(d, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
        byte Arg(int i, byte dflt) => args.Groups[i].Success ? byte.Parse(args.Groups[i].Value) : dflt;
        // smalldatetime maps to the 8-byte datetime, money and smallmoney to decimal, and
        // rowversion/timestamp to varbinary(max), so clients see those types rather than SQL
        // Server's smalldatetime, money and binary(8); names such as boolean and blob, which SQL
        // Server rejects, are accepted.
        return name switch
        {
            "bigint" => BigInt,
            "int" or "integer" => Int,
            "smallint" => new(Kind.Int, 2),
            "tinyint" => new(Kind.Int, 1),
            "bit" or "boolean" => Bit,
            "float" or "double" => Float,
            "real" => new(Kind.Float, 4),
            "decimal" or "numeric" => new(Kind.Decimal, 17, Arg(1, 18), Arg(2, 0)),
            "money" => new(Kind.Decimal, 17, 19, 4),
            "smallmoney" => new(Kind.Decimal, 17, 10, 4),
            "datetime" or "smalldatetime" => DateTime,
            "datetime2" => new(Kind.DateTime2),
            "date" => new(Kind.Date),
            "time" => new(Kind.Time),
            "datetimeoffset" => DateTimeOffset,
            "uniqueidentifier" => new(Kind.Guid, 16),
            _ when name.Contains("char") || name.Contains("text") || name is "sysname" or "xml" => NVarChar,
            _ when name.Contains("binary") || name is "image" or "blob" or "rowversion" or "timestamp" => VarBinary,
            _ => null
        };
    }

    /// <summary>The type of an expression column, from the values it holds.</summary>
    public static SqlType Infer(IEnumerable<object> values)
    {
        var present = values.Where(v => v is not null and not DBNull).ToList();
        if (present.Count == 0) return Int;
        return present[0] switch
        {
            long => present.All(v => v is long l && l is >= int.MinValue and <= int.MaxValue) ? Int : BigInt,
            double => Float,
            byte[] => VarBinary,
            string when present.All(v => v is string s && Values.IsDateTimeOffsetText(s)) => DateTimeOffset,
            string when present.All(v => v is string s && Values.IsDateTimeText(s)) => DateTime,
            _ => NVarChar
        };
    }

    /// <summary>TYPE_INFO of a result column (nullable forms; character and binary data as (max)).</summary>
    public void WriteInfo(BinaryWriter w)
    {
        switch (Kind)
        {
            case Kind.Int: w.Write((byte)0x26); w.Write((byte)Size); break;
            case Kind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
            case Kind.Float: w.Write((byte)0x6D); w.Write((byte)Size); break;
            case Kind.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write(Precision); w.Write(Scale); break;
            case Kind.Text: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Tokens.Collation); break;
            case Kind.Binary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
            case Kind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
            // datetime2, time and datetimeoffset always report scale 7 here, whatever scale the
            // column was declared with, while SQL Server reports the declared scale, such as 3 for
            // datetime2(3).
            case Kind.DateTime2: w.Write((byte)0x2A); w.Write((byte)7); break;
            case Kind.Date: w.Write((byte)0x28); break;
            case Kind.Time: w.Write((byte)0x29); w.Write((byte)7); break;
            case Kind.DateTimeOffset: w.Write((byte)0x2B); w.Write((byte)7); break;
            case Kind.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
        }
    }

    public void WriteValue(Tokens t, object v)
    {
        var w = t.W;
        if (v is null or DBNull)
        {
            if (Kind is Kind.Text or Kind.Binary) w.Write(ulong.MaxValue); else w.Write((byte)0);
            return;
        }
        switch (Kind)
        {
            case Kind.Int:
                var l = Values.ToLong(v);
                w.Write((byte)Size);
                w.Write(BitConverter.GetBytes(l), 0, Size);
                break;
            case Kind.Bit: w.Write((byte)1); w.Write((byte)(Values.ToLong(v) != 0 ? 1 : 0)); break;
            case Kind.Float:
                w.Write((byte)Size);
                if (Size == 4) w.Write((float)Values.ToDouble(v)); else w.Write(Values.ToDouble(v));
                break;
            case Kind.Decimal:
                // Values wider than the declared precision are sent without the arithmetic
                // overflow error SQL Server raises for them.
                var m = Math.Round(Values.ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                var units = BigInteger.Abs(new BigInteger(m * (decimal)Math.Pow(10, Scale)));
                var bytes = new byte[16];
                units.TryWriteBytes(bytes, out _, isUnsigned: true);
                w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1)); w.Write(bytes);
                break;
            case Kind.Text: WritePlp(t, Encoding.Unicode.GetBytes(Values.ToText(v))); break;
            case Kind.Binary: WritePlp(t, v as byte[] ?? Encoding.Unicode.GetBytes(Values.ToText(v))); break;
            case Kind.DateTime:
                var dt = Values.ToDateTime(v);
                // Only the wire form is rounded to 1/300 s, and stored values keep 100 ns ticks;
                // SQL Server rounds datetime values when they are stored, so comparisons in SQL
                // here see the unrounded value.
                var ticks300 = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                w.Write((byte)8); w.Write((dt.Date - new DateTime(1900, 1, 1)).Days); w.Write((uint)ticks300);
                break;
            case Kind.DateTime2:
                var d2 = Values.ToDateTime(v);
                w.Write((byte)8); WriteTime(w, d2.TimeOfDay.Ticks); WriteDate(w, d2);
                break;
            case Kind.Date: w.Write((byte)3); WriteDate(w, Values.ToDateTime(v)); break;
            case Kind.Time: w.Write((byte)5); WriteTime(w, Values.ToDateTime(v).TimeOfDay.Ticks); break;
            case Kind.DateTimeOffset:
                var o = Values.ToDateTimeOffset(v);
                var u = o.UtcDateTime;
                w.Write((byte)10); WriteTime(w, u.TimeOfDay.Ticks); WriteDate(w, u); w.Write((short)o.Offset.TotalMinutes);
                break;
            case Kind.Guid: w.Write((byte)16); w.Write(Guid.Parse(Values.ToText(v)).ToByteArray()); break;
        }
    }

    /// <summary>
    /// A PLP value, its chunks ending where packets end: SqlClient 5.2 copies a chunk's characters
    /// from its read buffer without stopping at the end of the packet. A chunk whose data would
    /// start a packet gets one byte, which SqlClient reads byte-wise.
    /// </summary>
    static void WritePlp(Tokens t, byte[] data)
    {
        t.W.Write((ulong)data.Length);
        for (var at = 0; at < data.Length;)
        {
            var start = (int)((t.Ms.Position + 4) % t.PacketData);
            var n = start == 0 ? 1 : Math.Min(data.Length - at, t.PacketData - start);
            t.W.Write(n);
            t.W.Write(data, at, n);
            at += n;
        }
        t.W.Write(0);
    }

    static void WriteTime(BinaryWriter w, long ticks) => w.Write(BitConverter.GetBytes(ticks), 0, 5);
    static void WriteDate(BinaryWriter w, DateTime d) => w.Write(BitConverter.GetBytes((d.Date - System.DateTime.MinValue).Days), 0, 3);

    /// <summary>TYPE_INFO as a client sends it for an RPC parameter or a bulk-load column.</summary>
    public static SqlType ReadInfo(Buf b)
    {
        var code = b.U8();
        switch (code)
        {
            case 0x30 or 0x34 or 0x38 or 0x7F: return new(Kind.Int, code switch { 0x30 => 1, 0x34 => 2, 0x38 => 4, _ => 8 }, Code: code);
            case 0x32: return new(Kind.Bit, 1, Code: code);
            case 0x3B or 0x3E: return new(Kind.Float, code == 0x3B ? 4 : 8, Code: code);
            case 0x3A or 0x3D: return new(Kind.DateTime, code == 0x3A ? 4 : 8, Code: code);
            case 0x7A or 0x3C: return new(Kind.Decimal, code == 0x7A ? 4 : 8, Scale: 4, Code: code);
            case 0x26: return new(Kind.Int, b.U8(), Code: code);
            case 0x68: return new(Kind.Bit, b.U8(), Code: code);
            case 0x6D: return new(Kind.Float, b.U8(), Code: code);
            case 0x6F: return new(Kind.DateTime, b.U8(), Code: code);
            case 0x6E: return new(Kind.Decimal, b.U8(), Scale: 4, Code: code);
            case 0x24: return new(Kind.Guid, b.U8(), Code: code);
            case 0x6A or 0x6C: return new(Kind.Decimal, b.U8(), b.U8(), b.U8(), Code: code);
            case 0x28: return new(Kind.Date, Code: code);
            case 0x29: return new(Kind.Time, Scale: b.U8(), Code: code);
            case 0x2A: return new(Kind.DateTime2, Scale: b.U8(), Code: code);
            case 0x2B: return new(Kind.DateTimeOffset, Scale: b.U8(), Code: code);
            case 0xE7 or 0xEF or 0xA7 or 0xAF:
                var len = b.U16(); b.Bytes(5);
                return new(Kind.Text, len, Code: code, Plp: len == 0xFFFF, Ansi: code is 0xA7 or 0xAF);
            case 0xA5 or 0xAD:
                var blen = b.U16();
                return new(Kind.Binary, blen, Code: code, Plp: blen == 0xFFFF);
            default: throw new SqlError(8016, $"The data type 0x{code:X2} is not supported by this server.");
        }
    }

    /// <summary>A value in the form of <see cref="ReadInfo"/>, as SQLite takes it.</summary>
    public object ReadValue(Buf b)
    {
        byte[] data;
        if (Code is 0x30 or 0x34 or 0x38 or 0x7F or 0x32 or 0x3B or 0x3E or 0x3A or 0x3D or 0x7A or 0x3C) data = b.Bytes(Size);
        else if (Plp)
        {
            if (b.U64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = b.I32()) != 0;) ms.Write(b.Bytes(n));
            data = ms.ToArray();
        }
        else if (Kind is Kind.Text or Kind.Binary)
        {
            var n = b.U16();
            if (n == 0xFFFF) return null;
            data = b.Bytes(n);
        }
        else
        {
            var n = b.U8();
            if (n == 0) return null;
            data = b.Bytes(n);
        }
        switch (Kind)
        {
            case Kind.Int:
                var buf = new byte[8];
                data.CopyTo(buf, 0);
                if (data.Length > 1 && (data[^1] & 0x80) != 0) for (var i = data.Length; i < 8; i++) buf[i] = 0xFF;
                return BitConverter.ToInt64(buf);
            case Kind.Bit: return (long)(data[0] != 0 ? 1 : 0);
            case Kind.Float: return data.Length == 4 ? BitConverter.ToSingle(data) : BitConverter.ToDouble(data);
            case Kind.Decimal when Code is 0x6A or 0x6C:
                var mag = new BigInteger(data.AsSpan(1), isUnsigned: true);
                // A decimal parameter arrives as a double, so digits beyond double precision are
                // lost, whereas SQL Server keeps the exact value.
                return (double)((data[0] == 0 ? -1 : 1) * (decimal)mag / (decimal)Math.Pow(10, Scale));
            case Kind.Decimal: // money: high then low 32 bits, in ten-thousandths
                var money = data.Length == 4 ? BitConverter.ToInt32(data) : ((long)BitConverter.ToInt32(data) << 32) | BitConverter.ToUInt32(data, 4);
                return money / 10000.0;
            // Ansi text is decoded as Latin-1 whatever collation the type info named (its five
            // bytes are skipped when read), so bytes 0x80 to 0x9F differ from SQL Server's default
            // code page 1252.
            case Kind.Text: return (Ansi ? Encoding.Latin1 : Encoding.Unicode).GetString(data);
            case Kind.Binary: return data;
            case Kind.Guid: return new Guid(data).ToString().ToUpperInvariant();
            case Kind.DateTime:
                var day0 = new DateTime(1900, 1, 1);
                return Values.Format(data.Length == 4
                    ? day0.AddDays(BitConverter.ToUInt16(data)).AddMinutes(BitConverter.ToUInt16(data, 2))
                    : day0.AddDays(BitConverter.ToInt32(data)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) * 10 / 3.0)));
            case Kind.Date: return Values.Format(ReadDate(data, 0));
            case Kind.Time: return Values.Format(System.DateTime.MinValue + ReadTime(data, data.Length)).Substring(11);
            case Kind.DateTime2: return Values.Format(ReadDate(data, data.Length - 3) + ReadTime(data, data.Length - 3));
            default: // datetimeoffset: UTC time and date, then the offset in minutes
                var utc = ReadDate(data, data.Length - 5) + ReadTime(data, data.Length - 5);
                var offset = TimeSpan.FromMinutes(BitConverter.ToInt16(data, data.Length - 2));
                return Values.Format(new DateTimeOffset(utc + offset, offset));
        }
    }

    TimeSpan ReadTime(byte[] data, int length)
    {
        long units = 0;
        for (var i = length - 1; i >= 0; i--) units = (units << 8) | data[i];
        return TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - Scale));
    }

    static DateTime ReadDate(byte[] d, int at) => System.DateTime.MinValue.AddDays(d[at] | d[at + 1] << 8 | d[at + 2] << 16);
}

/// <summary>Conversions between SQLite values and .NET ones; the text forms of dates.</summary>
static class Values
{
    /// <summary>
    /// Every date kind keeps seven fraction digits, and a datetimeoffset is stored as its UTC time
    /// followed by its offset, whereas SQL Server's text of a datetimeoffset shows the local time
    /// of that offset.
    /// </summary>
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static string Format(DateTime d) => d.ToString(DateFormat, Inv);
    /// <summary>The UTC time, so that values order as text, then the offset they were given with.</summary>
    public static string Format(DateTimeOffset d) => d.UtcDateTime.ToString(DateFormat, Inv) + d.ToString("zzz", Inv);
    public static bool IsDateTimeText(string s) => Regex.IsMatch(s, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{7}$");
    public static bool IsDateTimeOffsetText(string s) => Regex.IsMatch(s, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{7}[+-]\d\d:\d\d$");

    public static long ToLong(object v) => v switch
    {
        long l => l,
        double d => (long)d,
        string s => long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var l) ? l : (long)double.Parse(s, Inv),
        _ => Convert.ToInt64(v, Inv)
    };

    public static double ToDouble(object v) => v is string s ? double.Parse(s, NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv);
    public static decimal ToDecimal(object v) => v is string s ? decimal.Parse(s, NumberStyles.Float, Inv) : Convert.ToDecimal(v, Inv);

    public static string ToText(object v) => v switch
    {
        string s => s,
        double d => d.ToString("R", Inv),
        byte[] b => Encoding.Unicode.GetString(b),
        _ => Convert.ToString(v, Inv)
    };

    /// <summary>A date and time (an offset is dropped: the local time of that offset stays).</summary>
    public static DateTime ToDateTime(object v)
    {
        var s = ToText(v).Trim();
        if (DateTime.TryParseExact(s, ["yyyyMMdd", "yyyyMMdd HH:mm:ss"], Inv, DateTimeStyles.None, out var exact)) return exact;
        return IsDateTimeOffsetText(s) ? ToDateTimeOffset(s).DateTime : DateTime.Parse(s, Inv, DateTimeStyles.None);
    }

    /// <summary>A date with offset; a date without one is taken as UTC, as SQL Server converts it.</summary>
    public static DateTimeOffset ToDateTimeOffset(object v)
    {
        var s = ToText(v).Trim();
        if (IsDateTimeOffsetText(s))
        {
            var offset = TimeSpan.Parse(s[^5..], Inv) * (s[^6] == '-' ? -1 : 1);
            return new DateTimeOffset(DateTime.ParseExact(s[..27], DateFormat, Inv) + offset, offset);
        }
        return Regex.IsMatch(s, @"[+-]\d\d:\d\d$|Z$")
            ? DateTimeOffset.Parse(s, Inv)
            : new DateTimeOffset(DateTime.SpecifyKind(ToDateTime(s), DateTimeKind.Unspecified), TimeSpan.Zero);
    }
}
