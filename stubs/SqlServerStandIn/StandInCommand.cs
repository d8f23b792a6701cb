// Stand-in for SQL Server (no SQL Server can run here): a DbCommand that accepts T-SQL and any
// DbParameter (SqlParameter included), converts the parameter values to what SQLite stores, translates
// the text and runs it on the connection's SQLite database.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        readonly ParameterList parameters = new ParameterList();

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        /// <summary>
        /// CommandType is stored but never read, so StoredProcedure runs CommandText as plain SQL,
        /// unlike SqlCommand, which calls the named procedure.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Cancel and Prepare do nothing in this stub; SqlCommand sends a cancel request or
        /// prepares the statement on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        /// <summary>
        /// CreateParameter gives a SqliteParameter here, where SqlCommand gives a SqlParameter.
        /// </summary>
        protected override DbParameter CreateDbParameter() => new SqliteParameter();

        public override int ExecuteNonQuery()
        {
            using (var c = Build(out var statements))
            {
                c.CommandText = string.Join(";\n", statements);
                return c.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// ExecuteScalar always throws in this stub, unlike SqlCommand, which returns the first
        /// column of the first row.
        /// </summary>
        public override object ExecuteScalar() => throw new NotSupportedException();

        // a batch runs its statements in turn; the reader is that of the last one (EF's UPDATE/INSERT ... SELECT of computed columns)
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var c = Build(out var statements);
            for (int i = 0; i < statements.Count - 1; i++) { c.CommandText = statements[i]; c.ExecuteNonQuery(); }
            c.CommandText = statements[statements.Count - 1];
            return new StandInDataReader(c.ExecuteReader(behavior), c);
        }

        SqliteCommand Build(out List<string> statements)
        {
            var connection = (StandInConnection)Connection ?? throw new InvalidOperationException("The command has no connection.");
            var c = connection.Inner.CreateCommand();
            c.Transaction = connection.CurrentTransaction?.Inner;
            c.CommandTimeout = CommandTimeout;
            var textParameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DbParameter p in parameters)
            {
                string name = p.ParameterName.TrimStart('@', ':', '$');
                var value = ToSqlite(p.Value);
                if (value is string) textParameters.Add(name);
                c.Parameters.AddWithValue("@" + name, value);
            }
            statements = TSqlTranslator.TranslateAll(CommandText, connection.TextColumns, textParameters);
            return c;
        }

        /// <summary>The value SQLite stores for a CLR value: dates as text in one sortable format, bool as 0/1,
        /// decimal as REAL (read back exactly through its 15-digit text form).</summary>
        internal static object ToSqlite(object v)
        {
            switch (v)
            {
                case DateTime d: return d.ToString(TSqlTranslator.DateFormat, CultureInfo.InvariantCulture);
                case bool b: return b ? 1L : 0L;
                case decimal m: return (double)m;
                default: return v;
            }
        }

        sealed class ParameterList : DbParameterCollection
        {
            readonly List<DbParameter> list = new List<DbParameter>();

            /// <summary>
            /// Count, Contains, IndexOf, the indexers, Insert and Remove all throw in this stub,
            /// while SqlParameterCollection supports every one of them.
            /// </summary>
            public override int Count => throw new NotSupportedException();
            public override object SyncRoot => throw new NotSupportedException();
            public override int Add(object value) { list.Add((DbParameter)value); return list.Count - 1; }
            public override void AddRange(Array values) { foreach (var v in values) Add(v); }
            public override void Clear() => list.Clear();
            public override bool Contains(object value) => throw new NotSupportedException();
            public override bool Contains(string value) => throw new NotSupportedException();
            public override void CopyTo(Array array, int index) => throw new NotSupportedException();
            public override IEnumerator GetEnumerator() => list.GetEnumerator();
            public override int IndexOf(object value) => throw new NotSupportedException();
            public override int IndexOf(string name) => throw new NotSupportedException();
            public override void Insert(int index, object value) => throw new NotSupportedException();
            public override void Remove(object value) => throw new NotSupportedException();
            public override void RemoveAt(int index) => throw new NotSupportedException();
            public override void RemoveAt(string name) => throw new NotSupportedException();
            protected override DbParameter GetParameter(int index) => throw new NotSupportedException();
            protected override DbParameter GetParameter(string name) => throw new NotSupportedException();
            protected override void SetParameter(int index, DbParameter value) => throw new NotSupportedException();
            protected override void SetParameter(string name, DbParameter value) => throw new NotSupportedException();
        }
    }
}
