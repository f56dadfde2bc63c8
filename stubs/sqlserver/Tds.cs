// SQL Server stand-in: T-SQL data types, the TDS 7.4 wire encoding of types and values, and the
// conversions between them and the values SQLite stores (dates as 'yyyy-MM-dd HH:mm:ss.fff' text,
// uniqueidentifier as upper-case text, bit as 0/1).
using System.Globalization;
using System.Numerics;
using System.Text;

/// <summary>
/// Models T-SQL types as SqlType with a Cat group, converts values between client CLR values,
/// SQLite storage and T-SQL types in Conv, reads TDS request bytes (Rd, TdsType) and writes
/// response tokens (TdsOut). ReadValue yields the CLR kinds that ToDb stores, and ToClr yields the
/// kinds that TdsOut.Value writes.
/// </summary>
enum Cat { Int, Bit, Dec, Money, Float, Date, Time, Guid, Str, Bin, Null }

sealed class SqlType
{
    public string Name = "int";   // lower-case base name
    public int Len;               // characters/bytes, -1 = max
    public int Prec, Scale;
    public bool Identity;

    public SqlType() { }
    public SqlType(string name, int len = 0, int prec = 0, int scale = 0)
    {
        Name = name; Len = len; Prec = prec; Scale = scale;
        if ((Name == "decimal" || Name == "numeric") && Prec == 0) { Prec = 18; }
        if (Name == "datetime2" || Name == "time" || Name == "datetimeoffset") if (len == 0 && scale == 0) Scale = 7;
    }
    public static readonly SqlType NullT = new("null");
    public static SqlType NVar(int len = -1) => new("nvarchar", len);

    public Cat Cat => Name switch
    {
        "int" or "bigint" or "smallint" or "tinyint" => Cat.Int,
        "bit" => Cat.Bit,
        "decimal" or "numeric" => Cat.Dec,
        "money" or "smallmoney" => Cat.Money,
        "float" or "real" => Cat.Float,
        "datetime" or "smalldatetime" or "datetime2" or "date" or "datetimeoffset" => Cat.Date,
        "time" => Cat.Time,
        "uniqueidentifier" => Cat.Guid,
        "varbinary" or "binary" or "image" or "timestamp" or "rowversion" => Cat.Bin,
        "null" => Cat.Null,
        _ => Cat.Str,
    };
    public bool IsNumeric => Cat is Cat.Int or Cat.Bit or Cat.Dec or Cat.Money or Cat.Float;

    // The declared type as kept in SQLite's schema: "decimal(18,2)", "nvarchar(-1)", "int identity".
    public string Decl()
    {
        var s = Name + (Identity ? " identity" : "");
        if (Cat == Cat.Dec) return s + $"({Prec},{Scale})";
        if (Cat is Cat.Str or Cat.Bin && Name is not ("text" or "ntext" or "image" or "xml" or "timestamp" or "rowversion" or "sysname" or "sql_variant")) return s + $"({Len})";
        if (Name is "datetime2" or "time" or "datetimeoffset") return s + $"({Scale})";
        return s;
    }
    public override string ToString() => Decl();

    public static SqlType Parse(string decl)
    {
        if (string.IsNullOrWhiteSpace(decl)) return null;
        decl = decl.Trim().ToLowerInvariant();
        var t = new SqlType();
        int p = decl.IndexOf('(');
        var words = (p < 0 ? decl : decl[..p]).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        t.Name = words[0];
        t.Identity = words.Contains("identity");
        if (t.Name == "integer") t.Name = "int";
        var args = p < 0 ? Array.Empty<string>() : decl[(p + 1)..decl.IndexOf(')')].Split(',');
        int A(int i, int d) => args.Length > i && int.TryParse(args[i].Trim(), out var v) ? v : (args.Length > i && args[i].Trim() == "max" ? -1 : d);
        switch (t.Cat)
        {
            case Cat.Dec: t.Prec = A(0, 18); t.Scale = A(1, 0); break;
            case Cat.Str: case Cat.Bin: t.Len = t.Name is "text" or "ntext" or "image" or "xml" or "sql_variant" ? -1 : t.Name == "sysname" ? 128 : A(0, 1); break;
            case Cat.Date: case Cat.Time: t.Scale = A(0, 7); break;
            case Cat.Float: if (t.Name == "float" && A(0, 53) <= 24) t.Name = "real"; break;
        }
        return t;
    }

    /// <summary>
    /// SQL Server's precedence puts sql_variant and xml above datetimeoffset, and ntext, text,
    /// image and timestamp above uniqueidentifier. This list lacks sql_variant, xml and timestamp,
    /// which Higher then ranks lowest at 99, and it places ntext, text and image among the other
    /// strings and binaries.
    /// </summary>
    static readonly string[] Order = { "datetimeoffset", "datetime2", "datetime", "smalldatetime", "date", "time", "float", "real", "decimal", "numeric", "money", "smallmoney", "bigint", "int", "smallint", "tinyint", "bit", "uniqueidentifier", "nvarchar", "nchar", "ntext", "varchar", "char", "text", "varbinary", "binary", "image" };
    // Data type precedence of SQL Server: the type an expression mixing a and b gets.
    public static SqlType Higher(SqlType a, SqlType b)
    {
        if (a == null || a.Cat == Cat.Null) return b ?? a;
        if (b == null || b.Cat == Cat.Null) return a;
        int ia = Array.IndexOf(Order, a.Name), ib = Array.IndexOf(Order, b.Name);
        if (ia < 0) ia = 99; if (ib < 0) ib = 99;
        if (a.Cat == Cat.Str && b.Cat == Cat.Str) return new SqlType(ia <= ib ? a.Name : b.Name, a.Len < 0 || b.Len < 0 ? -1 : Math.Max(a.Len, b.Len));
        if (a.Cat == Cat.Dec && b.Cat == Cat.Dec) { int s = Math.Max(a.Scale, b.Scale); return new SqlType("decimal", 0, Math.Min(38, Math.Max(a.Prec - a.Scale, b.Prec - b.Scale) + s), s); }
        return ia <= ib ? a : b;
    }
    public (int p, int s) PS => Cat == Cat.Dec ? (Prec, Scale) : Name switch { "bigint" => (19, 0), "int" => (10, 0), "smallint" => (5, 0), "tinyint" => (3, 0), "bit" => (1, 0), "money" => (19, 4), "smallmoney" => (10, 4), _ => (18, 0) };
}

// ---------------------------------------------------------------- value conversions
static class Conv
{
    public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public const string DateFmt = "yyyy-MM-dd HH:mm:ss.fff";

    static readonly string[] DateFormats = {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm",
        "yyyyMMdd", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyy.MM.dd", "yyyy.MM.dd HH:mm:ss", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss",
        "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy HH:mm:ss.FFFFFFF", "M/d/yyyy", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm:ss tt", "MMM d yyyy h:mmtt", "MMM dd yyyy hh:mmtt", "HH:mm:ss", "HH:mm:ss.FFFFFFF", "HH:mm" };

    public static DateTime? ParseDate(object v, int style = 0)
    {
        switch (v)
        {
            case null: case DBNull: return null;
            case DateTime d: return d;
            case DateTimeOffset o: return o.DateTime;
            // An integer from 10000101 to 99991231 is read as yyyyMMdd digits, so 20240131 gives
            // 2024-01-31. SQL Server counts any integer as days after 1900-01-01, and for these
            // values that overflows datetime.
            case long l when l >= 10000101 && l <= 99991231: return ParseDate(l.ToString(Inv));
            case long l: return new DateTime(1900, 1, 1).AddDays(l);
            case double x: return new DateTime(1900, 1, 1).AddDays(x);
        }
        var s = v.ToString().Trim();
        if (s.Length == 0) return new DateTime(1900, 1, 1);  // SQL Server reads '' as 1900-01-01
        if (s.Length >= 23 && s[4] == '-' && s[10] == ' ' && DateTime.TryParseExact(s, DateFmt, Inv, DateTimeStyles.None, out var r)) return r;
        if (style is 103 or 104 or 105 && DateTime.TryParseExact(s, new[] { "dd/MM/yyyy", "dd.MM.yyyy", "dd-MM-yyyy", "dd/MM/yyyy HH:mm:ss" }, Inv, DateTimeStyles.None, out r)) return r;
        if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out r)) return r.Year == 1 && r.Month == 1 && r.Day == 1 && s.Length <= 16 && s.Contains(':') ? new DateTime(1900, 1, 1) + r.TimeOfDay : r;
        if (DateTimeOffset.TryParse(s, Inv, DateTimeStyles.None, out var o2)) return o2.DateTime;
        throw new SqlErr(241, "Conversion failed when converting date and/or time from character string.");
    }
    /// <summary>
    /// Only three fractional digits are kept, so a datetime2 or datetimeoffset stored through this
    /// text loses the further digits SQL Server keeps, up to seven.
    /// </summary>
    public static string Canon(DateTime d) => d.ToString(DateFmt, Inv);
    // The ranges of datetime and smalldatetime: a value of type src outside them fails as in SQL Server.
    public static bool Fits(DateTime d, SqlType t) => t?.Name is not ("datetime" or "smalldatetime")
        || (t.Name == "datetime" ? d >= new DateTime(1753, 1, 1) && d <= new DateTime(9999, 12, 31, 23, 59, 59, 997) : d >= new DateTime(1900, 1, 1) && d <= new DateTime(2079, 6, 6, 23, 59, 0));
    public static DateTime InRange(DateTime d, SqlType t, SqlType src)
    {
        if (Fits(d, t)) return d;
        if (src?.IsNumeric == true) throw new SqlErr(8115, $"Arithmetic overflow error converting expression to data type {t.Name}.");
        if (t.Name == "smalldatetime" && src?.Name == "datetime") throw new SqlErr(298, "The conversion from datetime data type to smalldatetime data type resulted in a smalldatetime overflow error.");
        throw new SqlErr(242, $"The conversion of a {src?.Name ?? "varchar"} data type to a {t.Name} data type resulted in an out-of-range value.");
    }
    public static string DateText(object v, int style = 0) { var d = ParseDate(v, style); return d == null ? null : Canon(d.Value); }

    // A CLR value (from a TDS parameter or bulk row) as SQLite stores it.
    public static object ToDb(object v) => v switch
    {
        null or DBNull => DBNull.Value,
        DateTime d => Canon(d),
        DateTimeOffset o => Canon(o.DateTime),
        Guid g => g.ToString().ToUpperInvariant(),
        bool b => b ? 1L : 0L,
        decimal m => m == decimal.Truncate(m) && Math.Abs(m) < long.MaxValue ? (object)(long)m : (double)m,
        float f => (double)f,
        TimeSpan t => t.ToString(@"hh\:mm\:ss\.fffffff", Inv),
        byte or short or int or sbyte or ushort or uint => Convert.ToInt64(v),
        _ => v,
    };

    /// <summary>
    /// A string such as '1.5' is accepted and truncated to 1, where SQL Server rejects it with 245.
    /// The 245 message here always names nvarchar and int, whatever the actual types.
    /// </summary>
    static long ToLong(object v) => v switch
    {
        long l => l,
        double d => (long)Math.Truncate(d),
        bool b => b ? 1 : 0,
        string s => long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var l) ? l : decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var m) ? (long)decimal.Truncate(m) : throw new SqlErr(245, $"Conversion failed when converting the nvarchar value '{s}' to data type int."),
        _ => Convert.ToInt64(v, Inv),
    };
    static decimal ToDec(object v) => v switch
    {
        long l => l,
        double d => (decimal)d,
        string s => decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var m) ? m : throw new SqlErr(8114, $"Error converting data type nvarchar to numeric."),
        _ => Convert.ToDecimal(v, Inv),
    };
    /// <summary>
    /// A float becomes plain digits with up to 14 decimals, whereas SQL Server's default
    /// float-to-string conversion keeps six significant digits and may use scientific notation
    /// (1234567.0 gives 1.23457e+006).
    /// </summary>
    public static string Str(object v) => v switch
    {
        null or DBNull => null,
        double d => d.ToString("0.##############", Inv),
        byte[] b => Encoding.Unicode.GetString(b),
        IFormattable f => f.ToString(null, Inv),
        _ => v.ToString(),
    };

    // A value read from SQLite as the CLR value of T-SQL type t (what the client will get).
    public static object ToClr(SqlType t, object v)
    {
        if (v == null || v is DBNull) return null;
        switch (t.Cat)
        {
            case Cat.Int:
                long x = ToLong(v);
                try
                {
                    return t.Name switch { "bigint" => x, "smallint" => checked((short)x), "tinyint" => checked((byte)x), _ => (object)checked((int)x) };
                }
                catch (OverflowException) { throw new SqlErr(8115, $"Arithmetic overflow error converting expression to data type {t.Name}."); }
            case Cat.Bit: return v is string bs ? (bs.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) || (bs.Trim() != "false" && ToLong(bs) != 0)) : ToLong(v is double d0 && d0 != 0 ? 1L : v) != 0;
            case Cat.Dec: case Cat.Money:
                var m = ToDec(v);
                int sc = t.Cat == Cat.Money ? 4 : t.Scale;
                // Only the scale is applied: 12345.678 read as decimal(5,2) becomes 12345.68 with
                // no check of the precision, where SQL Server raises arithmetic overflow 8115.
                return Math.Round(m, Math.Min(sc, 28), MidpointRounding.AwayFromZero);
            case Cat.Float: var f = v is string fs ? double.Parse(fs, NumberStyles.Float, Inv) : Convert.ToDouble(v, Inv); return t.Name == "real" ? (object)(float)f : f;
            case Cat.Date:
                var dt = ParseDate(v).Value;
                if (t.Name == "date") return dt.Date;
                // ToDb stores a DateTimeOffset's clock time without its offset, so every
                // datetimeoffset read back carries +00:00, unlike SQL Server, which returns the
                // stored offset.
                if (t.Name == "datetimeoffset") return new DateTimeOffset(dt, TimeSpan.Zero);
                return dt;
            case Cat.Time: return v is string ts ? TimeSpan.Parse(ts, Inv) : ParseDate(v).Value.TimeOfDay;
            case Cat.Guid: return v is byte[] gb && gb.Length == 16 ? new Guid(gb) : Guid.TryParse(v.ToString().Trim('{', '}', ' '), out var g) ? g : throw new SqlErr(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
            // Text always becomes its UTF-16 bytes and any integer eight big-endian bytes. SQL
            // Server gives one byte per character for varchar and four bytes for an int.
            case Cat.Bin: return v is byte[] bb ? bb : v is string s2 ? Encoding.Unicode.GetBytes(s2) : v is long l2 ? BitConverter.GetBytes(l2).Reverse().ToArray() : throw new SqlErr(257, "Implicit conversion to varbinary is not allowed.");
            default: return Str(v);
        }
    }

    // The type a value read back from SQLite suggests when the expression's type is unknown.
    public static SqlType FromValues(IEnumerable<object> vals)
    {
        SqlType t = null;
        foreach (var v in vals)
        {
            SqlType n = v switch
            {
                long l => l is >= int.MinValue and <= int.MaxValue ? new SqlType("int") : new SqlType("bigint"),
                double => new SqlType("float"),
                byte[] => new SqlType("varbinary", -1),
                string => SqlType.NVar(),
                _ => null,
            };
            if (n == null) continue;
            if (t == null || (t.Name == "int" && n.Name == "bigint") || (t.Cat == Cat.Int && n.Name == "float")) t = n;
            else if (t.Cat != n.Cat && n.Cat == Cat.Str) t = n;
        }
        return t ?? new SqlType("int");
    }
}

sealed class SqlErr : Exception
{
    public int Number; public byte Class;
    public SqlErr(int number, string msg, byte cls = 16) : base(msg) { Number = number; Class = cls; }
}

// ---------------------------------------------------------------- reading requests
sealed class Rd
{
    public readonly byte[] B; public int P;
    public Rd(byte[] b, int p = 0) { B = b; P = p; }
    public bool End => P >= B.Length;
    public byte U8() => B[P++];
    public ushort U16() { var v = BitConverter.ToUInt16(B, P); P += 2; return v; }
    public int I32() { var v = BitConverter.ToInt32(B, P); P += 4; return v; }
    public uint U32() { var v = BitConverter.ToUInt32(B, P); P += 4; return v; }
    public ulong U64() { var v = BitConverter.ToUInt64(B, P); P += 8; return v; }
    public byte[] Bytes(int n) { var r = B.AsSpan(P, n).ToArray(); P += n; return r; }
    public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(B, P, chars * 2); P += chars * 2; return s; }
    public string BVarChar() => Ucs2(U8());
    public string UsVarChar() => Ucs2(U16());
    public void SkipAllHeaders() { int n = BitConverter.ToInt32(B, P); P += n; }
}

sealed class Wire { public byte T; public int Len; public byte Prec, Scale; public bool Plp; }

static class TdsType
{
    /// <summary>
    /// Every character column in a result is described with this one collation, whatever was
    /// declared. SQL Server sends each column's own collation.
    /// </summary>
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    // TYPE_INFO of a parameter or a bulk-load column.
    public static (SqlType, Wire) ReadTypeInfo(Rd r, bool bulk)
    {
        var w = new Wire { T = r.U8() };
        SqlType t;
        switch (w.T)
        {
            case 0x1F: return (SqlType.NullT, w);
            case 0x30: w.Len = 1; return (new SqlType("tinyint"), w);
            case 0x32: w.Len = 1; return (new SqlType("bit"), w);
            case 0x34: w.Len = 2; return (new SqlType("smallint"), w);
            case 0x38: w.Len = 4; return (new SqlType("int"), w);
            case 0x7F: w.Len = 8; return (new SqlType("bigint"), w);
            case 0x3A: w.Len = 4; return (new SqlType("smalldatetime"), w);
            case 0x3B: w.Len = 4; return (new SqlType("real"), w);
            case 0x3C: w.Len = 8; return (new SqlType("money"), w);
            case 0x3D: w.Len = 8; return (new SqlType("datetime"), w);
            case 0x3E: w.Len = 8; return (new SqlType("float"), w);
            case 0x7A: w.Len = 4; return (new SqlType("smallmoney"), w);
            case 0x24: w.Len = r.U8(); return (new SqlType("uniqueidentifier"), w);
            case 0x26: w.Len = r.U8(); return (new SqlType(w.Len switch { 1 => "tinyint", 2 => "smallint", 8 => "bigint", _ => "int" }), w);
            case 0x68: w.Len = r.U8(); return (new SqlType("bit"), w);
            case 0x6D: w.Len = r.U8(); return (new SqlType(w.Len == 4 ? "real" : "float"), w);
            case 0x6E: w.Len = r.U8(); return (new SqlType(w.Len == 4 ? "smallmoney" : "money"), w);
            case 0x6F: w.Len = r.U8(); return (new SqlType(w.Len == 4 ? "smalldatetime" : "datetime"), w);
            case 0x6A: case 0x6C: w.Len = r.U8(); w.Prec = r.U8(); w.Scale = r.U8(); return (new SqlType("decimal", 0, w.Prec, w.Scale), w);
            case 0x28: return (new SqlType("date"), w);
            case 0x29: case 0x2A: case 0x2B:
                w.Scale = r.U8(); t = new SqlType(w.T == 0x29 ? "time" : w.T == 0x2A ? "datetime2" : "datetimeoffset") { Scale = w.Scale }; return (t, w);
            case 0xA5: case 0xAD:
                w.Len = r.U16(); w.Plp = w.Len == 0xFFFF; return (new SqlType(w.T == 0xA5 ? "varbinary" : "binary", w.Plp ? -1 : w.Len), w);
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                w.Len = r.U16(); r.Bytes(5); w.Plp = w.Len == 0xFFFF;
                bool uni = w.T >= 0xE7;
                return (new SqlType(w.T switch { 0xA7 => "varchar", 0xAF => "char", 0xE7 => "nvarchar", _ => "nchar" }, w.Plp ? -1 : uni ? w.Len / 2 : w.Len), w);
            case 0x22: case 0x23: case 0x63:
                w.Len = r.I32(); if (w.T != 0x22) r.Bytes(5);
                if (bulk) { int parts = r.U8(); for (int i = 0; i < parts; i++) r.UsVarChar(); }
                return (new SqlType(w.T == 0x22 ? "image" : w.T == 0x23 ? "text" : "ntext", -1), w);
            case 0xF1:
                if (r.U8() == 1) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); }
                w.Plp = true; return (new SqlType("xml", -1), w);
            // Other tokens, such as sql_variant, user-defined types or table-valued parameters,
            // are refused with 8009, though SQL Server accepts them.
            default: throw new SqlErr(8009, $"The stand-in does not support TDS type 0x{w.T:X2}.");
        }
    }

    public static object ReadValue(Rd r, Wire w, bool bulk)
    {
        byte[] data;
        if (w.Plp)
        {
            ulong total = r.U64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (uint n; (n = r.U32()) != 0;) ms.Write(r.Bytes((int)n));
            data = ms.ToArray();
        }
        else switch (w.T)
            {
                case 0x1F: return null;
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A:
                    data = r.Bytes(w.Len); break;
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    { int n = r.U16(); if (n == 0xFFFF) return null; data = r.Bytes(n); break; }
                case 0x22: case 0x23: case 0x63:
                    {
                        if (bulk) { int tp = r.U8(); if (tp == 0) return null; r.Bytes(tp + 8); }
                        int n = r.I32(); if (n == -1) return null; data = r.Bytes(n); break;
                    }
                case 0x6A: case 0x6C:
                    {
                        // in a bulk load SqlClient writes the declared length but always sign + 16 bytes
                        int n = r.U8(); if (n == 0) return null; data = r.Bytes(bulk ? 17 : n); break;
                    }
                default: { int n = r.U8(); if (n == 0) return null; data = r.Bytes(n); break; }
            }
        return Decode(w, data);
    }

    static object Decode(Wire w, byte[] d)
    {
        switch (w.T)
        {
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
                if (w.T is 0x32 or 0x68) return d[0] != 0;
                return d.Length switch { 1 => (object)d[0], 2 => BitConverter.ToInt16(d), 4 => BitConverter.ToInt32(d), _ => BitConverter.ToInt64(d) };
            case 0x3B: case 0x3E: case 0x6D: return d.Length == 4 ? (object)BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
            case 0x3C: case 0x7A: case 0x6E:
                return d.Length == 4 ? BitConverter.ToInt32(d) / 10000m : (((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
            case 0x3A: case 0x3D: case 0x6F:
                if (d.Length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d)).AddMinutes(BitConverter.ToUInt16(d, 2));
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, 4) * (TimeSpan.TicksPerSecond / 300.0)));
            case 0x24: return new Guid(d);
            case 0x6A: case 0x6C:
                {
                    var mag = new BigInteger(d.AsSpan(1), isUnsigned: true);
                    if (d[0] == 0) mag = -mag;
                    return (decimal)mag / (decimal)BigInteger.Pow(10, w.Scale);
                }
            case 0x28: return DateFrom3(d, 0);
            case 0x29: return TimeOf(d, d.Length, w.Scale);
            case 0x2A: return DateFrom3(d, d.Length - 3) + TimeOf(d, d.Length - 3, w.Scale);
            case 0x2B:
                {
                    var utc = DateFrom3(d, d.Length - 5) + TimeOf(d, d.Length - 5, w.Scale);
                    var off = TimeSpan.FromMinutes(BitConverter.ToInt16(d, d.Length - 2));
                    return new DateTimeOffset(utc + off, off);
                }
            case 0xA5: case 0xAD: case 0x22: return d;
            // Non-Unicode text is decoded as Latin-1 whichever collation the client sent, since
            // ReadTypeInfo skips those five bytes. SQL Server uses the collation's code page.
            case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(d);
            default: return Encoding.Unicode.GetString(d);
        }
    }
    static DateTime DateFrom3(byte[] d, int o) => new DateTime(1, 1, 1).AddDays(d[o] | d[o + 1] << 8 | d[o + 2] << 16);
    static TimeSpan TimeOf(byte[] d, int n, int scale)
    {
        long v = 0;
        for (int i = n - 1; i >= 0; i--) v = v << 8 | d[i];
        for (int i = scale; i < 7; i++) v *= 10;
        return new TimeSpan(v);
    }
}

// ---------------------------------------------------------------- writing responses
sealed class Col
{
    public string Name; public SqlType Type; public bool Identity;
    public Col(string name, SqlType type, bool identity = false) { Name = name; Type = type; Identity = identity; }
}

sealed class TdsOut
{
    public readonly MemoryStream Ms = new();
    public void U8(int v) => Ms.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) => Ms.Write(BitConverter.GetBytes(v));
    public void I64(long v) => Ms.Write(BitConverter.GetBytes(v));
    public void Bytes(byte[] b) => Ms.Write(b);
    public void BVarChar(string s) { s ??= ""; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Done(int token, int status, int curCmd, long count) { U8(token); U16(status); U16(curCmd); I64(count); }

    public void Message(bool error, int number, byte cls, string msg, int line = 1)
    {
        msg ??= ""; if (msg.Length > 4000) msg = msg[..4000];
        U8(error ? 0xAA : 0xAB);
        U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + 2 * 9 + 1 + 4);
        // State is always 1 and the procedure name empty, where SQL Server sends each error's own
        // state and the running procedure's name.
        I32(number); U8(1); U8(cls); UsVarChar(msg); BVarChar("STANDIN"); BVarChar(""); I32(line);
    }

    public void EnvChange(int type, byte[] newV, byte[] oldV)
    {
        U8(0xE3); U16(1 + 1 + newV.Length + 1 + oldV.Length); U8(type);
        U8(newV.Length); Bytes(newV); U8(oldV.Length); Bytes(oldV);
    }
    public void EnvChangeStr(int type, string newV, string oldV)
    {
        U8(0xE3); U16(1 + 1 + newV.Length * 2 + 1 + oldV.Length * 2); U8(type); BVarChar(newV); BVarChar(oldV);
    }

    static int DecLen(int p) => p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;

    // TYPE_INFO for a result column (always a nullable type); plp = send as (max).
    public void TypeInfo(SqlType t, bool plp)
    {
        switch (t.Cat)
        {
            case Cat.Int: U8(0x26); U8(t.Name switch { "bigint" => 8, "smallint" => 2, "tinyint" => 1, _ => 4 }); break;
            case Cat.Bit: U8(0x68); U8(1); break;
            case Cat.Dec: U8(0x6A); U8(DecLen(t.Prec)); U8(t.Prec); U8(t.Scale); break;
            case Cat.Money: U8(0x6E); U8(t.Name == "smallmoney" ? 4 : 8); break;
            case Cat.Float: U8(0x6D); U8(t.Name == "real" ? 4 : 8); break;
            case Cat.Date:
                if (t.Name == "date") U8(0x28);
                else if (t.Name == "datetime2") { U8(0x2A); U8(t.Scale); }
                else if (t.Name == "datetimeoffset") { U8(0x2B); U8(t.Scale); }
                else { U8(0x6F); U8(t.Name == "smalldatetime" ? 4 : 8); }
                break;
            case Cat.Time: U8(0x29); U8(t.Scale); break;
            case Cat.Guid: U8(0x24); U8(16); break;
            case Cat.Bin: U8(0xA5); U16(plp ? 0xFFFF : Math.Max(1, t.Len)); break;
            // Every other type, varchar, char, text, xml and sql_variant included, is described as
            // nvarchar with twice the length in bytes, where SQL Server sends each with its own
            // type token.
            default: U8(0xE7); U16(plp ? 0xFFFF : Math.Max(1, t.Len) * 2); Bytes(TdsType.Collation); break;
        }
    }

    public void Value(SqlType t, bool plp, object v)
    {
        if (plp)
        {
            if (v == null) { I64(-1); return; }
            var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
            I64(b.Length); if (b.Length > 0) { I32(b.Length); Bytes(b); }
            I32(0); return;
        }
        switch (t.Cat)
        {
            case Cat.Str: case Cat.Bin:
                if (v == null) { U16(0xFFFF); return; }
                var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                U16(b.Length); Bytes(b); return;
        }
        if (v == null) { U8(0); return; }
        switch (t.Cat)
        {
            case Cat.Int:
                switch (v) { case long l: U8(8); I64(l); break; case short s: U8(2); U16(s); break; case byte by: U8(1); U8(by); break; default: U8(4); I32((int)v); break; }
                break;
            case Cat.Bit: U8(1); U8((bool)v ? 1 : 0); break;
            case Cat.Float: if (v is float f) { U8(4); Bytes(BitConverter.GetBytes(f)); } else { U8(8); Bytes(BitConverter.GetBytes((double)v)); } break;
            case Cat.Money:
                {
                    long m = (long)decimal.Round((decimal)v * 10000m);
                    if (t.Name == "smallmoney") { U8(4); I32((int)m); } else { U8(8); I32((int)(m >> 32)); I32((int)m); }
                    break;
                }
            case Cat.Dec:
                {
                    int len = DecLen(t.Prec);
                    var d = (decimal)v;
                    var a = Math.Round(Math.Abs(d), Math.Min(t.Scale, 28), MidpointRounding.AwayFromZero);
                    int[] bits = decimal.GetBits(a); int sc = (bits[3] >> 16) & 0xFF;
                    var mag = (new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64) * BigInteger.Pow(10, Math.Max(0, t.Scale - sc));
                    var bytes = new byte[len - 1];
                    var mb = mag.ToByteArray(isUnsigned: true);
                    if (mb.Length > bytes.Length) throw new SqlErr(8115, "Arithmetic overflow error converting numeric to data type numeric.");
                    mb.CopyTo(bytes, 0);
                    U8(len); U8(d < 0 ? 0 : 1); Bytes(bytes);
                    break;
                }
            case Cat.Date:
                {
                    var dt = v is DateTimeOffset o ? o.UtcDateTime : (DateTime)v;
                    // For smalldatetime the seconds are dropped, so 10:15:40 is sent as 10:15,
                    // whereas SQL Server rounds to the nearest minute (10:16).
                    if (t.Name == "date") { U8(3); Date3(dt); }
                    else if (t.Name == "datetime2") { int n = TimeLen(t.Scale); U8(n + 3); Time(dt.TimeOfDay, t.Scale, n); Date3(dt); }
                    else if (t.Name == "datetimeoffset") { int n = TimeLen(t.Scale); U8(n + 5); Time(dt.TimeOfDay, t.Scale, n); Date3(dt); U16(v is DateTimeOffset o2 ? (int)o2.Offset.TotalMinutes : 0); }
                    else if (t.Name == "smalldatetime") { U8(4); U16((dt.Date - new DateTime(1900, 1, 1)).Days); U16((int)dt.TimeOfDay.TotalMinutes); }
                    else
                    {
                        int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                        long t300 = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t300 >= 300L * 86400) { days++; t300 = 0; }
                        U8(8); I32(days); I32((int)(uint)t300);
                    }
                    break;
                }
            case Cat.Time: { int n = TimeLen(t.Scale); U8(n); Time((TimeSpan)v, t.Scale, n); break; }
            case Cat.Guid: U8(16); Bytes(((Guid)v).ToByteArray()); break;
        }
    }
    static int TimeLen(int scale) => scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
    void Date3(DateTime d) { int days = (d.Date - DateTime.MinValue).Days; U8(days); U8(days >> 8); U8(days >> 16); }
    void Time(TimeSpan t, int scale, int n)
    {
        long v = t.Ticks;
        for (int i = scale; i < 7; i++) v /= 10;
        for (int i = 0; i < n; i++) { U8((int)(v & 0xFF)); v >>= 8; }
    }

    // COLMETADATA + ROWs of one result set; values already CLR-typed.
    public void ResultSet(List<Col> cols, List<object[]> rows)
    {
        var plp = new bool[cols.Count];
        for (int i = 0; i < cols.Count; i++)
        {
            var t = cols[i].Type;
            if (t.Cat is Cat.Str or Cat.Bin)
            {
                int limit = t.Cat == Cat.Str ? 4000 : 8000;
                plp[i] = t.Len < 0 || t.Len > limit;
                if (!plp[i])
                {
                    int max = 1;
                    foreach (var r in rows) max = Math.Max(max, r[i] is string s ? s.Length : r[i] is byte[] b ? b.Length : 0);
                    // A column whose values outgrow its declared length is widened to the longest
                    // value, or sent as (max) past 4000 characters or 8000 bytes. SQL Server
                    // always reports the declared length.
                    if (max > limit) plp[i] = true; else if (max > t.Len) cols[i].Type = new SqlType(t.Name, max);
                }
            }
        }
        U8(0x81); U16(cols.Count);
        foreach (var (c, i) in cols.Select((c, i) => (c, i)))
        {
            I32(0); U16(0x0001 | (c.Identity ? 0x10 : 0x08)); TypeInfo(c.Type, plp[i]); BVarChar(c.Name);
        }
        foreach (var r in rows)
        {
            U8(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i].Type, plp[i], r[i]);
        }
    }
}
