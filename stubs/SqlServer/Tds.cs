// Stand-in for Microsoft SQL Server: the TDS 7.4 protocol for one client connection (PRELOGIN
// without TLS, LOGIN7, SQL batches, RPC sp_executesql / procedure calls, transaction manager
// requests, attention) and the reply tokens (COLMETADATA, TABNAME, COLINFO, ROW, DONE, ERROR ...).
using System.Net.Sockets;
using System.Numerics;
using System.Text;

/// <summary>
/// Serves one client socket. ReadMessage joins packets into a message and Run dispatches it by
/// type; requests run on the Session opened at login, whose results come back through the ISink
/// methods as tokens written into buf. Request closes each reply with a DONE, reusing the last DONE
/// already written via lastDone, and Send cuts buf into packets of the size the login asked for. A
/// request before a successful login ends the connection.
/// </summary>
class TdsConnection : ISink
{
    const byte Batch = 1, Rpc = 3, Attention = 6, TransMgr = 14, Login7 = 16, PreLogin = 18, Reply = 4;
    // Chinese_PRC_CI_AS: LCID 0x0804 (code page 936), case-insensitive.
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static readonly Encoding Ansi;
    static TdsConnection() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); Ansi = Encoding.GetEncoding(936); }

    readonly TcpClient client; readonly NetworkStream net; readonly string dataDir;
    int packetSize = 4096; byte packetId;
    Session session;
    readonly MemoryStream buf = new(); readonly BinaryWriter w;
    long lastDone = -1; // offset of the last DONE token written, to clear its MORE bit at the end
    long tranId;

    public TdsConnection(TcpClient c, string dir) { client = c; net = c.GetStream(); dataDir = dir; w = new BinaryWriter(buf, Encoding.Unicode); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, msg) = ReadMessage();
                if (type == 0) break;
                if ((status & 0x18) != 0 && session != null) session.Reset((status & 0x10) != 0);
                switch (type)
                {
                    case PreLogin: OnPreLogin(); break;
                    case Login7: OnLogin(msg); break;
                    case Batch: Request(false, () => session.RunBatch(Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg)), new Ctx())); break;
                    case Rpc: Request(true, () => OnRpc(msg)); break;
                    case TransMgr: Request(false, () => OnTransaction(msg)); break;
                    // Messages are handled one at a time on this thread, so an attention arrives
                    // only after the request it meant to cancel has finished. It is answered with
                    // an attention DONE and cancels nothing, unlike SQL Server, which stops the
                    // running request.
                    case Attention: WriteDone(0xFD, 0x20, 0, 0); Send(); break;
                    default: throw new IOException("unexpected packet type " + type);
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { if (Environment.GetEnvironmentVariable("SQLSTUB_DEBUG") != null) Console.Error.WriteLine(e); }
        catch (Exception e) { Console.Error.WriteLine("connection error: " + e); }
        finally { session?.Dispose(); client.Close(); }
    }

    // ---------------------------------------------------------------- packets
    (byte type, byte status, byte[] data) ReadMessage()
    {
        var data = new MemoryStream(); var head = new byte[8]; byte type = 0, status0 = 0; bool first = true;
        while (true)
        {
            if (!ReadFull(head)) return (0, 0, null);
            int len = head[2] << 8 | head[3];
            var body = new byte[len - 8];
            if (!ReadFull(body)) return (0, 0, null);
            if (first) { type = head[0]; status0 = head[1]; first = false; }
            data.Write(body);
            if ((head[1] & 1) != 0) return (type, status0, data.ToArray());
        }
    }

    bool ReadFull(byte[] b)
    {
        for (int n = 0; n < b.Length;) { int k = net.Read(b, n, b.Length - n); if (k <= 0) return false; n += k; }
        return true;
    }

    void Send()
    {
        w.Flush();
        var data = buf.ToArray(); buf.SetLength(0); lastDone = -1;
        int max = packetSize - 8, pos = 0;
        do
        {
            int n = Math.Min(max, data.Length - pos); bool last = pos + n >= data.Length;
            var head = new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, ++packetId, 0 };
            net.Write(head); net.Write(data, pos, n); pos += n;
        } while (pos < data.Length);
        net.Flush();
    }

    /// <summary>
    /// Only the ALL_HEADERS length is read, so that the headers can be skipped. The transaction
    /// descriptor and the other headers in it are ignored, whereas SQL Server uses them.
    /// </summary>
    static int Headers(byte[] m) => m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;

    // ---------------------------------------------------------------- login
    void OnPreLogin()
    {
        // VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS, terminator
        byte[] opts = { 0, 1, 2, 3, 4 }; byte[][] vals = { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.Write(opts[i]); w.Write((byte)(off >> 8)); w.Write((byte)off); w.Write((byte)0); w.Write((byte)vals[i].Length); off += vals[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var v in vals) w.Write(v);
        Send();
    }

    void OnLogin(byte[] m)
    {
        // No credentials are checked: user name and password are never read, so any login
        // succeeds, unlike SQL Server. Only the packet size and the database are taken from
        // LOGIN7.
        int size = BitConverter.ToInt32(m, 8);
        packetSize = size >= 512 && size <= 32767 ? size : 4096;
        string db = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), BitConverter.ToUInt16(m, 70) * 2);
        if (db == "") db = "master";
        if (!System.Text.RegularExpressions.Regex.IsMatch(db, @"^[\w-]+$")) db = "invalid name";
        try { session = db == "invalid name" ? throw new ArgumentException("invalid database name") : new Session(dataDir, db) { Out = this }; }
        catch (Exception e)
        {
            WriteError($"Cannot open database \"{db}\" requested by the login. The login failed. ({e.Message})", 4060, 11);
            WriteDone(0xFD, 2, 0, 0); Send(); return;
        }
        EnvString(1, db, "master");
        w.Write((byte)0xE3); w.Write((ushort)(3 + Collation.Length)); w.Write((byte)7); w.Write((byte)Collation.Length); w.Write(Collation); w.Write((byte)0);
        const string prog = "Microsoft SQL Server";
        w.Write((byte)0xAD); w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
        w.Write((byte)1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVarChar(prog); w.Write(new byte[] { 16, 0, 0x07, 0xD0 });
        EnvString(4, packetSize.ToString(), "4096");
        WriteDone(0xFD, 0, 0, 0);
        Send();
    }

    // ---------------------------------------------------------------- requests
    /// <summary>Runs one request; an error becomes an ERROR token and ends the request.</summary>
    void Request(bool rpc, Action work)
    {
        if (session == null) throw new IOException("request before login");
        try
        {
            work();
            FinalDone(rpc, 0);
        }
        catch (Exception e)
        {
            var (msg, num) = e is SqlErr se ? (se.Message, se.Number) : Friendly(e.Message);
            WriteError(msg, num, 16);
            FinalDone(rpc, 2);
        }
        Send();
    }

    void FinalDone(bool rpc, ushort status)
    {
        w.Flush();
        var b = buf.GetBuffer();
        if (status == 0 && lastDone >= 0 && lastDone + 13 == buf.Position && b[lastDone] == (rpc ? 0xFE : 0xFD))
        {
            b[lastDone + 1] &= 0xFE; // the last DONE token already there becomes the final one
            return;
        }
        if (rpc) { w.Write((byte)0x79); w.Write(0); }
        WriteDone(rpc ? (byte)0xFE : (byte)0xFD, status, 0, 0);
    }

    static (string, int) Friendly(string m)
    {
        m = System.Text.RegularExpressions.Regex.Replace(m, @"^SQLite Error \d+: '(.*)'\.?$", "$1", System.Text.RegularExpressions.RegexOptions.Singleline);
        if (m.StartsWith("no such table: ")) return ($"Invalid object name '{m[15..].Replace("main.", "").Replace("temp.", "")}'.", 208);
        if (m.StartsWith("no such column: ")) return ($"Invalid column name '{m[16..].Split('.')[^1]}'.", 207);
        if (m.StartsWith("UNIQUE constraint failed")) return ("Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. (" + m + ")", 2627);
        if (m.StartsWith("NOT NULL constraint failed: ")) return ($"Cannot insert the value NULL into column '{m[28..].Split('.')[^1]}'; column does not allow nulls.", 515);
        return (m, 50000);
    }

    void OnTransaction(byte[] m)
    {
        int p = Headers(m);
        int type = BitConverter.ToUInt16(m, p);
        switch (type)
        {
            case 5: // begin
                session.Begin();
                w.Write((byte)0xE3); w.Write((ushort)11); w.Write((byte)8); w.Write((byte)8); w.Write(++tranId); w.Write((byte)0);
                break;
            case 7: case 8: // commit, rollback
                if (type == 7) session.Commit(); else session.Rollback();
                if (session.TranCount == 0) { w.Write((byte)0xE3); w.Write((ushort)11); w.Write((byte)(type == 7 ? 9 : 10)); w.Write((byte)0); w.Write((byte)8); w.Write(tranId); }
                break;
            case 9: break; // save point: ignored
            default: throw new SqlErr("Unsupported transaction manager request " + type);
        }
    }

    void OnRpc(byte[] m)
    {
        int p = Headers(m);
        while (p < m.Length)
        {
            int nameLen = BitConverter.ToUInt16(m, p); p += 2;
            string proc;
            // Of the procedures called by id, only sp_executesql is accepted. Ids that SQL Server
            // also serves, such as sp_prepare or sp_execute, fail here with an error.
            if (nameLen == 0xFFFF) { int id = BitConverter.ToUInt16(m, p); p += 2; proc = id == 10 ? "sp_executesql" : throw new SqlErr("Unsupported RPC procedure id " + id); }
            else { proc = Encoding.Unicode.GetString(m, p, nameLen * 2); p += nameLen * 2; }
            p += 2; // option flags
            var args = new List<(string name, TType t, object val)>();
            while (p < m.Length && m[p] != 0x80 && m[p] != 0xFF)
            {
                int nl = m[p++]; var name = Encoding.Unicode.GetString(m, p, nl * 2); p += nl * 2;
                p++; // status flags
                var (t, v) = ReadValue(m, ref p);
                args.Add((name, t, v));
            }
            if (p < m.Length) p++; // batch separator
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var ctx = new Ctx { InProc = true };
                foreach (var a in args.Skip(2)) ctx.V[a.name] = new Var { T = a.t, Val = a.val };
                session.RunBatch(Functions.Str(args[0].val), ctx);
            }
            else session.RunProc(proc.Split('.')[^1].Trim('[', ']'), args.Select(a => (a.name == "" ? null : a.name, a.val)).ToList(), new Ctx());
        }
    }

    /// <summary>Reads TYPE_INFO and a value of an RPC parameter.</summary>
    static (TType, object) ReadValue(byte[] m, ref int p)
    {
        byte type = m[p++];
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMEN GUID
                {
                    p++; int len = m[p++]; int q = p; p += len;
                    TType t = type switch
                    {
                        0x26 => TType.Make(len == 1 ? "tinyint" : len == 2 ? "smallint" : len == 8 ? "bigint" : "int"),
                        0x68 => TType.Make("bit"), 0x6D => TType.Make("float"), 0x6E => TType.Make("money"),
                        0x6F => TType.Make("datetime"), _ => TType.Make("uniqueidentifier")
                    };
                    if (len == 0) return (t, DBNull.Value);
                    object v = type switch
                    {
                        0x26 => len switch { 1 => (long)m[q], 2 => (long)BitConverter.ToInt16(m, q), 4 => (long)BitConverter.ToInt32(m, q), _ => BitConverter.ToInt64(m, q) },
                        0x68 => m[q] != 0 ? 1L : 0L,
                        0x6D => len == 4 ? BitConverter.ToSingle(m, q) : BitConverter.ToDouble(m, q),
                        0x6E => len == 4 ? BitConverter.ToInt32(m, q) / 10000m : ((long)BitConverter.ToInt32(m, q) << 32 | BitConverter.ToUInt32(m, q + 4)) / 10000m,
                        0x6F => Functions.FmtDt(len == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, q)).AddMinutes(BitConverter.ToUInt16(m, q + 2))
                            : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, q)).AddTicks((long)Math.Round(BitConverter.ToUInt32(m, q + 4) * TimeSpan.TicksPerSecond / 300.0))),
                        _ => new Guid(m.AsSpan(q, 16)).ToString().ToUpperInvariant()
                    };
                    return (t, v);
                }
            case 0x6A: case 0x6C: // DECIMALN NUMERICN
                {
                    p++; int prec = m[p++], scale = m[p++]; int len = m[p++]; var t = TType.Dec(prec, scale);
                    if (len == 0) return (t, DBNull.Value);
                    var mag = new BigInteger(m.AsSpan(p + 1, len - 1), isUnsigned: true);
                    var v = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
                    if (m[p] == 0) v = -v;
                    p += len; return (t, v);
                }
            case 0x28: case 0x29: case 0x2A: case 0x2B: // DATE TIME DATETIME2 DATETIMEOFFSET
                {
                    // Every date or time parameter is typed datetime. A TIME value gets today's
                    // date, and a DATETIMEOFFSET is shifted by its offset to local time and the
                    // offset is dropped, whereas SQL Server keeps each type.
                    int scale = type == 0x28 ? 0 : m[p++]; int len = m[p++]; var t = TType.Make(type == 0x28 ? "date" : "datetime");
                    if (len == 0) return (t, DBNull.Value);
                    int tlen = type == 0x28 ? 0 : type == 0x29 ? len : type == 0x2A ? len - 3 : len - 5;
                    long units = 0; for (int i = tlen - 1; i >= 0; i--) units = units << 8 | m[p + i];
                    var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
                    var d = type == 0x29 ? DateTime.Today : new DateTime(1, 1, 1).AddDays(m[p + tlen] | m[p + tlen + 1] << 8 | m[p + tlen + 2] << 16);
                    if (type == 0x2B) d = d.Add(time).AddMinutes(BitConverter.ToInt16(m, p + tlen + 3)) - time;
                    p += len; return (t, Functions.FmtDt(d.Add(time)));
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR (N)CHAR VARBINARY BINARY
                {
                    int max = BitConverter.ToUInt16(m, p); p += 2;
                    bool text = type != 0xA5 && type != 0xAD, uni = type == 0xE7 || type == 0xEF;
                    if (text) p += 5;
                    var t = text ? TType.Make(uni ? "nvarchar" : "varchar", max == 0xFFFF ? -1 : uni ? max / 2 : max) : TType.Make("varbinary", max == 0xFFFF ? -1 : max);
                    byte[] data;
                    if (max == 0xFFFF) data = ReadPlp(m, ref p);
                    else { int len = BitConverter.ToUInt16(m, p); p += 2; data = len == 0xFFFF ? null : m[p..(p + len)]; if (data != null) p += len; }
                    if (data == null) return (t, DBNull.Value);
                    return (t, !text ? data : uni ? Encoding.Unicode.GetString(data) : Ansi.GetString(data));
                }
            case 0x63: case 0x23: case 0x22: // NTEXT TEXT IMAGE
                {
                    p += 4; if (type != 0x22) p += 5;
                    int len = BitConverter.ToInt32(m, p); p += 4;
                    var t = TType.Make(type == 0x63 ? "ntext" : type == 0x23 ? "text" : "image");
                    if (len < 0) return (t, DBNull.Value);
                    var data = m[p..(p + len)]; p += len;
                    return (t, type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? Ansi.GetString(data) : data);
                }
        }
        throw new SqlErr($"Unsupported parameter type 0x{type:X2}");
    }

    static byte[] ReadPlp(byte[] m, ref int p)
    {
        ulong total = BitConverter.ToUInt64(m, p); p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true) { int n = BitConverter.ToInt32(m, p); p += 4; if (n == 0) break; ms.Write(m, p, n); p += n; }
        return ms.ToArray();
    }

    // ---------------------------------------------------------------- reply tokens
    void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
    void USVarChar(string s) { w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    void EnvString(byte type, string nv, string ov)
    {
        w.Write((byte)0xE3); w.Write((ushort)(3 + 2 * (nv.Length + ov.Length))); w.Write(type); BVarChar(nv); BVarChar(ov);
    }

    void WriteDone(byte token, ushort status, ushort cmd, long count)
    {
        w.Flush(); lastDone = buf.Position;
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    void WriteError(string msg, int number, byte cls)
    {
        // The error token always gives this fixed server name, state 1, an empty procedure and the
        // first line of the batch. SQL Server reports its own name, the real state and the failing
        // line.
        const string server = "SqlServerStandIn";
        w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(number); w.Write((byte)1); w.Write(cls); USVarChar(msg); BVarChar(server); BVarChar(""); w.Write(1);
    }

    public void Done(bool inProc, ushort curCmd, long? count) =>
        WriteDone(inProc ? (byte)0xFF : (byte)0xFD, (ushort)(1 | (count != null ? 0x10 : 0)), curCmd, count ?? 0);

    public void ProcDone() { w.Write((byte)0x79); w.Write(0); WriteDone(0xFE, 1, 0, 0); }

    static bool Plp(TType t) => t.IsMax;

    public void Result(List<Col> cols, List<object[]> rows, bool browse)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Count);
        foreach (var c in cols)
        {
            var t = c.T;
            w.Write(0u);
            bool updatable = c.Table != null && !c.Ident;
            // The client reads NOT NULL int/bit/float/datetime columns in their fixed-length form, so those are always sent as nullable.
            bool nullable = !c.NotNull || t.IsInt || t.IsFloat || t.IsDate;
            w.Write((ushort)((nullable ? 1 : 0) | (updatable ? 0x08 : 0) | (c.Ident ? 0x10 : 0)));
            // Column types are narrowed here. Decimals are always described with precision 38,
            // every date kind as an 8-byte DATETIME, and any other non-binary column as NVARCHAR
            // of at most 8000 bytes or max, whereas SQL Server reports each column's declared
            // type.
            if (t.N == "bit") { w.Write((byte)0x68); w.Write((byte)1); }
            else if (t.IsInt) { w.Write((byte)0x26); w.Write((byte)IntSize(t)); }
            else if (t.IsDec) { w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write((byte)t.S); }
            else if (t.IsFloat) { w.Write((byte)0x6D); w.Write((byte)8); }
            else if (t.IsDate) { w.Write((byte)0x6F); w.Write((byte)8); }
            else if (t.IsBin) { w.Write((byte)0xA5); w.Write((ushort)(Plp(t) ? 0xFFFF : 8000)); }
            else { w.Write((byte)0xE7); w.Write((ushort)(Plp(t) ? 0xFFFF : t.Len > 0 && t.Len <= 4000 ? t.Len * 2 : 8000)); w.Write(Collation); }
            BVarChar(c.Name);
        }
        if (browse)
        {
            var tables = cols.Where(c => c.Table != null).Select(c => c.Table).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            w.Write((byte)0xA4); w.Write((ushort)tables.Sum(x => 1 + 2 + 6 + 2 + 2 * x.Length));
            foreach (var x in tables) { w.Write((byte)2); USVarChar("dbo"); USVarChar(x); }
            var names = cols.Select(c => c.Table != null && c.BaseCol != c.Name ? c.BaseCol : null).ToList();
            w.Write((byte)0xA5); w.Write((ushort)(cols.Count * 3 + names.Sum(n => n == null ? 0 : 1 + 2 * n.Length)));
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i]; int ti = c.Table == null ? 0 : tables.FindIndex(x => x.Equals(c.Table, StringComparison.OrdinalIgnoreCase)) + 1;
                w.Write((byte)(i + 1)); w.Write((byte)ti);
                w.Write((byte)((ti == 0 ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (names[i] != null ? 0x20 : 0)));
                if (names[i] != null) BVarChar(names[i]);
            }
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++) WriteValue(cols[i].T, row[i]);
        }
    }

    static int IntSize(TType t) => t.N switch { "tinyint" => 1, "smallint" => 2, "bigint" => 8, _ => 4 };

    void WriteValue(TType t, object v)
    {
        bool nul = v is null or DBNull;
        if (t.IsInt || t.IsDec || t.IsFloat)
        {
            decimal d = 0;
            if (!nul && !(v is double && t.IsFloat))
                try { d = Functions.Num(v); } catch (FormatException) { nul = true; }
            if (nul) { w.Write((byte)0); return; }
            if (t.N == "bit") { w.Write((byte)1); w.Write((byte)(d != 0 ? 1 : 0)); }
            else if (t.IsInt)
            {
                long l = (long)decimal.Truncate(d); int n = IntSize(t); w.Write((byte)n);
                if (n == 1) w.Write((byte)l); else if (n == 2) w.Write((short)l); else if (n == 4) w.Write((int)l); else w.Write(l);
            }
            else if (t.IsFloat) { w.Write((byte)8); w.Write(v is double x ? x : (double)d); }
            else
            {
                d = Math.Round(d, t.S, MidpointRounding.AwayFromZero);
                var mag = BigInteger.Abs(new BigInteger(d * (decimal)BigInteger.Pow(10, t.S)));
                var bytes = new byte[16]; mag.TryWriteBytes(bytes, out _, isUnsigned: true);
                w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(bytes);
            }
        }
        else if (t.IsDate)
        {
            if (nul || !Functions.TryDate(v, out var d)) { w.Write((byte)0); return; }
            int days = (d.Date - new DateTime(1900, 1, 1)).Days;
            long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
            if (ticks >= 25920000) { days++; ticks = 0; }
            w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
        }
        else
        {
            byte[] data = nul ? null : t.IsBin ? (v as byte[] ?? Encoding.Unicode.GetBytes(Functions.Str(v))) : Encoding.Unicode.GetBytes(Functions.Str(v));
            if (Plp(t))
            {
                if (data == null) { w.Write(ulong.MaxValue); return; }
                w.Write((ulong)data.Length); if (data.Length > 0) { w.Write(data.Length); w.Write(data); } w.Write(0);
            }
            else
            {
                if (data == null) { w.Write((ushort)0xFFFF); return; }
                if (data.Length > 8000) data = data[..8000];
                w.Write((ushort)data.Length); w.Write(data);
            }
        }
    }
}
