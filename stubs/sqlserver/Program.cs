// Stand-in for Microsoft SQL Server: it speaks TDS 7.4 on
// 127.0.0.1 to System.Data.SqlClient (and so to Dapper and Entity Framework 6), keeps each database in
// a SQLite file <data>/<Db>.db and rewrites every T-SQL statement into SQLite's dialect.
//   dotnet sqlserver.dll --port 1433 --data <folder> [--init AtlasRec=<schema.sql>,<seed.sql>] ...
// A database that does not exist yet is created by running the named T-SQL files in order.
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
    static string dataDir;
    static readonly Dictionary<string, string> dbs = new(StringComparer.OrdinalIgnoreCase);
    public static volatile int SchemaVersion;
    static long txn;
    static int spid = 50;

    public static void Bump() => Interlocked.Increment(ref SchemaVersion);
    public static long NextTxn() => Interlocked.Increment(ref txn);
    public static int NextSpid() => Interlocked.Increment(ref spid);
    public static bool IsSystemDb(string d) => d != null && (d.Equals("master", StringComparison.OrdinalIgnoreCase) || d.Equals("tempdb", StringComparison.OrdinalIgnoreCase) || d.Equals("model", StringComparison.OrdinalIgnoreCase) || d.Equals("msdb", StringComparison.OrdinalIgnoreCase));
    public static IEnumerable<string> DbNames() { lock (dbs) return dbs.Keys.ToList(); }
    public static string DbPath(string db) { lock (dbs) return db != null && dbs.TryGetValue(db, out var p) ? p : null; }

    static int Main(string[] args)
    {
        int port = 1433;
        var inits = new List<(string db, string[] files)>();
        for (int i = 0; i + 1 < args.Length; i += 2)
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--data": dataDir = Path.GetFullPath(args[i + 1]); break;
                case "--init":
                    var eq = args[i + 1].IndexOf('=');
                    inits.Add((args[i + 1][..eq], args[i + 1][(eq + 1)..].Split(',', StringSplitOptions.RemoveEmptyEntries)));
                    break;
                default: Console.Error.WriteLine($"unknown argument {args[i]}"); return 2;
            }
        if (dataDir == null) { Console.Error.WriteLine("usage: sqlserver --port 1433 --data <folder> [--init Db=<file>[,<file>...]]..."); return 2; }
        Directory.CreateDirectory(dataDir);
        foreach (var f in Directory.GetFiles(dataDir, "*.db")) dbs[Path.GetFileNameWithoutExtension(f)] = f;
        foreach (var (db, files) in inits)
            if (DbPath(db) == null && !CreateDb(db, files)) return 1;

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        Console.Out.Flush();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    static bool CreateDb(string db, string[] files)
    {
        var final = Path.Combine(dataDir, db + ".db");
        var tmp = final + ".new";
        foreach (var x in new[] { tmp, tmp + "-wal", tmp + "-shm", tmp + "-journal" }) File.Delete(x);
        lock (dbs) dbs[db] = tmp;
        var s = new Session(null) { LoginDb = db };
        try
        {
            s.Open(db);
            s.Raw("PRAGMA journal_mode=WAL");
            s.Raw("BEGIN");
            foreach (var f in files)
            {
                try { s.RunBatch(File.ReadAllText(f)); }
                catch (SqlErr e)
                {
                    Console.Error.WriteLine($"init {db}: {f}: error {e.Number}: {e.Message}");
                    if (s.Current != null) Console.Error.WriteLine("  in: " + Tr.Text(s.Current).Trim().Split('\n')[0]);
                    throw;
                }
            }
            s.Raw("COMMIT");
            s.Db.Dispose();
            File.Move(tmp, final);
            lock (dbs) dbs[db] = final;
            Bump();
            return true;
        }
        catch (Exception e)
        {
            if (e is not SqlErr) Console.Error.WriteLine($"init {db}: {e.Message}");
            s.Db?.Dispose();
            lock (dbs) dbs.Remove(db);
            File.Delete(tmp);
            return false;
        }
    }
}

// One client connection: TDS packets in, token streams out.
partial class Session
{
    readonly TcpClient client;
    readonly NetworkStream net;
    byte packetId;
    public Microsoft.SqlServer.TransactSql.ScriptDom.TSqlStatement Current;

    public Session(TcpClient c) { client = c; net = c?.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, p) = Read();
                if (p == null) break;
                O = new TdsOut();
                bool close = false;
                try
                {
                    if ((status & 0x08) != 0 && Db != null) Reset();
                    switch (type)
                    {
                        case 0x12: Prelogin(); break;
                        case 0x10: close = !Login(p); break;
                        case 0x01: Batch(p); break;
                        case 0x03: Rpc(p); break;
                        case 0x0E: Tm(p); break;
                        case 0x07: { var n = BulkLoad(p); O.Done(0xFD, 0x10, 0, n); break; }
                        case 0x06: O.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new SqlErr(4002, $"The incoming tabular data stream (TDS) protocol stream is incorrect (packet type {type}).");
                    }
                }
                catch (Microsoft.Data.Sqlite.SqliteException e) { var x = Map(e, this); O.Message(true, x.Number, x.Class, x.Message); O.Done(0xFD, 0x02, 0, 0); }
                catch (SqlErr e) { O.Message(true, e.Number, e.Class, e.Message); O.Done(0xFD, 0x02, 0, 0); }
                catch (Exception e) when (e is not (IOException or SocketException or EndOfStreamException))
                {
                    Console.Error.WriteLine("stand-in error: " + e);
                    O.Message(true, 50000, 16, "SQL Server stand-in internal error: " + e.Message); O.Done(0xFD, 0x02, 0, 0);
                }
                Send(O.Ms.ToArray());
                if (close) break;
            }
        }
        catch (Exception e) when (e is IOException or SocketException or EndOfStreamException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("session error: " + e); }
        finally
        {
            try { Db?.Dispose(); } catch { }
            client.Close();
        }
    }

    (int type, int status, byte[] payload) Read()
    {
        var ms = new MemoryStream();
        var hdr = new byte[8];
        int type = 0, status0 = -1;
        while (true)
        {
            try { net.ReadExactly(hdr); } catch (EndOfStreamException) { return (0, 0, null); }
            int len = hdr[2] << 8 | hdr[3];
            type = hdr[0];
            if (status0 < 0) status0 = hdr[1];
            var body = new byte[len - 8];
            net.ReadExactly(body);
            ms.Write(body);
            if ((hdr[1] & 0x01) != 0) return (type, status0, ms.ToArray());
        }
    }

    void Send(byte[] data)
    {
        // Packets are always cut at 4096 bytes here, whatever packet size the client asked for at
        // login; SQL Server honours the requested size.
        const int max = 4096 - 8;
        int off = 0;
        var buf = new MemoryStream();
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            buf.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, ++packetId, 0 });
            buf.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        net.Write(buf.GetBuffer(), 0, (int)buf.Length);
    }

    void Prelogin()
    {
        O.Bytes(new byte[] { 0x00, 0x00, 0x15, 0x00, 0x06, 0x01, 0x00, 0x1B, 0x00, 0x01, 0x02, 0x00, 0x1C, 0x00, 0x01, 0x04, 0x00, 0x1D, 0x00, 0x01, 0xFF,
                             0x10, 0x00, 0x10, 0x00, 0x00, 0x00, 0x02, 0x00, 0x00 });
    }

    bool Login(byte[] p)
    {
        string F(int at) => Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
        // Only the user and application names are read and no password is checked, whereas SQL
        // Server rejects a login whose credentials fail.
        User = F(40); App = F(48);
        var db = F(68);
        // An empty database name falls back to AtlasRec here, whereas SQL Server uses the login's
        // default database.
        if (db == "") db = "AtlasRec";
        var name = Program.DbNames().FirstOrDefault(x => x.Equals(db, StringComparison.OrdinalIgnoreCase)) ?? (Program.IsSystemDb(db) ? db.ToLowerInvariant() : null);
        if (name == null)
        {
            O.Message(true, 4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed.");
            O.Message(true, 18456, 14, $"Login failed for user '{User}'.");
            O.Done(0xFD, 0x02, 0, 0);
            return false;
        }
        LoginDb = name;
        Open(name);
        Spid = Program.NextSpid();
        O.EnvChangeStr(1, name, "master");
        O.Message(false, 5701, 0, $"Changed database context to '{name}'.");
        O.EnvChange(7, TdsType.Collation, Array.Empty<byte>());
        O.EnvChangeStr(2, "us_english", "");
        const string prog = "Microsoft SQL Server";
        O.U8(0xAD); O.U16(1 + 4 + 1 + prog.Length * 2 + 4); O.U8(1);
        O.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); O.BVarChar(prog); O.Bytes(new byte[] { 16, 0, 0x10, 0x00 });
        O.Done(0xFD, 0, 0, 0);
        return true;
    }

    void Batch(byte[] p)
    {
        var r = new Rd(p);
        r.SkipAllHeaders();
        var sql = Encoding.Unicode.GetString(p, r.P, p.Length - r.P);
        InRpc = false;
        Vars = new Dictionary<string, Var>();
        RunBatch(sql);
        O.Done(0xFD, 0, 0, 0);
    }

    void Rpc(byte[] p)
    {
        var r = new Rd(p);
        r.SkipAllHeaders();
        int nameLen = r.U16();
        string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.Ucs2(nameLen);
        r.U16();
        var ps = new List<(string name, int status, SqlType type, object value)>();
        while (!r.End && r.B[r.P] != 0x80 && r.B[r.P] != 0xFF)
        {
            var name = r.BVarChar();
            int status = r.U8();
            var (t, w) = TdsType.ReadTypeInfo(r, false);
            ps.Add((name, status, t, TdsType.ReadValue(r, w, false)));
        }
        var bare = proc.Split('.').Last().Trim('[', ']');
        // Any procedure other than sp_executesql fails with 2812 here, including other system
        // procedures called by id, such as sp_prepare, and user stored procedures that SQL Server
        // would run.
        if (!bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            throw new SqlErr(2812, $"Could not find stored procedure '{proc}'.");
        Vars = new Dictionary<string, Var>();
        foreach (var x in ps.Skip(2)) Vars[x.name.ToLowerInvariant()] = new Var { Type = x.type.Cat == Cat.Null ? new SqlType("int") : x.type, Value = x.value };
        InRpc = true;
        try
        {
            try { RunBatch(Conv.Str(ps[0].value)); }
            catch (SqlErr e)
            {
                O.Message(true, e.Number, e.Class, e.Message);
                O.U8(0x79); O.I32(0);
                O.Done(0xFE, 0x02, 0xE0, 0);
                return;
            }
            O.U8(0x79); O.I32(0);
            int ord = 0;
            foreach (var x in ps)
            {
                if ((x.status & 1) != 0 && ord >= 2)
                {
                    var v = Vars[x.name.ToLowerInvariant()];
                    var t = v.Type;
                    var val = Conv.ToClr(t, Conv.ToDb(v.Value));
                    bool plp = t.Cat is Cat.Str or Cat.Bin && (t.Len < 0 || t.Len > 4000);
                    O.U8(0xAC); O.U16(ord); O.BVarChar(x.name); O.U8(1); O.I32(0); O.U16(1);
                    O.TypeInfo(t, plp); O.Value(t, plp, val);
                }
                ord++;
            }
            O.Done(0xFE, 0, 0xE0, 0);
        }
        finally { InRpc = false; }
    }

    void Tm(byte[] p)
    {
        var r = new Rd(p);
        r.SkipAllHeaders();
        int req = r.U16();
        switch (req)
        {
            case 5: r.U8(); r.BVarChar(); Begin(); break;
            case 7: { r.BVarChar(); int flags = r.U8(); Commit(); if ((flags & 1) != 0) Begin(); break; }
            case 8:
                {
                    var name = r.BVarChar(); int flags = r.U8();
                    if (name != "" && TranCount > 0) Raw("ROLLBACK TO " + Tr.Q(name.ToLowerInvariant()));
                    else { Rollback(); if ((flags & 1) != 0) Begin(); }
                    break;
                }
            case 9: { var name = r.BVarChar(); Raw("SAVEPOINT " + Tr.Q(name.ToLowerInvariant())); break; }
            // Only the begin, commit, rollback and save requests are handled; SQL Server also
            // accepts the distributed-transaction requests, which fail here.
            default: throw new SqlErr(3910, $"Transaction manager request {req} is not supported by the stand-in.");
        }
        O.Done(0xFD, 0, 0, 0);
    }
}
