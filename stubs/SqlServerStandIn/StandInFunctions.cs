// Stand-in for SQL Server (no SQL Server can run here): the T-SQL functions that the SQL calls and SQLite
// lacks (GETDATE, SYSDATETIME, DATEADD by minutes, DATEDIFF in years, LEN, ROUND, CAST to a date type),
// made in C# on each SQLite connection. Dates travel as text in TSqlTranslator.DateFormat.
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
            // the SQL adds only minutes and counts only years (SQL Server counts the year boundaries crossed)
            F("dateadd", a => Str(a[0]) == "minute" ? Fmt(Date(a[2]).AddMinutes(System.Convert.ToInt64(a[1], Inv))) : throw new NotSupportedException("DATEADD " + a[0]));
            F("datediff", a => Str(a[0]) == "year" ? (long)(Date(a[2]).Year - Date(a[1]).Year) : throw new NotSupportedException("DATEDIFF " + a[0]));
            F("len", a => (long)Str(a[0]).TrimEnd(' ').Length);
            F("round", a => Round(System.Convert.ToDouble(a[0], Inv), a.Length > 1 ? System.Convert.ToInt32(a[1], Inv) : 0, a.Length > 2 && System.Convert.ToInt64(a[2], Inv) != 0));
            F("tsql_cast", a => ConvertTo(Str(a[1]), a[0]));
        }

        static string Fmt(DateTime d) => d.ToString(TSqlTranslator.DateFormat, Inv);
        static string Str(object o) => o is byte[] ? null : System.Convert.ToString(o, Inv);
        static object ConvertTo(string type, object v) => TSqlConvert(type.Split('(')[0].Trim().ToLowerInvariant(), v);

        static DateTime Date(object o) => DateTime.Parse(TSqlTranslator.FormatDateLiteral((string)o), Inv);

        static double Round(double x, int digits, bool truncate)
        {
            double f = Math.Pow(10, digits);
            return truncate ? Math.Truncate(x * f) / f : Math.Round(x * f, MidpointRounding.AwayFromZero) / f;
        }

        static object TSqlConvert(string type, object v)
        {
            var d = Date(v);
            return Fmt(type == "date" ? d.Date : d);
        }
    }
}
