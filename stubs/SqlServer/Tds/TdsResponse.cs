// SQL Server stand-in (stands in for Microsoft SQL Server): writes TDS response tokens, split into packets.
namespace SqlServerStandIn.Tds;

public sealed class ResultColumn(string name, TdsType type)
{
    public string Name { get; set; } = name;
    public TdsType Type { get; set; } = type;
}

/// <summary>One response message (tabular result, packet type 4). With no stream, everything is discarded
/// (used by --script runs).</summary>
public sealed class TdsResponse(Stream? stream, int spid)
{
    public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    /// <summary>
    /// Every error and info message names this fixed server, where SQL Server sends its own server
    /// name.
    /// </summary>
    public const string ServerName = "STANDIN";

    readonly TdsBuffer _buf = new();
    byte _packetId = 1;
    public int PacketSize { get; set; } = 4096;
    readonly object _lock = new();

    /// <summary>The last error written (for --script runs).</summary>
    public string? LastError { get; private set; }

    void MaybeFlush() { if (_buf.Length >= PacketSize - 8) Flush(false); }

    void Flush(bool final)
    {
        lock (_lock)
        {
            if (stream == null) { _buf.Clear(); return; }
            int max = PacketSize - 8;
            while (_buf.Length > max || (final && _buf.Length >= 0))
            {
                int n = Math.Min(max, _buf.Length);
                bool last = final && n == _buf.Length;
                var header = new byte[8];
                header[0] = 4; header[1] = (byte)(last ? 1 : 0);
                header[2] = (byte)((n + 8) >> 8); header[3] = (byte)(n + 8);
                header[4] = (byte)(spid >> 8); header[5] = (byte)spid; header[6] = _packetId++; header[7] = 0;
                stream.Write(header);
                stream.Write(_buf.Span[..n]);
                _buf.RemoveFront(n);
                if (last) break;
            }
            if (final) stream.Flush();
        }
    }

    /// <summary>Ends the message (last packet with EOM).</summary>
    public void End() => Flush(true);

    public TdsBuffer Raw => _buf;

    public void ColMetadata(IReadOnlyList<ResultColumn> cols)
    {
        _buf.Byte(0x81); _buf.UInt16((ushort)cols.Count);
        foreach (var c in cols)
        {
            // Every column is flagged nullable whatever its data, whereas SQL Server sends each
            // column's actual nullability.
            _buf.UInt32(0); _buf.UInt16(0x0001 | 0x0008); // nullable, updatable (unknown)
            c.Type.WriteInfo(_buf);
            _buf.BVarChar(c.Name);
        }
        MaybeFlush();
    }

    public void Row(IReadOnlyList<ResultColumn> cols, object?[] values)
    {
        _buf.Byte(0xD1);
        for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(_buf, values[i]);
        MaybeFlush();
    }

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        _buf.Byte(token); _buf.UInt16(status); _buf.UInt16(curCmd); _buf.Int64(count);
        MaybeFlush();
    }

    public void Error(int number, string message, byte state = 1, byte cls = 16, string proc = "", int line = 1)
    {
        LastError = $"Msg {number}, Level {cls}, State {state}: {message}";
        Message(0xAA, number, message, state, cls, proc, line);
    }

    public void Info(int number, string message) => Message(0xAB, number, message, 1, 0, "", 1);

    void Message(byte token, int number, string message, byte state, byte cls, string proc, int line)
    {
        _buf.Byte(token);
        int at = _buf.BeginLength16();
        _buf.Int32(number); _buf.Byte(state); _buf.Byte(cls);
        _buf.UsVarChar(message); _buf.BVarChar(ServerName); _buf.BVarChar(proc); _buf.Int32(line);
        _buf.EndLength16(at);
        MaybeFlush();
    }

    /// <summary>ENVCHANGE with B_VARCHAR values (database 1, language 2, packet size 4).</summary>
    public void EnvChange(byte type, string newValue, string oldValue)
    {
        _buf.Byte(0xE3); int at = _buf.BeginLength16();
        _buf.Byte(type); _buf.BVarChar(newValue); _buf.BVarChar(oldValue);
        _buf.EndLength16(at);
    }

    /// <summary>ENVCHANGE with B_VARBYTE values (collation 7, begin 8, commit 9, rollback 10).</summary>
    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        _buf.Byte(0xE3); int at = _buf.BeginLength16();
        _buf.Byte(type); _buf.Byte((byte)newValue.Length); _buf.Bytes(newValue); _buf.Byte((byte)oldValue.Length); _buf.Bytes(oldValue);
        _buf.EndLength16(at);
    }

    public void LoginAck(uint tdsVersion)
    {
        _buf.Byte(0xAD); int at = _buf.BeginLength16();
        _buf.Byte(1);
        _buf.Byte((byte)(tdsVersion >> 24)); _buf.Byte((byte)(tdsVersion >> 16)); _buf.Byte((byte)(tdsVersion >> 8)); _buf.Byte((byte)tdsVersion);
        _buf.BVarChar("Microsoft SQL Server");
        _buf.Byte(10); _buf.Byte(0); _buf.Byte(0x06); _buf.Byte(0x40); // 10.0.1600 (SQL Server 2008)
        _buf.EndLength16(at);
    }

    public void ReturnStatus(int value) { _buf.Byte(0x79); _buf.Int32(value); }

    public void ReturnValue(ushort ordinal, string name, TdsType type, object? value)
    {
        _buf.Byte(0xAC); _buf.UInt16(ordinal); _buf.BVarChar(name); _buf.Byte(1);
        _buf.UInt32(0); _buf.UInt16(0x0001);
        type.WriteInfo(_buf); type.WriteValue(_buf, value);
        MaybeFlush();
    }
}
