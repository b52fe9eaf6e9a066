// Stand-in for Microsoft SQL Server: one client connection - pre-login (no encryption), LOGIN7
// checked against master's logins, then SQL batches, RPCs, transaction requests, bulk loads and
// attention signals, each answered as TDS packets.
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

sealed class Session(TcpClient client, Databases data, int spid)
{
    const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, BulkLoad = 7, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    readonly NetworkStream _net = client.GetStream();
    int _packetSize = 4096;
    Engine _engine;

    public void Run()
    {
        try
        {
            while (Read(out var type, out var status, out var message))
            {
                var t = new Tokens(_packetSize - 8);
                Handle(type, status, new Buf(message), t);
                Send(t);
                if (_engine == null && type == Login7) break;
            }
        }
        catch (Exception e) when (e is IOException or SocketException or EndOfStreamException or ObjectDisposedException) { }
        finally
        {
            _engine?.Dispose();
            client.Dispose();
        }
    }

    void Handle(byte type, byte status, Buf b, Tokens t)
    {
        if (type == PreLogin) { PreLoginReply(t); return; }
        if (type == Login7) { Login(b, t); return; }
        if (_engine == null) throw new IOException("not logged in");
        if ((status & 0x08) != 0) _engine.Reset();
        _engine.Out = t;
        try
        {
            switch (type)
            {
                case SqlBatch: b.SkipAllHeaders(); _engine.Batch(b.Rest()); break;
                case Rpc: b.SkipAllHeaders(); RpcRequest(b); break;
                case TransactionManager: b.SkipAllHeaders(); Transaction(b); break;
                case BulkLoad: Bulk(b); break;
                case Attention: t.WriteDone(Tokens.Done, Tokens.Attn); break;
                default: throw new SqlError(50000, $"TDS message type {type} is not supported.");
            }
        }
        catch (SqlError e) { t.SqlError(e); t.WriteDone(Tokens.Done, Tokens.Error); }
        if (t.Empty) t.WriteDone(Tokens.Done, 0);
    }

    void PreLoginReply(Tokens t)
    {
        // VERSION 16.0, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS off
        byte[][] options = [[16, 0, 0x0F, 0xA0, 0, 0], [2], [0], BitConverter.GetBytes(spid), [0]];
        var offset = options.Length * 5 + 1;
        for (var k = 0; k < options.Length; k++)
        {
            t.W.Write((byte)k);
            t.W.Write(new[] { (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[k].Length });
            offset += options[k].Length;
        }
        t.W.Write((byte)0xFF);
        foreach (var o in options) t.W.Write(o);
    }

    void Login(Buf b, Tokens t)
    {
        b.P = 8;
        var packetSize = b.I32();
        (int Offset, int Chars) Field(int at) { b.P = at; return (b.U16(), b.U16()); }
        var user = Field(40);
        var password = Field(44);
        var database = Field(68);
        var userName = b.At(user.Offset, user.Chars);
        b.P = password.Offset;
        var pw = b.Bytes(password.Chars * 2).Select(x => { x ^= 0xA5; return (byte)((x >> 4) | (x << 4)); }).ToArray();
        var db = database.Chars > 0 ? b.At(database.Offset, database.Chars) : null;

        var defaultDb = data.CheckLogin(userName, Encoding.Unicode.GetString(pw));
        var found = defaultDb == null ? null : data.Find(db ?? defaultDb);
        if (found == null)
        {
            if (defaultDb != null) t.SqlError(new SqlError(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.", 11));
            t.SqlError(new SqlError(18456, $"Login failed for user '{userName}'.", 14));
            t.WriteDone(Tokens.Done, Tokens.Error);
            return;
        }
        _engine = new Engine(data, found, spid);
        t.EnvChange(1, Encoding.Unicode.GetBytes(found), Encoding.Unicode.GetBytes("master"));
        t.EnvChange(7, Tokens.Collation, []);
        t.EnvChange(2, Encoding.Unicode.GetBytes("us_english"), []);
        t.Sized(0xAD, () =>
        {
            t.W.Write((byte)1);
            t.W.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4
            t.BVarchar("Microsoft SQL Server");
            t.W.Write(new byte[] { 16, 0, 0x0F, 0xA0 });
        });
        // Any requested size of 512 or more is granted with no upper limit, while SQL Server caps
        // the packet size at 32767 bytes; a request below 512, including 0, keeps 4096.
        if (packetSize >= 512)
        {
            t.EnvChange(4, Encoding.Unicode.GetBytes(packetSize.ToString()), Encoding.Unicode.GetBytes(_packetSize.ToString()));
            _packetSize = packetSize;
        }
        t.WriteDone(Tokens.Done, 0);
    }

    void RpcRequest(Buf b)
    {
        var length = b.U16();
        // Only procedure id 10 (sp_executesql) is accepted here; SQL Server also takes the other
        // well-known ids such as sp_prepare and sp_execute, which this stub answers with error
        // 2812.
        var proc = length == 0xFFFF
            ? b.U16() switch { 10 => "sp_executesql", var id => throw new SqlError(2812, $"Could not find stored procedure with id {id}.") }
            : b.Ucs2(length);
        b.U16(); // option flags
        var args = new List<(string, object)>();
        while (!b.End)
        {
            var nameLength = b.U8();
            if (nameLength is 0x80 or 0xFF && args.Count > 0) throw new SqlError(50000, "Batched RPC requests are not supported.");
            var name = b.Ucs2(nameLength);
            b.U8(); // status flags
            args.Add((name, SqlType.ReadInfo(b).ReadValue(b)));
        }
        var parts = proc.Split('.');
        _engine.Rpc(parts.Length >= 3 ? parts[^3].Trim('[', ']') : null, parts[^1].Trim('[', ']'), args);
    }

    void Transaction(Buf b)
    {
        // Only begin, commit and rollback requests are handled; SQL Server also takes other
        // transaction manager requests such as save-transaction, which end in error 50000 here.
        switch (b.U16())
        {
            case 5: _engine.BeginTran(); break;
            case 7: _engine.Commit(); break;
            case 8: _engine.Rollback(); break;
            default: throw new SqlError(50000, "This transaction request is not supported.");
        }
        _engine.Out.WriteDone(Tokens.Done, 0);
    }

    void Bulk(Buf b)
    {
        if (b.U8() != 0x81) throw new SqlError(4804, "The bulk load data has no column metadata.");
        var cols = new List<Column>();
        for (int k = 0, n = b.U16(); k < n; k++)
        {
            b.I32(); b.U16(); // user type, flags
            var type = SqlType.ReadInfo(b);
            cols.Add(new Column(b.BVarchar(), type));
        }
        var rows = new List<object[]>();
        while (!b.End && b.U8() == 0xD1) rows.Add(cols.Select(c => c.Type.ReadValue(b)).ToArray());
        _engine.BulkInsert(cols, rows);
    }

    bool Read(out byte type, out byte status, out byte[] message)
    {
        var ms = new MemoryStream();
        var header = new byte[8];
        (type, status, message) = (0, 0, null);
        while (true)
        {
            var got = _net.ReadAtLeast(header, 8, throwOnEndOfStream: false);
            if (got < 8) return false;
            if (ms.Length == 0) (type, status) = (header[0], header[1]);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            _net.ReadExactly(body);
            ms.Write(body);
            if ((header[1] & 1) != 0) break;
        }
        message = ms.ToArray();
        return true;
    }

    /// <summary>The reply as full packets, each in one write, cut at the Tokens' PacketData (where WritePlp ends its chunks).</summary>
    void Send(Tokens t)
    {
        var data = t.Ms.ToArray();
        var max = t.PacketData;
        byte id = 1;
        var offset = 0;
        do
        {
            var n = Math.Min(max, data.Length - offset);
            var packet = new byte[n + 8];
            (packet[0], packet[1], packet[2], packet[3], packet[4], packet[5], packet[6]) =
                (Reply, (byte)(offset + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, id++);
            Array.Copy(data, offset, packet, 8, n);
            _net.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }
}
