// Stand-in for System.Data.OleDb with the Jet engine (Windows-only; Jet cannot be had here), over SQLite
// (Microsoft.Data.Sqlite). It holds only the members that ExternalSynchronisers/FreeStepSynchroniser.cs and
// SigmaRS/SigmaConnection.cs call.
// - Database: the connection string's "Data Source", with '\' turned into '/'. An Access file
//   (…\DBase\Archivio.mdb) is a SQLite file at that same path. It must exist, as Jet requires.
//   A Paradox folder (Data Source ending in '\' or '/') is the SQLite file "paradox.db" inside that
//   folder, which holds the tables Patient and Examen. It is created if missing; the folder must
//   exist. Other keywords (Provider, Extended Properties, Persist Security Info, Jet OLEDB:…) are
//   ignored. Connections are not pooled, so closing one closes the file.
// - Parameters bind by position, as in OLE DB. The Nth `@name` marker in the SQL text takes the
//   Nth parameter added, whatever its name. A name written twice counts as two markers. Extra
//   parameters are ignored. A parameter whose Value is null (not DBNull) fails as it does with Jet.
// - Dates: a DateTime is stored as text "yyyy-MM-dd HH:mm:ss". Text that looks like a date (d/M/yyyy with an
//   optional time), whether a string parameter or a '…' literal in the SQL, is converted the way Jet
//   converts text sent to a date column: with the regional settings, here CultureInfo.CurrentCulture.
//   So a date can be compared with a DateTime parameter and is read back as a DateTime.
// - Reading: rows are read in full when the command runs. Values come back with Jet's types: an
//   integer as Int32 (Jet has no 64-bit integer), a real as Double, text as String, NULL as
//   DBNull.Value. A text value in a column declared with DATE or TIME in its type is read as a
//   DateTime. Names match without regard to case.
// - Jet SQL: LEN(x) and UCASE(x) are C# functions registered on the connection. UCASE is Unicode-aware,
//   like the C# ToUpper the callers compare it with. Bracketed names and the rest run on SQLite as written.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            var keys = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string source = (keys.TryGetValue("Data Source", out object ds) ? ds.ToString() : "").Replace('\\', '/');
            bool paradox = source.EndsWith("/");
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = paradox ? Path.Combine(source, "paradox.db") : source,
                Mode = paradox ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite,
                Pooling = false
            }.ToString());
            Inner.CreateFunction("LEN", (object v) => v == null || v is DBNull ? null : (object)Convert.ToString(v, CultureInfo.InvariantCulture).Length);
            Inner.CreateFunction("UCASE", (object v) => v is string s ? s.ToUpper() : v);
        }

        public ConnectionState State => Inner.State;

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter value)
        {
            Items.Add(value);
            return value;
        }

        public OleDbParameter AddWithValue(string parameterName, object value) => Add(new OleDbParameter(parameterName, value));

        public void Clear() => Items.Clear();
    }

    public class OleDbCommand : IDisposable
    {
        readonly string text;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            text = cmdText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (var c = Build())
                return c.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            using (var c = Build())
            using (var r = c.ExecuteReader())
                return new OleDbDataReader(r);
        }

        public object ExecuteScalar()
        {
            var r = ExecuteReader();
            return r.Read() ? r[0] : null;
        }

        public void Dispose() { }

        // Rewrites each `@name` marker outside '…' and […] as @p0, @p1 … in order and binds the
        // parameters by position. A date-like '…' literal is turned into the fixed date format.
        SqliteCommand Build()
        {
            var sql = new StringBuilder();
            int markers = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '\'')
                {
                    int j = i + 1;
                    var lit = new StringBuilder();
                    for (; j < text.Length; j++)
                    {
                        if (text[j] != '\'') lit.Append(text[j]);
                        else break;
                    }
                    sql.Append('\'').Append(Jet.ToStored(lit.ToString()).ToString().Replace("'", "''")).Append('\'');
                    i = j;
                }
                else if (ch == '[')
                {
                    int j = text.IndexOf(']', i);
                    sql.Append(text, i, j - i + 1);
                    i = j;
                }
                else if (ch == '@' && i + 1 < text.Length && char.IsLetter(text[i + 1]))
                {
                    while (i + 1 < text.Length && (char.IsLetterOrDigit(text[i + 1]) || text[i + 1] == '_')) i++;
                    sql.Append("@p").Append(markers++);
                }
                else
                    sql.Append(ch);
            }
            var cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = sql.ToString();
            for (int n = 0; n < markers; n++)
            {
                var p = Parameters.Items[n];
                if (p.Value == null)
                    throw new InvalidOperationException("Parameter " + p.ParameterName + " has no default value.");
                cmd.Parameters.AddWithValue("@p" + n, Jet.ToStored(p.Value));
            }
            return cmd;
        }
    }

    public class OleDbDataReader : IDisposable
    {
        readonly string[] names;
        readonly List<object[]> rows = new List<object[]>();
        int position = -1;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            names = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
                names[i] = reader.GetName(i);
            bool[] dates = null;
            while (reader.Read())
            {
                if (dates == null)
                {
                    dates = new bool[names.Length];
                    for (int i = 0; i < names.Length; i++)
                    {
                        string type = reader.GetDataTypeName(i).ToUpperInvariant();
                        dates[i] = type.Contains("DATE") || type.Contains("TIME");
                    }
                }
                var row = new object[names.Length];
                for (int i = 0; i < row.Length; i++)
                    row[i] = Jet.FromStored(reader.GetValue(i), dates[i]);
                rows.Add(row);
            }
        }

        public bool Read() => ++position < rows.Count;

        // The rows were read in full when the command ran, so nothing stays open.
        public void Dispose() { }

        public object this[int ordinal] => rows[position][ordinal];

        public object this[string name]
        {
            get
            {
                int i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                return rows[position][i];
            }
        }
    }

    // Value conversions between Jet's types and what the SQLite file stores.
    static class Jet
    {
        const string Format = "yyyy-MM-dd HH:mm:ss";
        static readonly Regex DateLike = new Regex(@"^\s*\d{1,2}[/.-]\d{1,2}[/.-]\d{1,4}(\s+\d{1,2}:\d{2}(:\d{2})?(\s*[AaPp]\.?[Mm]\.?)?)?\s*$");
        static readonly string[] Fixed = { Format, "yyyy-MM-dd" };

        internal static object ToStored(object value)
        {
            switch (value)
            {
                case DateTime d: return d.ToString(Format, CultureInfo.InvariantCulture);
                case string s when DateLike.IsMatch(s) && TryDate(s, out DateTime d): return d.ToString(Format, CultureInfo.InvariantCulture);
                default: return value;
            }
        }

        internal static object FromStored(object value, bool dateColumn)
        {
            if (value is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
            if (dateColumn && value is string s && TryDate(s, out DateTime d)) return d;
            return value;
        }

        static bool TryDate(string s, out DateTime d) =>
            DateTime.TryParseExact(s, Fixed, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
            || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d);
    }
}
