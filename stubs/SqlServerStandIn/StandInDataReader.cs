// Stand-in for SQL Server (no SQL Server can run here): wraps the SQLite reader for EF6, which reads typed
// values through the typed getters (Microsoft.Data.Sqlite converts what SQLite holds) and only text or
// NULL through GetValue; an unknown column name fails as with SqlDataReader.
using System;
using System.Collections;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInDataReader : DbDataReader
    {
        readonly SqliteDataReader r;
        readonly SqliteCommand command;

        public StandInDataReader(SqliteDataReader reader, SqliteCommand command) { r = reader; this.command = command; }

        /// <summary>
        /// Unlike SqlDataReader, this stub throws NotSupportedException from GetFieldType,
        /// GetValues, both indexers, HasRows, RecordsAffected, Depth and the double, float, long,
        /// Guid, char and array getters.
        /// </summary>
        public override Type GetFieldType(int ordinal) => throw new NotSupportedException();

        /// <summary>
        /// GetValue gives any non-null value as a string, where SqlDataReader gives the column's
        /// own type, such as int or DateTime.
        /// </summary>
        public override object GetValue(int ordinal) => r.IsDBNull(ordinal) ? DBNull.Value : r.GetString(ordinal);

        public override int GetValues(object[] values) => throw new NotSupportedException();

        public override object this[int ordinal] => throw new NotSupportedException();
        public override object this[string name] => throw new NotSupportedException();
        public override int Depth => throw new NotSupportedException();
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => throw new NotSupportedException();
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => throw new NotSupportedException();
        public override bool GetBoolean(int ordinal) => r.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => r.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => throw new NotSupportedException();
        public override char GetChar(int ordinal) => throw new NotSupportedException();
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => throw new NotSupportedException();
        public override string GetDataTypeName(int ordinal) => throw new NotSupportedException();
        public override DateTime GetDateTime(int ordinal) => r.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => r.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => throw new NotSupportedException();
        public override float GetFloat(int ordinal) => throw new NotSupportedException();
        public override Guid GetGuid(int ordinal) => throw new NotSupportedException();
        public override short GetInt16(int ordinal) => r.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => r.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => throw new NotSupportedException();
        public override string GetName(int ordinal) => r.GetName(ordinal);
        // SqlDataReader throws IndexOutOfRangeException for an unknown column, which EF's SqlQuery<T>
        // relies on to leave a property that has no column at its default.
        public override int GetOrdinal(string name)
        {
            try { return r.GetOrdinal(name); }
            catch (ArgumentOutOfRangeException e) { throw new IndexOutOfRangeException(name, e); }
        }
        public override string GetString(int ordinal) => r.GetString(ordinal);
        public override bool IsDBNull(int ordinal) => r.IsDBNull(ordinal);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
        public override IEnumerator GetEnumerator() => throw new NotSupportedException();

        /// <summary>
        /// Close also disposes the command, which SqlDataReader.Close does not do.
        /// </summary>
        public override void Close() { r.Close(); command.Dispose(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { r.Dispose(); command.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
