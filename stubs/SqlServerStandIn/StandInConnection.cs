// Stand-in for SQL Server (no SQL Server can run here): a DbConnection that takes a SQL Server style
// connection string ("data source" names the SQLite file; user id, password, initial catalog and the
// rest are accepted and ignored) and wraps a Microsoft.Data.Sqlite connection carrying T-SQL functions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInConnection : DbConnection
    {
        // names of the text columns of each database file, for COLLATE NOCASE on text expressions in ORDER/GROUP BY
        static readonly ConcurrentDictionary<string, HashSet<string>> textColumnsByFile = new ConcurrentDictionary<string, HashSet<string>>();

        readonly SqliteConnection inner = new SqliteConnection();
        string connectionString = "", dataSource = "", database = "";
        internal StandInTransaction CurrentTransaction;

        public StandInConnection()
        {
            inner.StateChange += (sender, e) => OnStateChange(e);
            StandInFunctions.Register(inner);
            // SQL Server's case-insensitive collation: every letter's case ignored, letters ordered as the language orders them
            inner.CreateCollation("NOCASE", (x, y) => string.Compare(x, y, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase));
        }

        public StandInConnection(string connectionString) : this() { ConnectionString = connectionString; }

        internal SqliteConnection Inner => inner;
        internal HashSet<string> TextColumns { get; private set; }

        public override string ConnectionString
        {
            get => connectionString;
            // Only data source and initial catalog are read and every other keyword is ignored,
            // where SqlConnection throws ArgumentException for a keyword it does not support.
            set
            {
                connectionString = value ?? "";
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                dataSource = Convert.ToString(b["data source"]);
                database = Convert.ToString(b["initial catalog"]);
                inner.ConnectionString = SqliteBuilder(dataSource).ToString();
            }
        }

        internal static SqliteConnectionStringBuilder SqliteBuilder(string file) =>
            new SqliteConnectionStringBuilder { DataSource = file };

        public override string Database => database;
        public override string DataSource => dataSource;
        /// <summary>
        /// SqlConnection reports the server's version once open, and its ChangeDatabase switches
        /// databases; this stub throws NotSupportedException for both.
        /// </summary>
        public override string ServerVersion => throw new NotSupportedException();
        public override ConnectionState State => inner.State;

        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
        public override void Close() => inner.Close();

        public override void Open()
        {
            inner.Open();
            TextColumns = textColumnsByFile.GetOrAdd(Path.GetFullPath(dataSource), _ => LoadTextColumns(inner));
            if (TextColumns.Count == 0) ForgetSchema(dataSource);
        }

        internal static void ForgetSchema(string file) => textColumnsByFile.TryRemove(Path.GetFullPath(file), out _);

        static HashSet<string> LoadTextColumns(SqliteConnection c)
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT p.name, p.type FROM sqlite_master m JOIN pragma_table_xinfo(m.name) p WHERE m.type IN ('table', 'view')";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        if (!r.IsDBNull(1) && TSqlTranslator.IsTextType(r.GetString(1).Split('(')[0].Trim())) set.Add(r.GetString(0));
            }
            return set;
        }

        /// <summary>
        /// The isolation level argument is ignored, where SqlConnection applies it to the
        /// transaction.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            CurrentTransaction = new StandInTransaction(this, inner.BeginTransaction());

        protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    sealed class StandInTransaction : DbTransaction
    {
        readonly StandInConnection connection;
        internal readonly SqliteTransaction Inner;

        public StandInTransaction(StandInConnection connection, SqliteTransaction inner) { this.connection = connection; Inner = inner; }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => throw new NotSupportedException();
        public override void Commit() { Inner.Commit(); Done(); }
        /// <summary>
        /// SqlTransaction.Rollback undoes the work; here it throws, and only disposing an
        /// uncommitted transaction rolls back, through the SQLite transaction.
        /// </summary>
        public override void Rollback() => throw new NotSupportedException();
        void Done() { if (connection.CurrentTransaction == this) connection.CurrentTransaction = null; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { Inner.Dispose(); Done(); }
            base.Dispose(disposing);
        }
    }
}
