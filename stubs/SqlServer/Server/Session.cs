// SQL Server stand-in (stands in for Microsoft SQL Server): one client connection (TDS session), its login
// and its requests. Each session owns one PostgreSQL connection.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn.Server;

public sealed class Session
{
    static readonly ConcurrentDictionary<int, Session> Sessions = new();
    static readonly object SpidLock = new();
    public static IEnumerable<Session> All => Sessions.Values.OrderBy(s => s.Spid);
    public static Session? Find(int spid) => Sessions.TryGetValue(spid, out var s) ? s : null;
    public static string PgConnectionString { get; set; } = "";

    public int Spid { get; private set; }
    public string Login { get; private set; } = "";
    public string Host { get; private set; } = "";
    public string Database { get; set; } = "master";
    string _loginDatabase = "master";
    public NpgsqlConnection Pg { get; private set; } = null!;
    public NpgsqlTransaction? Tx { get; set; }
    public long TxDescriptor { get; set; }
    long _nextDescriptor = 1;
    public volatile bool Busy;
    public volatile string Command = "AWAITING COMMAND";
    public volatile bool Attention;
    public volatile NpgsqlCommand? Current;

    readonly TcpClient? _client;
    readonly NetworkStream? _stream;
    int _packetSize = 4096;
    readonly BlockingCollection<(byte Type, byte Status, byte[] Data)> _queue = new();

    Session(TcpClient? client)
    {
        _client = client;
        _stream = client?.GetStream();
    }

    /// <summary>A session without a socket, for --script runs.</summary>
    public static Session ForScript()
    {
        var s = new Session(null) { Login = "script", Host = Environment.MachineName };
        s.OpenPg();
        return s;
    }

    void OpenPg()
    {
        // not pooled: a KILLed session's PostgreSQL connection must not come back from a pool
        Pg = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(PgConnectionString) { Pooling = false }.ConnectionString);
        Pg.Open();
        lock (SpidLock)
        {
            int spid = 51;
            while (Sessions.ContainsKey(spid)) spid++;
            Spid = spid;
            Sessions[spid] = this;
        }
    }

    public void Close()
    {
        Sessions.TryRemove(new KeyValuePair<int, Session>(Spid, this));
        try { Tx?.Dispose(); } catch { }
        try { Pg?.Dispose(); } catch { }
        try { _client?.Close(); } catch { }
        _queue.CompleteAdding();
    }

    /// <summary>KILL: ends this session's work and its socket.</summary>
    public void Kill(NpgsqlConnection killer)
    {
        try
        {
            using var cmd = new NpgsqlCommand("SELECT pg_terminate_backend(@pid)", killer);
            cmd.Parameters.AddWithValue("pid", Pg.ProcessID);
            cmd.ExecuteNonQuery();
        }
        catch { }
        try { _client?.Client.Shutdown(SocketShutdown.Both); } catch { }
        try { _client?.Close(); } catch { }
    }

    public TdsResponse NewResponse() => new(_stream, Spid) { PacketSize = _packetSize };

    public static void Serve(TcpClient client)
    {
        var s = new Session(client);
        try { s.Run(); }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException or InvalidOperationException) { }
        catch (Exception e) { Console.Error.WriteLine($"session {s.Spid}: {e}"); }
        finally { s.Close(); }
    }

    (byte Type, byte Status, byte[] Data)? ReadMessage()
    {
        var ms = new MemoryStream(); byte type = 0, status0 = 0; bool first = true;
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) return null;
            int len = header[2] << 8 | header[3];
            var body = new byte[len - 8];
            if (!ReadExactly(body)) return null;
            if (first) { type = header[0]; status0 = header[1]; first = false; }
            ms.Write(body);
            if ((header[1] & 1) != 0) return (type, status0, ms.ToArray());
        }
    }

    bool ReadExactly(byte[] buf)
    {
        int off = 0;
        while (off < buf.Length)
        {
            int n = _stream!.Read(buf, off, buf.Length - off);
            if (n == 0) return false;
            off += n;
        }
        return true;
    }

    void Run()
    {
        var pre = ReadMessage();
        if (pre == null) return;
        if (pre.Value.Type == 0x12) { SendPreLogin(); pre = ReadMessage(); if (pre == null) return; }
        if (pre.Value.Type != 0x10) return;
        if (!DoLogin(pre.Value.Data)) return;

        var reader = new Thread(ReadLoop) { IsBackground = true, Name = $"tds-read-{Spid}" };
        reader.Start();
        foreach (var m in _queue.GetConsumingEnumerable())
        {
            if (m.Type == 0x06)
            {
                var ack = NewResponse();
                ack.Done(0xFD, TdsResponse.DoneAttn, 0, 0);
                ack.End();
                Attention = false;
                continue;
            }
            Busy = true;
            try { Handle(m.Type, m.Status, m.Data); }
            finally { Busy = false; Command = "AWAITING COMMAND"; }
        }
    }

    void ReadLoop()
    {
        try
        {
            while (true)
            {
                var m = ReadMessage();
                if (m == null) break;
                if (m.Value.Type == 0x06)
                {
                    Attention = true;
                    if (Trace) Console.WriteLine($"[{Spid}] attention{(Current != null ? ", cancelling" : "")}");
                    try { Current?.Cancel(); } catch (Exception e) { if (Trace) Console.WriteLine($"[{Spid}] cancel failed: {e.Message}"); }
                }
                _queue.Add(m.Value);
            }
        }
        catch { }
        finally
        {
            try { Current?.Cancel(); } catch { } // the client has gone: stop its work
            try { _queue.CompleteAdding(); } catch { }
        }
    }

    void SendPreLogin()
    {
        var b = new TdsBuffer();
        // option table: VERSION, ENCRYPTION, INSTOPT, THREADID, MARS, terminator
        (byte opt, byte[] data)[] opts =
        [
            (0, [10, 0, 0x06, 0x40, 0, 0]),
            (1, [2]), // ENCRYPT_NOT_SUP
            (2, [0]),
            (3, []),
            (4, [0]),
        ];
        // The pre-login reply always declares encryption not supported and never reads the
        // client's own options, whereas SQL Server can agree to TLS encryption at this step.
        int offset = opts.Length * 5 + 1;
        foreach (var (opt, data) in opts) { b.Byte(opt); b.UInt16BE((ushort)offset); b.UInt16BE((ushort)data.Length); offset += data.Length; }
        b.Byte(0xFF);
        foreach (var (_, data) in opts) b.Bytes(data);
        var r = NewResponse();
        r.Raw.Bytes(b.Span);
        r.End();
    }

    bool DoLogin(byte[] d)
    {
        var r = new TdsReader(d);
        string Str(int at) { r.Pos = at; int off = r.UInt16(); int len = r.UInt16(); r.Pos = off; return r.Unicode(len); }
        r.Pos = 8; int packetSize = r.Int32();
        Host = Str(36); Login = Str(40);
        string db = Str(68);
        if (string.IsNullOrEmpty(db)) db = "master";
        _packetSize = Math.Clamp(packetSize, 512, 32767);

        var resp = new TdsResponse(_stream, 0);
        // The password in the LOGIN7 record is never read: the login succeeds whenever a
        // PostgreSQL connection opens with the shared connection string, unlike SQL Server, which
        // authenticates the login name and password.
        try { OpenPg(); }
        catch (Exception e)
        {
            resp.Error(18456, $"Login failed for user '{Login}'. ({e.Message})", 1, 14);
            resp.Done(0xFD, TdsResponse.DoneError, 0, 0); resp.End();
            return false;
        }
        if (!Engine.DatabaseExists(this, db))
        {
            resp.Error(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.", 1, 11);
            resp.Error(18456, $"Login failed for user '{Login}'.", 1, 14);
            resp.Done(0xFD, TdsResponse.DoneError, 0, 0); resp.End();
            return false;
        }
        Database = _loginDatabase = db;
        resp.EnvChange(1, db, "master");
        resp.Info(5701, $"Changed database context to '{db}'.");
        resp.EnvChange(7, TdsType.DefaultCollation, []);
        // The language is always reported as 日本語 because the language requested in the login
        // record is not read, whereas SQL Server applies the requested language or the login's
        // default language.
        resp.EnvChange(2, "日本語", "");
        resp.Info(5703, "Changed language setting to 日本語.");
        resp.EnvChange(4, _packetSize.ToString(), "4096");
        resp.LoginAck(0x74000004);
        resp.Done(0xFD, TdsResponse.DoneFinal, 0, 0);
        resp.End();
        return true;
    }

    /// <summary>STANDIN_TRACE=1 logs every request to standard output.</summary>
    static readonly bool Trace = Environment.GetEnvironmentVariable("STANDIN_TRACE") == "1";

    void Handle(byte type, byte status, byte[] data)
    {
        if (Trace) Console.WriteLine($"[{Spid}] request type 0x{type:X2}{(type == 0x01 ? ": " + Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0)) : type == 0x0E ? " tm " + BitConverter.ToUInt16(data, BitConverter.ToInt32(data, 0)) : "")}");
        if ((status & 0x18) != 0) ResetConnection();
        var resp = NewResponse();
        var engine = new Engine(this, resp);
        try
        {
            switch (type)
            {
                case 0x01:
                    {
                        var rd = new TdsReader(data);
                        rd.SkipAllHeaders();
                        string sql = Encoding.Unicode.GetString(data, rd.Pos, data.Length - rd.Pos);
                        Command = FirstWord(sql);
                        engine.RunBatch(sql);
                        break;
                    }
                case 0x03: engine.RunRpc(data, Trace); break;
                case 0x0E: TransactionRequest(data, resp); break;
                // Bulk load and every packet type other than SQL batch, RPC and transaction
                // manager requests get error 40000 here, while SQL Server also accepts bulk load.
                default:
                    resp.Error(40000, $"TDS packet type 0x{type:X2} is not served by the stand-in.");
                    resp.Done(0xFD, TdsResponse.DoneError, 0, 0);
                    break;
            }
        }
        catch (Exception e) when (e is not IOException and not SocketException)
        {
            if (!Attention) resp.Error(50000, e.Message);
            resp.Done(0xFD, TdsResponse.DoneError, 0, 0);
        }
        resp.End();
    }

    static string FirstWord(string sql)
    {
        var t = sql.TrimStart();
        int i = 0; while (i < t.Length && (char.IsLetter(t[i]) || t[i] == '_')) i++;
        return i == 0 ? "EXECUTE" : t[..i].ToUpperInvariant();
    }

    void ResetConnection()
    {
        // Only the database and, when no transaction is open, temporary tables are reset, and both
        // reset status bits are treated alike; SQL Server's connection reset also restores session
        // settings such as SET options and handles the transaction-preserving variant separately.
        Database = _loginDatabase;
        if (Tx == null)
        {
            try { using var c = new NpgsqlCommand("DISCARD TEMP", Pg); c.ExecuteNonQuery(); } catch { }
        }
    }

    byte[] Descriptor() => BitConverter.GetBytes(TxDescriptor);

    void TransactionRequest(byte[] data, TdsResponse resp)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        ushort request = r.UInt16();
        switch (request)
        {
            case 5: // TM_BEGIN_XACT
                if (Tx == null)
                {
                    // The isolation level and name sent with the begin request are not read, so
                    // the transaction is always READ COMMITTED, whereas SQL Server begins it at
                    // the requested isolation level.
                    Tx = Pg.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                    TxDescriptor = (long)Spid << 32 | _nextDescriptor++;
                }
                resp.EnvChange(8, Descriptor(), []);
                break;
            case 7: // TM_COMMIT_XACT
            case 8: // TM_ROLLBACK_XACT
                if (Tx == null)
                {
                    resp.Error(request == 7 ? 3902 : 3903, request == 7
                        ? "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION."
                        : "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    resp.Done(0xFD, TdsResponse.DoneError, 0, 0);
                    return;
                }
                var old = Descriptor();
                bool committed = false;
                try
                {
                    if (request == 7) { Tx.Commit(); committed = true; } else Tx.Rollback();
                }
                catch (PostgresException e) { resp.Error(Engine.ErrorNumber(e), e.MessageText); }
                finally { Tx.Dispose(); Tx = null; TxDescriptor = 0; }
                resp.EnvChange((byte)(committed ? 9 : 10), [], old);
                break;
            case 9: // TM_SAVE_XACT
                {
                    string name = r.BVarChar();
                    Tx?.Save(string.IsNullOrEmpty(name) ? "standin_save" : name);
                    break;
                }
            default:
                resp.Error(8501, "Distributed transactions are not served by the stand-in (MSDTC is not available).");
                resp.Done(0xFD, TdsResponse.DoneError, 0, 0);
                return;
        }
        resp.Done(0xFD, TdsResponse.DoneFinal, 0, 0);
    }
}
