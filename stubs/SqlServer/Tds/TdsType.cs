// SQL Server stand-in (stands in for Microsoft SQL Server): TDS data types (TYPE_INFO and values).
using System.Globalization;
using System.Numerics;
using System.Text;
using NpgsqlTypes;

namespace SqlServerStandIn.Tds;

public sealed class TdsType
{
    public const byte INTN = 0x26, BITN = 0x68, DECIMALN = 0x6A, NUMERICN = 0x6C, FLTN = 0x6D, MONEYN = 0x6E,
        DATETIMN = 0x6F, DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, DATETIMEOFFSETN = 0x2B, GUID = 0x24,
        BIGVARBINARY = 0xA5, BIGVARCHAR = 0xA7, BIGBINARY = 0xAD, BIGCHAR = 0xAF, NVARCHAR = 0xE7, NCHAR = 0xEF,
        TEXT = 0x23, NTEXT = 0x63, IMAGE = 0x22,
        INT1 = 0x30, BIT = 0x32, INT2 = 0x34, INT4 = 0x38, DATETIM4 = 0x3A, FLT4 = 0x3B, MONEY = 0x3C,
        DATETIME = 0x3D, FLT8 = 0x3E, MONEY4 = 0x7A, INT8 = 0x7F, NULLTYPE = 0x1F;

    /// <summary>Japanese_CI_AS: LCID 0x411, ignore case/kana/width, sort id 0.</summary>
    public static readonly byte[] DefaultCollation = [0x11, 0x04, 0xD0, 0x00, 0x00];

    public byte Id;
    public int MaxLen;
    public byte Precision, Scale;
    public byte[]? Collation;
    public bool IsPlp => Id is NVARCHAR or NCHAR or BIGVARCHAR or BIGCHAR or BIGVARBINARY or BIGBINARY && MaxLen == 0xFFFF;

    static TdsType() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    public static TdsType Int(int size) => new() { Id = INTN, MaxLen = size };
    public static TdsType Bit() => new() { Id = BITN, MaxLen = 1 };
    public static TdsType Float(int size) => new() { Id = FLTN, MaxLen = size };
    public static TdsType Money() => new() { Id = MONEYN, MaxLen = 8 };
    public static TdsType DateTime() => new() { Id = DATETIMN, MaxLen = 8 };
    public static TdsType Guid() => new() { Id = GUID, MaxLen = 16 };
    public static TdsType NVarChar(bool max = false) => new() { Id = NVARCHAR, MaxLen = max ? 0xFFFF : 8000, Collation = DefaultCollation };
    public static TdsType VarBinary(bool max = false) => new() { Id = BIGVARBINARY, MaxLen = max ? 0xFFFF : 8000 };
    public static TdsType Decimal(int precision, int scale)
    {
        precision = Math.Clamp(precision, 1, 38); scale = Math.Clamp(scale, 0, precision);
        return new() { Id = DECIMALN, Precision = (byte)precision, Scale = (byte)scale, MaxLen = DecimalLength(precision) };
    }
    static int DecimalLength(int p) => p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;

    public static Encoding EncodingOf(byte[]? collation)
    {
        if (collation == null || collation.Length < 5) return Encoding.GetEncoding(932);
        int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
        // Any nonzero sort id gives code page 1252, and unlisted LCIDs fall back to 1252, whereas
        // SQL Server also derives the code page from the sort id, so SQL collations on other code
        // pages such as 1250 decode differently here.
        int cp = collation[4] != 0 ? 1252 : (lcid & 0xFFFF) switch
        {
            0x411 => 932, 0x804 or 0x1004 => 936, 0x412 => 949, 0x404 or 0xC04 or 0x1404 => 950,
            0x419 or 0x422 or 0x423 or 0x402 or 0x42F or 0x43F or 0x444 or 0x450 or 0x485 => 1251,
            0x408 => 1253, 0x41F or 0x42C or 0x443 => 1254, 0x40D => 1255, 0x401 or 0x429 or 0x420 => 1256,
            0x425 or 0x426 or 0x427 => 1257, 0x42A => 1258, 0x41E => 874,
            0x405 or 0x40E or 0x415 or 0x418 or 0x41A or 0x41B or 0x424 or 0x41C or 0x81A => 1250,
            _ => 1252
        };
        return Encoding.GetEncoding(cp);
    }

    /// <summary>Reads a TYPE_INFO (as sent in RPC parameters).</summary>
    public static TdsType Read(TdsReader r)
    {
        var t = new TdsType { Id = r.Byte() };
        switch (t.Id)
        {
            case INT1 or BIT: t.MaxLen = 1; break;
            case INT2: t.MaxLen = 2; break;
            case INT4 or DATETIM4 or FLT4 or MONEY4: t.MaxLen = 4; break;
            case MONEY or DATETIME or FLT8 or INT8: t.MaxLen = 8; break;
            case NULLTYPE: t.MaxLen = 0; break;
            case GUID or INTN or BITN or FLTN or MONEYN or DATETIMN or 0x25 or 0x27 or 0x2D or 0x2F: t.MaxLen = r.Byte(); break;
            case DECIMALN or NUMERICN or 0x37 or 0x3F: t.MaxLen = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
            case DATEN: break;
            case TIMEN or DATETIME2N or DATETIMEOFFSETN: t.Scale = r.Byte(); break;
            case BIGVARBINARY or BIGBINARY: t.MaxLen = r.UInt16(); break;
            case BIGVARCHAR or BIGCHAR or NVARCHAR or NCHAR: t.MaxLen = r.UInt16(); t.Collation = r.Bytes(5); break;
            case TEXT or NTEXT: t.MaxLen = r.Int32(); t.Collation = r.Bytes(5); break;
            case IMAGE: t.MaxLen = r.Int32(); break;
            // Types outside this list, such as xml, sql_variant, user-defined types and
            // table-valued parameters, throw here, whereas SQL Server accepts them as RPC
            // parameters.
            default: throw new NotSupportedException($"TDS type 0x{t.Id:X2} is not served by the stand-in");
        }
        return t;
    }

    /// <summary>Reads a value of this type (RPC parameter value).</summary>
    public object? ReadValue(TdsReader r)
    {
        switch (Id)
        {
            case INT1: return (short)r.Byte();
            case BIT: return r.Byte() != 0;
            case INT2: return (short)r.UInt16();
            case INT4: return r.Int32();
            case INT8: return r.Int64();
            case FLT4: return BitConverter.Int32BitsToSingle(r.Int32());
            case FLT8: return BitConverter.Int64BitsToDouble(r.Int64());
            case MONEY: { long hi = r.Int32(); long lo = r.UInt32(); return (decimal)(hi << 32 | lo) / 10000m; }
            case MONEY4: return r.Int32() / 10000m;
            case DATETIME: return ReadDateTime(r.Int32(), r.UInt32());
            case DATETIM4: { int days = r.UInt16(); int mins = r.UInt16(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }
            case NULLTYPE: return null;
            case DATEN: { int n = r.Byte(); if (n == 0) return null; return ReadDate(r); }
            case TIMEN or DATETIME2N or DATETIMEOFFSETN:
                {
                    int n = r.Byte(); if (n == 0) return null;
                    int tlen = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                    long units = 0; for (int i = 0; i < tlen; i++) units |= (long)r.Byte() << (8 * i);
                    var time = new TimeSpan(units * (long)Math.Pow(10, 7 - Scale));
                    if (Id == TIMEN) return time;
                    var dt = ReadDate(r).Add(time);
                    if (Id == DATETIMEOFFSETN) { short off = (short)r.UInt16(); return new DateTimeOffset(dt, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(off)); }
                    return dt;
                }
            case TEXT or NTEXT or IMAGE:
                {
                    int n = r.Int32(); if (n == -1) return null;
                    var b = r.Bytes(n);
                    return Id == IMAGE ? b : Id == NTEXT ? Encoding.Unicode.GetString(b) : EncodingOf(Collation).GetString(b);
                }
        }
        byte[]? bytes;
        if (IsPlp) bytes = ReadPlp(r);
        else if (Id is BIGVARBINARY or BIGBINARY or BIGVARCHAR or BIGCHAR or NVARCHAR or NCHAR)
        {
            int n = r.UInt16(); bytes = n == 0xFFFF ? null : r.Bytes(n);
        }
        else { int n = r.Byte(); bytes = n == 0 ? null : r.Bytes(n); }
        if (bytes == null) return null;
        var br = new TdsReader(bytes);
        switch (Id)
        {
            case INTN or 0x37: return bytes.Length switch { 1 => (short)bytes[0], 2 => (short)br.UInt16(), 4 => br.Int32(), _ => br.Int64() };
            case BITN: return bytes[0] != 0;
            case FLTN: return bytes.Length == 4 ? BitConverter.Int32BitsToSingle(br.Int32()) : BitConverter.Int64BitsToDouble(br.Int64());
            case MONEYN: if (bytes.Length == 4) return br.Int32() / 10000m; else { long hi = br.Int32(); long lo = br.UInt32(); return (decimal)(hi << 32 | lo) / 10000m; }
            case DATETIMN:
                if (bytes.Length == 4) { int days = br.UInt16(); int mins = br.UInt16(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }
                return ReadDateTime(br.Int32(), br.UInt32());
            case DECIMALN or NUMERICN or 0x3F:
                {
                    bool positive = bytes[0] == 1;
                    var mag = new BigInteger(bytes.AsSpan(1), isUnsigned: true, isBigEndian: false);
                    decimal v = (decimal)mag / (decimal)BigInteger.Pow(10, Scale);
                    v = Math.Round(v, Scale);
                    return positive ? v : -v;
                }
            case GUID: return new Guid(bytes);
            case NVARCHAR or NCHAR: return Encoding.Unicode.GetString(bytes);
            case BIGVARCHAR or BIGCHAR or 0x27 or 0x2F: return EncodingOf(Collation).GetString(bytes);
            default: return bytes;
        }
    }

    static byte[]? ReadPlp(TdsReader r)
    {
        ulong total = r.UInt64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int n = r.Int32(); if (n == 0) break;
            ms.Write(r.Data, r.Pos, n); r.Pos += n;
        }
        return ms.ToArray();
    }

    // datetime keeps 1/300 s; PostgreSQL's timestamp(3) keeps milliseconds, so values are compared at that precision
    static DateTime ReadDateTime(int days, uint ticks300) =>
        new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks300 * 10 / 3.0));
    static DateTime ReadDate(TdsReader r)
    {
        int days = r.Byte() | r.Byte() << 8 | r.Byte() << 16;
        return new DateTime(1, 1, 1).AddDays(days);
    }

    /// <summary>The Npgsql type a parameter of this type is bound with (strings: Unknown, so PostgreSQL infers).</summary>
    public NpgsqlDbType PgType => Id switch
    {
        INTN or INT1 or INT2 or INT4 or INT8 => MaxLen switch { 8 => NpgsqlDbType.Bigint, 4 => NpgsqlDbType.Integer, _ => NpgsqlDbType.Smallint },
        BIT or BITN => NpgsqlDbType.Boolean,
        FLT4 => NpgsqlDbType.Real,
        FLT8 => NpgsqlDbType.Double,
        FLTN => MaxLen == 4 ? NpgsqlDbType.Real : NpgsqlDbType.Double,
        DECIMALN or NUMERICN or MONEY or MONEY4 or MONEYN => NpgsqlDbType.Numeric,
        DATETIME or DATETIM4 or DATETIMN or DATETIME2N => NpgsqlDbType.Timestamp,
        DATEN => NpgsqlDbType.Date,
        TIMEN => NpgsqlDbType.Time,
        DATETIMEOFFSETN => NpgsqlDbType.TimestampTz,
        GUID => NpgsqlDbType.Uuid,
        BIGVARBINARY or BIGBINARY or IMAGE => NpgsqlDbType.Bytea,
        _ => NpgsqlDbType.Unknown,
    };

    /// <summary>Writes TYPE_INFO (COLMETADATA, RETURNVALUE).</summary>
    public void WriteInfo(TdsBuffer b)
    {
        b.Byte(Id);
        switch (Id)
        {
            case INTN or BITN or FLTN or MONEYN or DATETIMN or GUID: b.Byte((byte)MaxLen); break;
            case DECIMALN or NUMERICN: b.Byte((byte)MaxLen); b.Byte(Precision); b.Byte(Scale); break;
            case DATEN: break;
            case TIMEN or DATETIME2N or DATETIMEOFFSETN: b.Byte(Scale); break;
            case BIGVARBINARY or BIGBINARY: b.UInt16((ushort)MaxLen); break;
            case BIGVARCHAR or BIGCHAR or NVARCHAR or NCHAR: b.UInt16((ushort)MaxLen); b.Bytes(Collation ?? DefaultCollation); break;
            // text, ntext, image and the other types not listed cannot be described in a result
            // here, whereas SQL Server sends columns of those types.
            default: throw new NotSupportedException($"TDS type 0x{Id:X2} cannot be sent by the stand-in");
        }
    }

    /// <summary>Writes a value of this type (ROW, RETURNVALUE).</summary>
    public void WriteValue(TdsBuffer b, object? v)
    {
        if (v is DBNull) v = null;
        switch (Id)
        {
            case INTN:
                if (v == null) { b.Byte(0); return; }
                b.Byte((byte)MaxLen);
                long l = v is bool bo ? (bo ? 1 : 0) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
                switch (MaxLen) { case 1: b.Byte((byte)l); break; case 2: b.UInt16((ushort)(short)l); break; case 4: b.Int32((int)l); break; default: b.Int64(l); break; }
                return;
            case BITN:
                if (v == null) { b.Byte(0); return; }
                b.Byte(1); b.Byte((byte)(v is bool bb ? (bb ? 1 : 0) : Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0 ? 1 : 0)); return;
            case FLTN:
                if (v == null) { b.Byte(0); return; }
                b.Byte((byte)MaxLen);
                if (MaxLen == 4) b.Int32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v, CultureInfo.InvariantCulture)));
                else b.Int64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                return;
            case MONEYN:
                {
                    if (v == null) { b.Byte(0); return; }
                    long m = (long)Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture) * 10000m);
                    if (MaxLen == 4) { b.Byte(4); b.Int32((int)m); }
                    else { b.Byte(8); b.Int32((int)(m >> 32)); b.UInt32((uint)m); }
                    return;
                }
            case DATETIMN:
                {
                    if (v == null) { b.Byte(0); return; }
                    var dt = ToDateTime(v);
                    long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 3.0 / 100000.0);
                    int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                    if (ticks >= 25920000) { ticks -= 25920000; days++; }
                    b.Byte(8); b.Int32(days); b.UInt32((uint)ticks); return;
                }
            case DECIMALN or NUMERICN:
                {
                    if (v == null) { b.Byte(0); return; }
                    decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                    int[] bits = decimal.GetBits(d);
                    int sc = (bits[3] >> 16) & 0xFF;
                    var mag = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                    if (Scale >= sc) mag *= BigInteger.Pow(10, Scale - sc);
                    else mag = BigInteger.Divide(mag + BigInteger.Pow(10, sc - Scale) / 2, BigInteger.Pow(10, sc - Scale));
                    b.Byte((byte)MaxLen); b.Byte((byte)(d < 0 ? 0 : 1));
                    var buf = new byte[MaxLen - 1];
                    mag.TryWriteBytes(buf, out _, isUnsigned: true, isBigEndian: false);
                    b.Bytes(buf); return;
                }
            case GUID:
                if (v == null) { b.Byte(0); return; }
                b.Byte(16); b.Bytes((v is Guid g ? g : System.Guid.Parse(v.ToString()!)).ToByteArray()); return;
        }
        byte[]? bytes = v == null ? null : Id switch
        {
            NVARCHAR or NCHAR => Encoding.Unicode.GetBytes(ToText(v)),
            BIGVARCHAR or BIGCHAR => EncodingOf(Collation).GetBytes(ToText(v)),
            _ => v as byte[] ?? Encoding.UTF8.GetBytes(ToText(v)),
        };
        if (IsPlp)
        {
            if (bytes == null) { b.Int64(-1); return; }
            b.Int64(bytes.Length);
            if (bytes.Length > 0) { b.Int32(bytes.Length); b.Bytes(bytes); }
            b.Int32(0);
            return;
        }
        if (bytes == null) { b.UInt16(0xFFFF); return; }
        if (bytes.Length > MaxLen) bytes = bytes[..MaxLen];
        b.UInt16((ushort)bytes.Length); b.Bytes(bytes);
    }

    public static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d,
        DateOnly d => d.ToDateTime(TimeOnly.MinValue),
        DateTimeOffset o => o.DateTime,
        string s => System.DateTime.Parse(s, CultureInfo.InvariantCulture),
        _ => Convert.ToDateTime(v, CultureInfo.InvariantCulture),
    };

    public static string ToText(object v) => v switch
    {
        string s => s,
        bool bo => bo ? "1" : "0",
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString() ?? "",
    };
}
