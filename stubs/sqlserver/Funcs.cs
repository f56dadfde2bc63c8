// SQL Server stand-in: T-SQL built-in functions and the case-insensitive collation, registered on
// every SQLite connection (the translator calls them as t_<name>).
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Funcs
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Register(SqliteConnection c)
    {
        c.CreateCollation("CI", (a, b) => string.Compare(a?.TrimEnd(' '), b?.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
        void F(string name, Func<object[], object> f, bool det = true) =>
            c.CreateFunction(name, (object[] a) =>
            {
                for (int i = 0; i < a.Length; i++) if (a[i] is DBNull) a[i] = null;
                try { return f(a) ?? DBNull.Value; }
                catch (SqlErr e) { throw new InvalidOperationException($"tsqlerr:{e.Number}:{e.Message}"); }
            }, det);

        F("t_dt", a => Conv.DateText(a[0]));
        // a divisor of 0 fails as in SQL Server (ANSI_WARNINGS ON, as SqlClient connects)
        F("t_nz", a => a[0] is long l && l == 0 || a[0] is double d && d == 0 ? throw new SqlErr(8134, "Divide by zero error encountered.") : a[0]);
        F("t_cv", a => Cv(a, false));
        F("t_trycv", a => Cv(a, true));
        F("t_len", a => a[0] switch { null => null, string s => (object)(long)s.TrimEnd(' ').Length, byte[] b => (long)b.Length, var x => (long)Conv.Str(x).Length });
        // Every string counts two bytes per character and every integer eight bytes here, whereas
        // SQL Server's DATALENGTH gives one byte per character for varchar and four bytes for int.
        F("t_datalength", a => a[0] switch { null => null, string s => (object)(long)(s.Length * 2), byte[] b => (long)b.Length, long => 8L, double => 8L, _ => null });
        F("t_right", a => a[0] == null || a[1] == null ? null : Right(Conv.Str(a[0]), L(a[1])));
        F("t_charindex", a =>
        {
            if (a[0] == null || a[1] == null) return null;
            var s = Conv.Str(a[1]); var f = Conv.Str(a[0]);
            int start = a.Length > 2 && a[2] != null ? Math.Max(1, (int)L(a[2])) : 1;
            if (start > s.Length) return 0L;
            return (long)(s.IndexOf(f, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        });
        F("t_patindex", a => a[0] == null || a[1] == null ? null : (object)(long)(LikeRegex(Conv.Str(a[0]), true).Match(Conv.Str(a[1])) is var m && m.Success ? m.Index + 1 : 0));
        F("t_like", a => a[0] == null || a[1] == null ? null : (object)(LikeRegex(Conv.Str(a[1]), false).IsMatch(Conv.Str(a[0])) ? 1L : 0L));
        F("t_upper", a => Conv.Str(a[0])?.ToUpperInvariant());
        F("t_lower", a => Conv.Str(a[0])?.ToLowerInvariant());
        F("t_reverse", a => a[0] == null ? null : new string(Conv.Str(a[0]).Reverse().ToArray()));
        F("t_replace", a => a.Any(x => x == null) ? null : Conv.Str(a[1]) == "" ? Conv.Str(a[0]) : Conv.Str(a[0]).Replace(Conv.Str(a[1]), Conv.Str(a[2]), StringComparison.OrdinalIgnoreCase));
        F("t_stuff", a =>
        {
            if (a[0] == null || a[1] == null || a[2] == null) return null;
            var s = Conv.Str(a[0]); int st = (int)L(a[1]), n = (int)L(a[2]);
            if (st < 1 || st > s.Length || n < 0) return null;
            return s.Remove(st - 1, Math.Min(n, s.Length - st + 1)).Insert(st - 1, Conv.Str(a[3]) ?? "");
        });
        F("t_replicate", a => a[0] == null || a[1] == null || L(a[1]) < 0 ? null : string.Concat(Enumerable.Repeat(Conv.Str(a[0]), (int)L(a[1]))));
        F("t_str", a => Conv.Str(a[0]));
        F("t_strfn", a =>
        {
            if (a[0] == null) return null;
            int len = a.Length > 1 ? (int)L(a[1]) : 10, dec = a.Length > 2 ? (int)L(a[2]) : 0;
            var s = Math.Round(D(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
            return s.Length > len ? new string('*', len) : s.PadLeft(len);
        });
        F("t_format", a =>
        {
            if (a[0] == null || a[1] == null) return null;
            var fmt = Conv.Str(a[1]);
            var ci = Culture(a.Length > 2 ? Conv.Str(a[2]) : null);
            if (a[0] is long l) return l.ToString(fmt, ci);
            if (a[0] is double d) return ((decimal)d).ToString(fmt, ci);
            var s = (string)a[0];
            return decimal.TryParse(s, NumberStyles.Float, Inv, out var m) ? m.ToString(fmt, ci) : Conv.ParseDate(s).Value.ToString(fmt, ci);
        });
        F("t_dateadd", a =>
        {
            if (a[1] == null || a[2] == null) return null;
            var d = Conv.ParseDate(a[2]).Value; var n = (long)Math.Truncate(D(a[1]));
            d = Part((string)a[0]) switch
            {
                "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
                "day" or "dayofyear" or "weekday" => d.AddDays(n), "week" => d.AddDays(7 * n),
                "hour" => d.AddHours(n), "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
                var p => throw new SqlErr(155, $"'{p}' is not a recognized dateadd option."),
            };
            return Conv.Canon(d);
        });
        F("t_datediff", a =>
        {
            if (a[1] == null || a[2] == null) return null;
            DateTime x = Conv.ParseDate(a[1]).Value, y = Conv.ParseDate(a[2]).Value;
            long T(DateTime d, long unit) => d.Ticks / unit;
            return Part((string)a[0]) switch
            {
                "year" => (long)(y.Year - x.Year),
                "quarter" => (long)((y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3)),
                "month" => (long)((y.Year * 12 + y.Month) - (x.Year * 12 + x.Month)),
                "day" or "dayofyear" or "weekday" => (long)(y.Date - x.Date).Days,
                "week" => (long)((y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).Days / 7),
                "hour" => T(y, TimeSpan.TicksPerHour) - T(x, TimeSpan.TicksPerHour),
                "minute" => T(y, TimeSpan.TicksPerMinute) - T(x, TimeSpan.TicksPerMinute),
                "second" => T(y, TimeSpan.TicksPerSecond) - T(x, TimeSpan.TicksPerSecond),
                "millisecond" => T(y, TimeSpan.TicksPerMillisecond) - T(x, TimeSpan.TicksPerMillisecond),
                var p => throw new SqlErr(155, $"'{p}' is not a recognized datediff option."),
            };
        });
        F("t_datepart", a => a[1] == null ? null : (object)DatePart((string)a[0], Conv.ParseDate(a[1]).Value));
        F("t_datename", a =>
        {
            if (a[1] == null) return null;
            var d = Conv.ParseDate(a[1]).Value;
            return Part((string)a[0]) switch { "month" => d.ToString("MMMM", Inv), "weekday" => d.ToString("dddd", Inv), var p => DatePart(p, d).ToString(Inv) };
        });
        F("t_eomonth", a =>
        {
            if (a[0] == null) return null;
            var d = Conv.ParseDate(a[0]).Value.AddMonths(a.Length > 1 && a[1] != null ? (int)L(a[1]) : 0);
            return Conv.Canon(new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)));
        });
        F("t_datefromparts", a =>
        {
            if (a.Any(x => x == null)) return null;
            int G(int i) => a.Length > i ? (int)L(a[i]) : 0;
            return Conv.Canon(new DateTime(G(0), G(1), G(2), G(3), G(4), G(5), G(6)));
        });
        F("t_isdate", a => { try { return a[0] is string s && Conv.ParseDate(s) != null ? 1L : 0L; } catch (SqlErr) { return 0L; } });
        // Only a leading $ is stripped, and the rest must parse as a decimal, so inputs such as a
        // lone '.', a lone '-' or another currency symbol give 0 here, where SQL Server's
        // ISNUMERIC gives 1.
        F("t_isnumeric", a => a[0] switch { long or double => 1L, string s => decimal.TryParse(s.Trim().TrimStart('$'), NumberStyles.Float | NumberStyles.AllowThousands, Inv, out _) ? 1L : 0L, _ => 0L });
        F("t_sign", a => a[0] == null ? null : a[0] is long l ? (object)(long)Math.Sign(l) : (double)Math.Sign(D(a[0])));
        F("t_round", a =>
        {
            if (a[0] == null || a[1] == null) return null;
            int n = (int)L(a[1]); bool trunc = a.Length > 2 && a[2] != null && L(a[2]) != 0;
            decimal x = (decimal)D(a[0]), f = n >= 0 ? 1m : (decimal)Math.Pow(10, -n);
            decimal r = n >= 0 ? (trunc ? Math.Truncate(x * (decimal)Math.Pow(10, n)) / (decimal)Math.Pow(10, n) : Math.Round(x, Math.Min(n, 28), MidpointRounding.AwayFromZero))
                               : (trunc ? Math.Truncate(x / f) : Math.Round(x / f, MidpointRounding.AwayFromZero)) * f;
            return a[0] is long ? (object)(long)r : (double)r;
        });
        F("t_power", a =>
        {
            if (a[0] == null || a[1] == null) return null;
            var r = Math.Pow(D(a[0]), D(a[1]));
            // With integer operands and a negative exponent this returns a float, so POWER(2, -1)
            // gives 0.5, whereas SQL Server keeps the first argument's integer type and gives 0.
            return a[0] is long && a[1] is long && L(a[1]) >= 0 ? (object)(long)r : r;
        });
        F("t_floor", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Floor(D(a[0])));
        F("t_ceiling", a => a[0] == null ? null : a[0] is long ? a[0] : Math.Ceiling(D(a[0])));
        F("t_math", a =>
        {
            if (a[1] == null) return null;
            var x = D(a[1]);
            return (string)a[0] switch
            {
                "SQRT" => Math.Sqrt(x), "EXP" => Math.Exp(x), "LOG" => a.Length > 2 && a[2] != null ? Math.Log(x, D(a[2])) : Math.Log(x), "LOG10" => Math.Log10(x),
                "SQUARE" => x * x, "SIN" => Math.Sin(x), "COS" => Math.Cos(x), "TAN" => Math.Tan(x), "ATAN" => Math.Atan(x), "ASIN" => Math.Asin(x), _ => Math.Acos(x),
            };
        });
        F("t_newid", a => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        F("t_objid", a => a[0] == null ? null : (object)(long)Session.ObjHash(Conv.Str(a[0])));
        F("t_basetype", a => SqlType.Parse(Conv.Str(a[0]))?.Name);
    }

    static long L(object v) => v switch { long l => l, double d => (long)Math.Truncate(d), string s => (long)decimal.Parse(s.Trim(), NumberStyles.Float, Inv), _ => 0 };
    static double D(object v) => v switch { long l => l, double d => d, string s => double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var x) ? x : throw new SqlErr(8114, $"Error converting data type nvarchar to float."), _ => 0 };
    static string Right(string s, long n) => n < 0 ? throw new SqlErr(536, "Invalid length parameter passed to the right function.") : n >= s.Length ? s : s[^(int)n..];

    /// <summary>
    /// Only names starting with pt or de change anything here, and always to comma decimals, dot
    /// grouping and an R$ currency symbol over invariant patterns. SQL Server's FORMAT uses the
    /// full .NET culture named, so de-DE shows a euro sign, and other cultures such as fr-FR keep
    /// their own separators instead of falling back to invariant.
    /// </summary>
    static CultureInfo Culture(string name)
    {
        if (string.IsNullOrEmpty(name) || name.StartsWith("en", StringComparison.OrdinalIgnoreCase)) return Inv;
        var ci = (CultureInfo)Inv.Clone();
        if (name.StartsWith("pt", StringComparison.OrdinalIgnoreCase) || name.StartsWith("de", StringComparison.OrdinalIgnoreCase))
        {
            ci.NumberFormat.NumberDecimalSeparator = ci.NumberFormat.CurrencyDecimalSeparator = ci.NumberFormat.PercentDecimalSeparator = ",";
            ci.NumberFormat.NumberGroupSeparator = ci.NumberFormat.CurrencyGroupSeparator = ci.NumberFormat.PercentGroupSeparator = ".";
            ci.NumberFormat.CurrencySymbol = "R$";
            ci.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
        }
        return ci;
    }

    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond", "isowk" or "isoww" or "iso_week" => "iso_week",
        var x => x,
    };

    static long DatePart(string p, DateTime d) => Part(p) switch
    {
        "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond, "iso_week" => ISOWeek.GetWeekOfYear(d),
        var x => throw new SqlErr(155, $"'{x}' is not a recognized datepart option."),
    };

    static Regex LikeRegex(string pattern, bool search)
    {
        var sb = new StringBuilder(search ? "" : "^");
        for (int i = 0; i < pattern.Length; i++)
        {
            char ch = pattern[i];
            if (ch == '%') sb.Append(".*");
            else if (ch == '_') sb.Append('.');
            else if (ch == '[')
            {
                int j = pattern.IndexOf(']', i + 1);
                if (j < 0) { sb.Append("\\["); continue; }
                var set = pattern[(i + 1)..j];
                sb.Append('[').Append(set.StartsWith('^') ? "^" + Regex.Escape(set[1..]).Replace("\\-", "-") : Regex.Escape(set).Replace("\\-", "-")).Append(']');
                i = j;
            }
            else sb.Append(Regex.Escape(ch.ToString()));
        }
        if (!search) sb.Append('$');
        return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }

    // CAST / CONVERT: a[0] value, a[1] target declaration, a[2] style, a[3] source declaration.
    static object Cv(object[] a, bool tryMode)
    {
        try { return Cv(a); }
        catch (Exception) when (tryMode) { return null; }
    }

    static object Cv(object[] a)
    {
        var v = a[0];
        if (v == null) return null;
        var t = SqlType.Parse((string)a[1]);
        int style = a.Length > 2 && a[2] != null ? (int)L(a[2]) : 0;
        var src = a.Length > 3 ? SqlType.Parse(a[3] as string) : null;
        switch (t.Cat)
        {
            case Cat.Int:
                {
                    long x = v is string s ? (long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var l) ? l : throw new SqlErr(245, $"Conversion failed when converting the varchar value '{s}' to data type {t.Name}."))
                            : v is byte[] ? throw new SqlErr(529, "Explicit conversion from varbinary to int is not supported.") : L(v);
                    Conv.ToClr(t, x);
                    return x;
                }
            case Cat.Bit:
                if (v is string bs) { bs = bs.Trim(); return bs.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1L : bs.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0L : L(bs) != 0 ? 1L : 0L; }
                return D(v) != 0 ? 1L : 0L;
            case Cat.Dec: case Cat.Money:
                {
                    decimal m = v switch { long l => l, double d => (decimal)d, string s => decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var x) ? x : throw new SqlErr(8114, "Error converting data type varchar to numeric."), _ => 0m };
                    m = Math.Round(m, Math.Min(t.Cat == Cat.Money ? 4 : t.Scale, 28), MidpointRounding.AwayFromZero);
                    if (t.Cat == Cat.Dec && Math.Abs(m) >= (decimal)Math.Pow(10, Math.Min(28, t.Prec - t.Scale))) throw new SqlErr(8115, "Arithmetic overflow error converting varchar to data type numeric.");
                    return m == decimal.Truncate(m) ? (object)(long)m : (double)m;
                }
            case Cat.Float: return D(v);
            case Cat.Date:
                {
                    var d = Conv.ParseDate(v, style).Value;
                    if (t.Name == "date") d = d.Date;
                    if (t.Name == "smalldatetime") d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);
                    return Conv.Canon(Conv.InRange(d, t, src));
                }
            case Cat.Time: return (v is string ts && TimeSpan.TryParse(ts, Inv, out var tv) ? tv : Conv.ParseDate(v).Value.TimeOfDay).ToString(@"hh\:mm\:ss\.fffffff", Inv);
            case Cat.Guid: return Conv.ToClr(t, v).ToString().ToUpperInvariant();
            case Cat.Bin:
                {
                    // Any integer becomes eight big-endian bytes here, where SQL Server gives four
                    // for an int. The length cut below keeps the leading bytes, while SQL Server
                    // pads or cuts numeric sources on the left.
                    byte[] b = v switch { byte[] x => x, string s => src?.Name is "varchar" or "char" or "text" ? Encoding.Latin1.GetBytes(s) : Encoding.Unicode.GetBytes(s), long l => BitConverter.GetBytes(t.Len is > 0 and < 8 ? l : l).Reverse().ToArray(), _ => BitConverter.GetBytes(D(v)).Reverse().ToArray() };
                    return t.Len > 0 && b.Length > t.Len ? b[..t.Len] : b;
                }
            default:
                {
                    string s;
                    if (v is byte[] bb) s = style is 1 or 2 ? (style == 1 ? "0x" : "") + Convert.ToHexString(bb) : t.Name.StartsWith('n') ? Encoding.Unicode.GetString(bb) : Encoding.Latin1.GetString(bb);
                    else if (src?.Cat == Cat.Date) s = DateToString(Conv.ParseDate(v).Value, style, src.Name);
                    else if (src?.Cat == Cat.Dec && v is long or double) s = ((decimal)D(v)).ToString("F" + src.Scale, Inv);
                    else if (src?.Cat == Cat.Money && v is long or double) s = ((decimal)D(v)).ToString(style == 1 ? "#,0.00" : "F2", Inv);
                    else if (src?.Cat == Cat.Float && v is double fd) s = fd.ToString("G6", Inv).Replace("E+0", "e+00").Replace("E-0", "e-00");
                    else if (src?.Cat == Cat.Guid) s = Conv.Str(v).ToUpperInvariant();
                    else s = Conv.Str(v);
                    if (t.Len > 0 && s.Length > t.Len)
                    {
                        // An integer too long for char or varchar raises 8115 here, where SQL
                        // Server returns '*'. For nchar or nvarchar it is cut short here, where
                        // SQL Server raises the error.
                        if (v is long or double && t.Name is "varchar" or "char") throw new SqlErr(8115, $"Arithmetic overflow error converting expression to data type {t.Name}.");
                        s = s[..t.Len];
                    }
                    return t.Name is "char" or "nchar" && t.Len > 0 ? s.PadRight(t.Len) : s;
                }
        }
    }

    static string DateToString(DateTime d, int style, string srcName)
    {
        string f = style switch
        {
            1 => "MM/dd/yy", 101 => "MM/dd/yyyy", 2 => "yy.MM.dd", 102 => "yyyy.MM.dd", 3 => "dd/MM/yy", 103 => "dd/MM/yyyy", 4 => "dd.MM.yy", 104 => "dd.MM.yyyy",
            5 => "dd-MM-yy", 105 => "dd-MM-yyyy", 6 => "dd MMM yy", 106 => "dd MMM yyyy", 7 => "MMM dd, yy", 107 => "MMM dd, yyyy", 8 or 108 or 24 => "HH:mm:ss",
            10 => "MM-dd-yy", 110 => "MM-dd-yyyy", 11 => "yy/MM/dd", 111 => "yyyy/MM/dd", 12 => "yyMMdd", 112 => "yyyyMMdd", 13 or 113 => "dd MMM yyyy HH:mm:ss:fff",
            14 or 114 => "HH:mm:ss:fff", 20 or 120 => "yyyy-MM-dd HH:mm:ss", 21 or 121 or 25 => "yyyy-MM-dd HH:mm:ss.fff", 23 => "yyyy-MM-dd", 126 or 127 => "yyyy-MM-ddTHH:mm:ss.fff",
            _ => null,
        };
        if (f != null) return d.ToString(f, Inv);
        if (srcName == "date") return d.ToString("yyyy-MM-dd", Inv);
        if (srcName == "datetime2") return d.ToString("yyyy-MM-dd HH:mm:ss.fffffff", Inv);
        return d.ToString("MMM ", Inv) + d.Day.ToString(Inv).PadLeft(2) + d.ToString(" yyyy ", Inv) + d.ToString("h:mmtt", Inv).PadLeft(7);
    }
}
