// Stand-in for SQL Server (no SQL Server can run here): builds the SQLite file from a plain T-SQL schema
// script (CREATE TABLE / VIEW, GO ...), translating the DDL: T-SQL types kept as declared types (lower
// case; StandInConnection reads back which columns are text), int IDENTITY primary keys as INTEGER PRIMARY
// KEY AUTOINCREMENT, computed columns (all of them text) as generated columns, COLLATE NOCASE on text columns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using static SqlServerStandIn.TSqlTranslator;

namespace SqlServerStandIn
{
    public static class StandInDatabase
    {
        public static void Create(string sqliteFile, string tsqlScriptPath)
        {
            SqliteConnection.ClearAllPools();
            if (File.Exists(sqliteFile)) File.Delete(sqliteFile);
            StandInConnection.ForgetSchema(sqliteFile);
            var textColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var c = new SqliteConnection(StandInConnection.SqliteBuilder(sqliteFile).ToString()))
            {
                StandInFunctions.Register(c);
                c.Open();
                using (var tx = c.BeginTransaction())
                {
                    foreach (var statement in SplitStatements(Tokenize(File.ReadAllText(tsqlScriptPath))))
                    {
                        string sql = TranslateDdl(statement, textColumns);
                        using (var cmd = c.CreateCommand())
                        {
                            cmd.Transaction = tx;
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                }
            }
            SqliteConnection.ClearAllPools();
        }

        static string TranslateDdl(List<Tok> t, HashSet<string> textColumns)
        {
            t.RemoveAll(x => x.Is("CLUSTERED", "NONCLUSTERED"));
            if (t[0].Is("CREATE") && t[1].Is("TABLE")) return CreateTable(t, textColumns);
            return Join(TranslateStatement(t, textColumns, null));
        }

        static string CreateTable(List<Tok> t, HashSet<string> textColumns)
        {
            int open = t.FindIndex(x => x.Text == "("), close = Close(t, open);
            var items = new List<List<Tok>>();
            var item = new List<Tok>();
            for (int i = open + 1, depth = 0; i < close; i++)
            {
                if (t[i].Text == "(") depth++; else if (t[i].Text == ")") depth--;
                if (depth == 0 && t[i].Text == ",") { items.Add(item); item = new List<Tok>(); } else item.Add(t[i]);
            }
            items.Add(item);
            items.ForEach(x => { if (x[0].Is("CONSTRAINT")) x.RemoveRange(0, 2); });

            // the single-column primary key of an IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT
            var pk = items.FirstOrDefault(x => x[0].Is("PRIMARY"));
            var pkColumns = pk == null ? new List<string>() : pk.Skip(3).TakeWhile(x => x.Text != ")").Where(x => !x.Is("ASC", "DESC") && x.Text != ",").Select(x => x.Name).ToList();
            var identity = items.FirstOrDefault(x => x.Any(y => y.Is("IDENTITY")) && (x.Any(y => y.Is("PRIMARY")) || (pkColumns.Count == 1 && pkColumns[0] == x[0].Name)));
            foreach (var x in items)
                if (x.Count > 1 && !x[1].Is("AS") && IsTextType(x[1].Name)) textColumns.Add(x[0].Name);

            var output = new List<string>();
            foreach (var x in items)
            {
                if (x[0].Is("PRIMARY"))
                {
                    if (identity != null) continue;
                    int end = Close(x, x.FindIndex(y => y.Text == "(")) + 1;
                    output.Add(Join(TranslateStatement(x.Take(end).ToList(), textColumns, null)));
                }
                else if (x[1].Is("AS")) output.Add(Computed(x, textColumns));
                else output.Add(Column(x, x == identity, textColumns));
            }
            string name = Join(TranslateStatement(t.GetRange(2, open - 2), textColumns, null));
            return "CREATE TABLE " + name + " (\n  " + string.Join(",\n  ", output) + "\n)";
        }

        // [X] AS (expr) [PERSISTED] -> [X] nvarchar GENERATED ALWAYS AS (expr) VIRTUAL COLLATE NOCASE
        // (every computed column of the schema is text)
        static string Computed(List<Tok> x, HashSet<string> textColumns)
        {
            var expr = x.Skip(2).TakeWhile(y => !y.Is("PERSISTED", "NOT", "NULL")).ToList();
            string sql = Join(TranslateStatement(expr, textColumns, null));
            textColumns.Add(x[0].Name);
            // PERSISTED is dropped and the column is VIRTUAL, so its value is worked out on each
            // read, where SQL Server stores a persisted computed column's value.
            return x[0].Text + " nvarchar GENERATED ALWAYS AS (" + sql + ") VIRTUAL COLLATE NOCASE";
        }

        static string Column(List<Tok> x, bool identity, HashSet<string> textColumns)
        {
            string type = x[1].Name.ToLowerInvariant();
            int i = 2;
            if (i < x.Count && x[i].Text == "(")
            {
                int close = Close(x, i);
                // Lengths stay in the declared type, but SQLite does not enforce them, so
                // over-long text is stored whole, where SQL Server rejects it as truncation.
                if (!x[i + 1].Is("max")) type += "(" + string.Join("", x.GetRange(i + 1, close - i - 1).Select(y => y.Text)) + ")";
                i = close + 1;
            }
            var rest = new List<Tok>();
            for (; i < x.Count; i++)
            {
                // IDENTITY(seed, increment) loses its arguments, so AUTOINCREMENT counts from 1 by
                // 1; an IDENTITY column that is not the single primary key gets no automatic value
                // at all, unlike in SQL Server.
                if (x[i].Is("IDENTITY")) { if (i + 1 < x.Count && x[i + 1].Text == "(") i = Close(x, i + 1); }
                else rest.Add(x[i]);
            }
            if (identity) type = "integer PRIMARY KEY AUTOINCREMENT";
            string sql = x[0].Text + " " + type + (rest.Count > 0 ? " " + Join(TranslateStatement(rest, textColumns, null)) : "");
            return IsTextType(x[1].Name) ? sql + " COLLATE NOCASE" : sql;
        }
    }
}
