// Stand-in for Microsoft SQL Server: T-SQL built-in functions registered on SQLite connections
// (dates, CONVERT to text, ROUND/FLOOR/CEILING, CHARINDEX, ...) and value conversions.
using System.Globalization;
using Microsoft.Data.Sqlite;

/// <summary>
/// Registers T-SQL built-in functions, under tsql_ names, on each SQLite connection that
/// Session.Open opens. It also converts values between SQL Server types and the forms stored in
/// SQLite (datetimes as text, decimals as numbers). The engine calls Coerce, Str and Num when it
/// assigns variables and procedure parameters.
/// </summary>
static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly string[] DateFormats = {
        "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss",
        "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy/M/d H:mm:ss", "yyyy/M/d", "yyyy.MM.dd", "HH:mm:ss" };

    /// <summary>Stored form of a datetime, rounded to SQL Server's 1/300 s so that values survive a round trip through the client.</summary>
    public static string FmtDt(DateTime d) => Tick300(d).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
    public static DateTime Tick300(DateTime d) =>
        d.Date.AddTicks((long)Math.Round(Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond) * TimeSpan.TicksPerSecond / 300.0));
    public static string FmtDate(DateTime d) => d.ToString("yyyy-MM-dd 00:00:00.000", Inv);

    public static bool TryDate(object v, out DateTime d)
    {
        d = default;
        switch (v)
        {
            case DateTime dt: d = dt; return true;
            case string s:
                s = s.Trim();
                return DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out d)
                    || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d);
            case long or double:
                d = new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(v)); return true;
        }
        return false;
    }

    static object Dt(object v) => TryDate(v, out var d) ? FmtDt(d) : null;

    public static string Str(object v) => v switch
    {
        null or DBNull => null,
        double d => d.ToString("G15", Inv),
        decimal m => m.ToString(Inv),
        DateTime d => FmtDt(d),
        byte[] b => System.Text.Encoding.Unicode.GetString(b),
        _ => System.Convert.ToString(v, Inv)
    };

    public static decimal Num(object v) => v switch
    {
        null or DBNull => 0m,
        string s => decimal.Parse(s.Trim(), NumberStyles.Float, Inv),
        double d => (decimal)d,
        bool b => b ? 1 : 0,
        _ => System.Convert.ToDecimal(v, Inv)
    };

    static decimal? NumOrNull(object v) => v is null or DBNull ? null : Num(v);

    /// <summary>Converts a value to what a variable or column of type t holds (decimal, long, double, string).</summary>
    public static object Coerce(object v, TType t)
    {
        if (v is null or DBNull || t == null) return v ?? DBNull.Value;
        // Strings other than "1", "true", "True" or "TRUE" become 0. So '2' gives 0 where SQL
        // Server gives 1, and non-numeric text gives 0 where SQL Server raises a conversion error.
        if (t.N == "bit") return v is string s0 ? (s0.Trim() is "1" or "true" or "True" or "TRUE" ? 1L : 0L) : Num(v) != 0 ? 1L : 0L;
        // A string such as '1.5' is truncated to 1, whereas SQL Server's conversion of that text
        // to int raises an error.
        if (t.IsInt) return v is string s1 ? (long)decimal.Truncate(decimal.Parse(s1.Trim(), NumberStyles.Float, Inv)) : (long)decimal.Truncate(Num(v));
        if (t.IsDec) return Math.Round(Num(v), t.S, MidpointRounding.AwayFromZero);
        if (t.IsFloat) return (double)Num(v);
        if (t.IsDate) return TryDate(v, out var d) ? (t.N == "date" ? FmtDate(d) : FmtDt(d)) : throw new SqlErr("Conversion failed when converting date and/or time from character string.", 241);
        if (t.IsStr) { var s = Str(v); return t.Len > 0 && s.Length > t.Len ? s[..t.Len] : s; }
        return v;
    }

    /// <summary>Type of a result column whose type could not be inferred, from its values.</summary>
    public static TType Guess(List<object[]> rows, int i)
    {
        bool anyDouble = false, big = false;
        foreach (var r in rows)
            switch (r[i])
            {
                case string: return TType.Str();
                case byte[]: return TType.Make("varbinary", 8000);
                case long l: big |= l > int.MaxValue || l < int.MinValue; break;
                case double: anyDouble = true; break;
            }
        return anyDouble ? TType.Make("float") : big ? TType.Make("bigint") : TType.Int;
    }

    static string Unit(string p) => p switch
    {
        "year" or "yy" or "yyyy" => "year", "quarter" or "qq" or "q" => "quarter", "month" or "mm" or "m" => "month",
        "dayofyear" or "dy" or "y" => "dayofyear", "day" or "dd" or "d" => "day", "week" or "wk" or "ww" => "week",
        "weekday" or "dw" or "w" => "weekday", "hour" or "hh" => "hour", "minute" or "mi" or "n" => "minute",
        "second" or "ss" or "s" => "second", "millisecond" or "ms" => "millisecond",
        _ => throw new SqlErr($"'{p}' is not a recognized datepart option.", 155)
    };

    static object DateAdd(string part, object n, object v)
    {
        if (n is null or DBNull || !TryDate(v, out var d)) return null;
        var k = (int)decimal.Truncate(Num(n));
        d = Unit(part) switch
        {
            "year" => d.AddYears(k), "quarter" => d.AddMonths(3 * k), "month" => d.AddMonths(k), "week" => d.AddDays(7 * k),
            "hour" => d.AddHours(k), "minute" => d.AddMinutes(k), "second" => d.AddSeconds(k), "millisecond" => d.AddMilliseconds(k),
            _ => d.AddDays(k)
        };
        return FmtDt(d);
    }

    static object DateDiff(string part, object a, object b)
    {
        if (!TryDate(a, out var x) || !TryDate(b, out var y)) return null;
        long Floor(DateTime d, long ticks) => d.Ticks / ticks;
        return Unit(part) switch
        {
            "year" => y.Year - x.Year,
            "quarter" => (y.Year * 4 + (y.Month - 1) / 3) - (x.Year * 4 + (x.Month - 1) / 3),
            "month" => (y.Year * 12 + y.Month) - (x.Year * 12 + x.Month),
            "week" => (long)(y.Date.AddDays(-(int)y.DayOfWeek) - x.Date.AddDays(-(int)x.DayOfWeek)).TotalDays / 7,
            "hour" => Floor(y, TimeSpan.TicksPerHour) - Floor(x, TimeSpan.TicksPerHour),
            "minute" => Floor(y, TimeSpan.TicksPerMinute) - Floor(x, TimeSpan.TicksPerMinute),
            "second" => Floor(y, TimeSpan.TicksPerSecond) - Floor(x, TimeSpan.TicksPerSecond),
            "millisecond" => Floor(y, TimeSpan.TicksPerMillisecond) - Floor(x, TimeSpan.TicksPerMillisecond),
            _ => (long)(y.Date - x.Date).TotalDays
        };
    }

    static object DatePart(string part, object v)
    {
        if (!TryDate(v, out var d)) return null;
        return Unit(part) switch
        {
            "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear,
            "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
            "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond, _ => d.Day
        };
    }

    /// <summary>CONVERT(varchar(len), v, style); srcType is the SQL Server type of v when known.</summary>
    static object ToText(object v, string srcType, long scale, long style, long len)
    {
        if (v is null or DBNull) return null;
        string s;
        var st = TType.Make(srcType == "" ? "nvarchar" : srcType);
        if (st.IsDate && TryDate(v, out var d))
            s = style switch
            {
                20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv), 21 or 121 or 25 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
                23 => d.ToString("yyyy-MM-dd", Inv), 112 => d.ToString("yyyyMMdd", Inv), 12 => d.ToString("yyMMdd", Inv),
                8 or 108 or 24 => d.ToString("HH:mm:ss", Inv), 114 => d.ToString("HH:mm:ss:fff", Inv),
                111 => d.ToString("yyyy/MM/dd", Inv), 11 => d.ToString("yy/MM/dd", Inv), 102 => d.ToString("yyyy.MM.dd", Inv),
                101 => d.ToString("MM/dd/yyyy", Inv), 1 => d.ToString("MM/dd/yy", Inv), 103 => d.ToString("dd/MM/yyyy", Inv),
                104 => d.ToString("dd.MM.yyyy", Inv), 105 => d.ToString("dd-MM-yyyy", Inv), 110 => d.ToString("MM-dd-yyyy", Inv),
                126 or 127 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
                _ => d.ToString("MMM ", Inv) + d.Day.ToString(Inv).PadLeft(2) + d.ToString(" yyyy h:mmtt", Inv)
            };
        else if ((st.IsDec || st.N == "money") && v is long or double) s = Num(v).ToString("F" + (st.N is "money" or "smallmoney" ? 2 : scale), Inv);
        else s = Str(v);
        return len > 0 && s.Length > len ? s[..(int)len] : s;
    }

    static object Round(object v, object n)
    {
        if (v is null or DBNull) return null;
        int k = (int)Num(n);
        var m = Num(v);
        if (k >= 0) m = Math.Round(m, Math.Min(k, 28), MidpointRounding.AwayFromZero);
        else { var f = (decimal)Math.Pow(10, -k); m = Math.Round(m / f, MidpointRounding.AwayFromZero) * f; }
        return v is long ? (object)(long)m : (double)m;
    }

    static object FloorCeil(object v, bool ceil)
    {
        if (v is null or DBNull) return null;
        if (v is long) return v;
        var m = Num(v);
        m = ceil ? Math.Ceiling(m) : Math.Floor(m);
        return v is double ? (double)m : (object)(long)m;
    }

    public static void Register(SqliteConnection db)
    {
        db.CreateFunction("tsql_getdate", () => FmtDt(DateTime.Now), false);
        db.CreateFunction("tsql_getutcdate", () => FmtDt(DateTime.UtcNow), false);
        db.CreateFunction("tsql_newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        db.CreateFunction<object, object>("tsql_dt", Dt, true);
        db.CreateFunction<object, object>("tsql_date", v => TryDate(v, out var d) ? FmtDate(d) : null, true);
        db.CreateFunction<string, object, object, object>("tsql_dateadd", DateAdd, true);
        db.CreateFunction<string, object, object, object>("tsql_datediff", DateDiff, true);
        db.CreateFunction<string, object, object>("tsql_datepart", DatePart, true);
        db.CreateFunction<object, string, long, long, long, object>("tsql_str", ToText, true);
        db.CreateFunction<object, object, object>("tsql_round", Round, true);
        db.CreateFunction<object, object>("tsql_floor", v => FloorCeil(v, false), true);
        db.CreateFunction<object, object>("tsql_ceiling", v => FloorCeil(v, true), true);
        // Always returns a float, whereas SQL Server's POWER returns the type of its first
        // argument, so POWER(2, 3) is the int 8 there.
        db.CreateFunction<object, object, object>("tsql_power", (a, b) => a is null or DBNull || b is null or DBNull ? null : Math.Pow((double)Num(a), (double)Num(b)), true);
        db.CreateFunction<object, object, object>("tsql_charindex", (f, s) => CharIndex(f, s, 1L), true);
        db.CreateFunction<object, object, object, object>("tsql_charindex", CharIndex, true);
        db.CreateFunction<object, object, object>("tsql_replicate", (s, n) => s is null or DBNull || n is null or DBNull ? null : string.Concat(Enumerable.Repeat(Str(s), Math.Max(0, (int)Num(n)))), true);
        db.CreateFunction<object, object>("tsql_reverse", s => s is null or DBNull ? null : new string(Str(s).Reverse().ToArray()), true);
        // Only text that decimal parsing accepts counts as numeric. A currency sign such as '$',
        // which SQL Server's ISNUMERIC accepts, gives 0 here.
        db.CreateFunction<object, long>("tsql_isnumeric", v => v is long or double || v is string s && decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out _) ? 1 : 0, true);
    }

    static object CharIndex(object find, object s, object start)
    {
        if (find is null or DBNull || s is null or DBNull) return null;
        var st = Math.Max(1, (int)Num(start ?? 1L));
        var str = Str(s);
        if (st > str.Length + 1) return 0L;
        return (long)(str.IndexOf(Str(find), st - 1, StringComparison.OrdinalIgnoreCase) + 1);
    }
}
