// Stand-in for SQL Server (no SQL Server can run here): wraps the SQLite reader so that EF6 gets the CLR
// types SQL Server would give. A table column's type comes from the T-SQL type it was declared with
// (StandInDatabase writes those lower-case); an expression falls back to what SQLite holds.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInDataReader : DbDataReader
    {
        readonly SqliteDataReader r;
        readonly SqliteCommand command;

        public StandInDataReader(SqliteDataReader reader, SqliteCommand command) { r = reader; this.command = command; }

        static Type MapDeclared(string declared)
        {
            // Microsoft.Data.Sqlite reports a storage class (INTEGER, REAL, TEXT, BLOB) in upper case when a column has no declared type
            if (string.IsNullOrEmpty(declared) || declared == declared.ToUpperInvariant()) return null;
            if (declared == "integer") return typeof(int); // an int IDENTITY column (INTEGER PRIMARY KEY AUTOINCREMENT)
            switch (declared.Split('(')[0].Trim().ToLowerInvariant())
            {
                case "int": return typeof(int);
                case "bigint": return typeof(long);
                case "smallint": return typeof(short);
                case "tinyint": return typeof(byte);
                case "bit": return typeof(bool);
                case "decimal": case "numeric": case "money": case "smallmoney": return typeof(decimal);
                case "float": return typeof(double);
                case "real": return typeof(float);
                case "datetime": case "datetime2": case "smalldatetime": case "date": return typeof(DateTime);
                case "datetimeoffset": return typeof(DateTimeOffset);
                case "time": return typeof(TimeSpan);
                case "uniqueidentifier": return typeof(Guid);
                case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return typeof(byte[]);
                case var t when TSqlTranslator.IsTextType(t): return typeof(string);
                default: return null;
            }
        }

        public override Type GetFieldType(int ordinal) => MapDeclared(r.GetDataTypeName(ordinal)) ?? r.GetFieldType(ordinal);

        public override object GetValue(int ordinal)
        {
            if (r.IsDBNull(ordinal)) return DBNull.Value;
            var type = MapDeclared(r.GetDataTypeName(ordinal));
            if (type == null) return r.GetValue(ordinal);
            if (type == typeof(int)) return r.GetInt32(ordinal);
            if (type == typeof(long)) return r.GetInt64(ordinal);
            if (type == typeof(short)) return r.GetInt16(ordinal);
            if (type == typeof(byte)) return r.GetByte(ordinal);
            if (type == typeof(bool)) return r.GetBoolean(ordinal);
            if (type == typeof(decimal)) return r.GetDecimal(ordinal);
            if (type == typeof(double)) return r.GetDouble(ordinal);
            if (type == typeof(float)) return r.GetFloat(ordinal);
            if (type == typeof(DateTime)) return r.GetDateTime(ordinal);
            if (type == typeof(DateTimeOffset)) return r.GetDateTimeOffset(ordinal);
            if (type == typeof(TimeSpan)) return r.GetTimeSpan(ordinal);
            if (type == typeof(Guid)) return r.GetGuid(ordinal);
            if (type == typeof(string)) return r.GetString(ordinal);
            return r.GetValue(ordinal);
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override bool GetBoolean(int ordinal) => r.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => r.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => r.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => r.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => r.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => r.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => r.GetDouble(ordinal);
        public override float GetFloat(int ordinal) => r.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => r.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => r.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => r.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => r.GetInt64(ordinal);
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
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override DataTable GetSchemaTable() => r.GetSchemaTable();

        public override void Close() { r.Close(); command.Dispose(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { r.Dispose(); command.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
