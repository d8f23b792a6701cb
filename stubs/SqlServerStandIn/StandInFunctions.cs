// Stand-in for SQL Server (no SQL Server can run here): T-SQL functions that SQLite lacks (GETDATE,
// DATEADD, DATEDIFF, DATEPART, LEN, CHARINDEX, CONVERT ...), made in C# on each SQLite connection.
// Dates travel as text in TSqlTranslator.DateFormat.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class StandInFunctions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Register(SqliteConnection c)
        {
            // every one of them gives NULL for a NULL argument, as in T-SQL
            void F(string name, Func<object[], object> f, bool deterministic = true) =>
                c.CreateFunction(name, (object[] a) => a.Any(x => x == null || x is DBNull) ? null : f(a), deterministic);

            F("getdate", a => Fmt(DateTime.Now), false);
            F("sysdatetime", a => Fmt(DateTime.Now), false);
            F("getutcdate", a => Fmt(DateTime.UtcNow), false);
            F("sysutcdatetime", a => Fmt(DateTime.UtcNow), false);
            F("newid", a => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            F("dateadd", a => Fmt(DateAdd(Part(a[0]), System.Convert.ToInt64(a[1], Inv), Date(a[2]))));
            F("datediff", a => DateDiff(Part(a[0]), Date(a[1]), Date(a[2])));
            F("datepart", a => DatePart(Part(a[0]), Date(a[1])));
            F("datename", a => Part(a[0]) == "month" ? Date(a[1]).ToString("MMMM", Inv) : Part(a[0]) == "weekday" ? Date(a[1]).DayOfWeek.ToString() : DatePart(Part(a[0]), Date(a[1])).ToString(Inv));
            F("year", a => (long)Date(a[0]).Year);
            F("month", a => (long)Date(a[0]).Month);
            F("day", a => (long)Date(a[0]).Day);
            F("len", a => (long)Str(a[0]).TrimEnd(' ').Length);
            F("datalength", a => a[0] is byte[] b ? b.Length : a[0] is string s ? 2L * s.Length : 8L);
            F("charindex", a => (long)Str(a[1]).IndexOf(Str(a[0]), a.Length > 2 ? Math.Max(0, System.Convert.ToInt32(a[2], Inv) - 1) : 0, StringComparison.OrdinalIgnoreCase) + 1);
            F("tsql_left", a => Str(a[0]).Substring(0, Math.Min(Str(a[0]).Length, Math.Max(0, System.Convert.ToInt32(a[1], Inv)))));
            F("tsql_right", a => Str(a[0]).Substring(Str(a[0]).Length - Math.Min(Str(a[0]).Length, Math.Max(0, System.Convert.ToInt32(a[1], Inv)))));
            F("reverse", a => new string(Str(a[0]).Reverse().ToArray()));
            F("power", a => Math.Pow(Num(a[0]), Num(a[1])));
            F("floor", a => Math.Floor(Num(a[0])));
            F("ceiling", a => Math.Ceiling(Num(a[0])));
            F("round", a => Round(Num(a[0]), a.Length > 1 ? System.Convert.ToInt32(a[1], Inv) : 0, a.Length > 2 && System.Convert.ToInt64(a[2], Inv) != 0));
            F("tsql_cast", a => ConvertTo(Str(a[1]), a[0], null));
            F("tsql_convert", a => ConvertTo(Str(a[0]), a[1], a.Length > 2 ? Str(a[2]) : null));
        }

        static string Fmt(DateTime d) => d.ToString(TSqlTranslator.DateFormat, Inv);
        static string Str(object o) => o is byte[] ? null : System.Convert.ToString(o, Inv);
        static double Num(object o) => System.Convert.ToDouble(o, Inv);
        static object ConvertTo(string type, object v, string style) => TSqlConvert(type.Split('(')[0].Trim().ToLowerInvariant(), v, style);

        static DateTime Date(object o) => o is string s ? DateTime.Parse(TSqlTranslator.FormatDateLiteral(s, null), Inv)
            : new DateTime(1900, 1, 1).AddDays(Num(o)); // SQL Server reads a number as days since 1900-01-01

        static string Part(object o)
        {
            switch (Str(o).ToLowerInvariant())
            {
                case "yy": case "yyyy": return "year";
                case "qq": case "q": return "quarter";
                case "mm": case "m": return "month";
                case "dy": case "y": return "dayofyear";
                case "dd": case "d": return "day";
                case "wk": case "ww": return "week";
                case "dw": case "w": return "weekday";
                case "hh": return "hour";
                case "mi": case "n": return "minute";
                case "ss": case "s": return "second";
                case "ms": return "millisecond";
                default: return Str(o).ToLowerInvariant();
            }
        }

        static DateTime DateAdd(string part, long n, DateTime d)
        {
            switch (part)
            {
                case "year": return d.AddYears((int)n);
                case "quarter": return d.AddMonths(3 * (int)n);
                case "month": return d.AddMonths((int)n);
                case "week": return d.AddDays(7 * n);
                case "hour": return d.AddHours(n);
                case "minute": return d.AddMinutes(n);
                case "second": return d.AddSeconds(n);
                case "millisecond": return d.AddMilliseconds(n);
                default: return d.AddDays(n); // day, dayofyear, weekday
            }
        }

        // SQL Server counts the boundaries crossed between the two dates
        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (part)
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3);
                case "month": return (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month);
                case "week": return ((b.Date.AddDays(-(int)b.DayOfWeek)) - a.Date.AddDays(-(int)a.DayOfWeek)).Days / 7;
                case "hour": return (b.Ticks / TimeSpan.TicksPerHour) - (a.Ticks / TimeSpan.TicksPerHour);
                case "minute": return (b.Ticks / TimeSpan.TicksPerMinute) - (a.Ticks / TimeSpan.TicksPerMinute);
                case "second": return (b.Ticks / TimeSpan.TicksPerSecond) - (a.Ticks / TimeSpan.TicksPerSecond);
                case "millisecond": return (b.Ticks / TimeSpan.TicksPerMillisecond) - (a.Ticks / TimeSpan.TicksPerMillisecond);
                default: return (b.Date - a.Date).Days;
            }
        }

        static long DatePart(string part, DateTime d)
        {
            switch (part)
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "week": return (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1;
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                default: return d.Day;
            }
        }

        static double Round(double x, int digits, bool truncate)
        {
            double f = Math.Pow(10, digits);
            return truncate ? Math.Truncate(x * f) / f : Math.Round(x * f, MidpointRounding.AwayFromZero) / f;
        }

        static object TSqlConvert(string type, object v, string style)
        {
            if (TSqlTranslator.IsDateType(type))
            {
                var d = v is string s ? DateTime.Parse(TSqlTranslator.FormatDateLiteral(s, style), Inv) : Date(v);
                return Fmt(type == "date" ? d.Date : d);
            }
            if (TSqlTranslator.IsTextType(type))
            {
                DateTime d;
                if (style != null && v is string s && DateTime.TryParseExact(s, TSqlTranslator.DateFormat, Inv, DateTimeStyles.None, out d))
                {
                    string f = style == "102" ? "yyyy.MM.dd" : style == "103" ? "dd/MM/yyyy" : style == "104" ? "dd.MM.yyyy" : style == "112" ? "yyyyMMdd"
                        : style == "108" ? "HH:mm:ss" : style == "120" ? "yyyy-MM-dd HH:mm:ss" : style == "126" ? "yyyy-MM-ddTHH:mm:ss.fff" : "yyyy-MM-dd HH:mm:ss.fff";
                    return d.ToString(f, Inv);
                }
                return Str(v);
            }
            switch (type)
            {
                case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                    return v is string t ? (long)double.Parse(t, Inv) : System.Convert.ToInt64(Math.Truncate(Num(v)));
                case "bit": return Num(v) != 0 ? 1L : 0L;
                case "decimal": case "numeric": case "money": case "float": case "real": return Num(v);
                default: return v;
            }
        }
    }
}
