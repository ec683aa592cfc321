// SQL Server stand-in (stands in for Microsoft SQL Server): byte buffers for the TDS wire format.
using System.Buffers.Binary;
using System.Text;

namespace SqlServerStandIn.Tds;

/// <summary>A growable little-endian byte buffer used to build TDS tokens.</summary>
public sealed class TdsBuffer
{
    byte[] _data = new byte[8192];
    public int Length { get; private set; }

    void Ensure(int n)
    {
        if (Length + n <= _data.Length) return;
        Array.Resize(ref _data, Math.Max(_data.Length * 2, Length + n));
    }
    public ReadOnlySpan<byte> Span => _data.AsSpan(0, Length);
    public void Clear() => Length = 0;
    public void RemoveFront(int n)
    {
        Buffer.BlockCopy(_data, n, _data, 0, Length - n);
        Length -= n;
    }

    public void Byte(byte v) { Ensure(1); _data[Length++] = v; }
    public void Bytes(ReadOnlySpan<byte> v) { Ensure(v.Length); v.CopyTo(_data.AsSpan(Length)); Length += v.Length; }
    public void UInt16(ushort v) { Ensure(2); BinaryPrimitives.WriteUInt16LittleEndian(_data.AsSpan(Length), v); Length += 2; }
    public void UInt16BE(ushort v) { Ensure(2); BinaryPrimitives.WriteUInt16BigEndian(_data.AsSpan(Length), v); Length += 2; }
    public void Int32(int v) { Ensure(4); BinaryPrimitives.WriteInt32LittleEndian(_data.AsSpan(Length), v); Length += 4; }
    public void UInt32(uint v) { Ensure(4); BinaryPrimitives.WriteUInt32LittleEndian(_data.AsSpan(Length), v); Length += 4; }
    public void Int64(long v) { Ensure(8); BinaryPrimitives.WriteInt64LittleEndian(_data.AsSpan(Length), v); Length += 8; }
    public void Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    /// <summary>B_VARCHAR: one-byte character count, then UCS-2.</summary>
    public void BVarChar(string s) { if (s.Length > 255) s = s[..255]; Byte((byte)s.Length); Unicode(s); }
    /// <summary>US_VARCHAR: two-byte character count, then UCS-2.</summary>
    public void UsVarChar(string s) { UInt16((ushort)s.Length); Unicode(s); }
    /// <summary>Reserves a two-byte length to be filled by <see cref="EndLength16"/>.</summary>
    public int BeginLength16() { int at = Length; UInt16(0); return at; }
    public void EndLength16(int at) => BinaryPrimitives.WriteUInt16LittleEndian(_data.AsSpan(at), (ushort)(Length - at - 2));
}

/// <summary>Reads a received TDS message.</summary>
public sealed class TdsReader(byte[] data, int pos = 0)
{
    public byte[] Data { get; } = data;
    public int Pos { get; set; } = pos;
    public bool AtEnd => Pos >= Data.Length;
    public int Remaining => Data.Length - Pos;
    public byte Byte() => Data[Pos++];
    public ushort UInt16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(Data.AsSpan(Pos)); Pos += 2; return v; }
    public int Int32() { var v = BinaryPrimitives.ReadInt32LittleEndian(Data.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt32() { var v = BinaryPrimitives.ReadUInt32LittleEndian(Data.AsSpan(Pos)); Pos += 4; return v; }
    public long Int64() { var v = BinaryPrimitives.ReadInt64LittleEndian(Data.AsSpan(Pos)); Pos += 8; return v; }
    public ulong UInt64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(Data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = Data.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(Data, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UInt16());
    /// <summary>Skips ALL_HEADERS, returning the transaction descriptor if present.</summary>
    public long SkipAllHeaders()
    {
        int start = Pos; int total = Int32(); long descriptor = 0;
        while (Pos < start + total)
        {
            int hstart = Pos; int hlen = Int32(); ushort type = UInt16();
            if (type == 2) descriptor = Int64();
            Pos = hstart + hlen;
        }
        Pos = start + total;
        return descriptor;
    }
}
