// Stand-in for SQL Server (no SQL Server can run here): turns the T-SQL that EF6's SqlProviderServices
// generates, and the hand-written T-SQL of the library, into SQLite SQL. Token based, so text inside
// string literals is never touched.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSqlTranslator
    {
        internal enum K { Word, Ident, Str, Num, Param, Punct }

        internal sealed class Tok
        {
            public K Kind; public string Text;
            public Tok(K kind, string text) { Kind = kind; Text = text; }
            public string Name => Kind == K.Ident ? Text.Substring(1, Text.Length - 2) : Text;
            public bool Is(params string[] words) => Kind == K.Word && words.Any(w => string.Equals(w, Name, StringComparison.OrdinalIgnoreCase));
        }

        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        // a DateTime spliced into the SQL text in the client's culture ('12/31/2026 00:00:00', '31.12.2026 00:00:00'):
        // SQL Server reads it in its login's language, not the client's: us_english (month first), the sa login's default
        static readonly Regex CultureDateLiteral = new Regex(@"^(\d{1,2}[/.-]\d{1,2}[/.-]\d{4}|\d{4}/\d{1,2}/\d{1,2}) \d{1,2}:\d{2}(:\d{2})?(\s?[AP]M)?$");
        static readonly string[] TextTypes = { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "uniqueidentifier", "xml", "sysname" };
        static readonly string[] DateTypes = { "datetime", "datetime2", "smalldatetime", "date", "datetimeoffset" };
        static readonly string[] IntTypes = { "int", "integer", "bigint", "smallint", "tinyint", "bit" };
        static readonly string[] TextFunctions = { "ltrim", "rtrim", "trim", "upper", "lower", "substr", "replace", "char", "nchar" };

        public static bool IsTextType(string type) => TextTypes.Contains(type, StringComparer.OrdinalIgnoreCase);
        public static bool IsDateType(string type) => DateTypes.Contains(type, StringComparer.OrdinalIgnoreCase);

        /// <summary>Translates a T-SQL command into one SQLite statement per T-SQL statement.</summary>
        public static List<string> TranslateAll(string tsql, ISet<string> textColumns, ISet<string> textParameters) =>
            SplitStatements(Tokenize(tsql)).Select(s => Join(TranslateStatement(s, textColumns, textParameters))).ToList();

        internal static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && At(s, i + 1) == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
                if ((c == 'N' || c == 'n') && At(s, i + 1) == '\'') { i++; start = i; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    i++;
                    while (i < s.Length && s[i++] != close) { }
                    list.Add(new Tok(c == '\'' ? K.Str : K.Ident, s.Substring(start, i - start)));
                    continue;
                }
                if (c == '@') { i++; if (At(s, i) == '@') i++; while (i < s.Length && IsWordChar(s[i])) i++; list.Add(new Tok(K.Param, s.Substring(start, i - start))); continue; }
                if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || ((s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || At(s, i + 1) == '-')))) i += (s[i] == 'e' || s[i] == 'E') ? 2 : 1;
                    list.Add(new Tok(K.Num, s.Substring(start, i - start)));
                    continue;
                }
                if (IsWordChar(c)) { while (i < s.Length && IsWordChar(s[i])) i++; list.Add(new Tok(K.Word, s.Substring(start, i - start))); continue; }
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                if (two == "<>" || two == ">=" || two == "<=" || two == "!=" || two == "||") { list.Add(new Tok(K.Punct, two)); i += 2; continue; }
                list.Add(new Tok(K.Punct, c.ToString()));
                i++;
            }
            return list;
        }

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';
        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';
        internal static string Join(List<Tok> toks) => string.Join(" ", toks.Select(t => t.Text));
        internal static Tok W(string text) => new Tok(K.Word, text);
        internal static Tok P(string text) => new Tok(K.Punct, text);
        internal static Tok S(string text) => new Tok(K.Str, "'" + text.Replace("'", "''") + "'");
        static string Unquote(Tok t) => t.Text.Substring(1, t.Text.Length - 2).Replace("''", "'");

        /// <summary>Splits a batch into statements: at ';', GO, and at a SELECT that follows an UPDATE, DELETE or INSERT ... VALUES.</summary>
        internal static List<List<Tok>> SplitStatements(List<Tok> toks)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            foreach (var t in toks)
            {
                if (t.Text == "(") depth++;
                if (t.Text == ")") depth--;
                bool split = false;
                if (depth == 0 && cur.Count > 0)
                {
                    var first = cur[0];
                    if (t.Is("GO") || t.Text == ";") split = true;
                    else if (t.Is("SELECT") && (first.Is("UPDATE", "DELETE") || (first.Is("INSERT") && cur.Any(x => x.Is("VALUES")))))
                        split = true;
                }
                if (split) { Flush(result, cur); cur = new List<Tok>(); }
                if (!t.Is("GO") && t.Text != ";") cur.Add(t);
            }
            Flush(result, cur);
            return result;
        }

        static void Flush(List<List<Tok>> result, List<Tok> cur)
        {
            // statements SQLite has no use for (session options, USE, PRINT) are dropped
            if (cur.Count > 0 && !cur[0].Is("SET", "USE", "PRINT")) result.Add(cur);
        }

        internal static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; ; i++)
            {
                if (t[i].Text == "(") depth++;
                else if (t[i].Text == ")" && --depth == 0) return i;
            }
        }

        internal static string FormatDateLiteral(string text)
        {
            DateTime d;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d.ToString(DateFormat, CultureInfo.InvariantCulture) : text;
        }

        /// <summary>Translates one statement's tokens in place (and returns them).</summary>
        internal static List<Tok> TranslateStatement(List<Tok> t, ISet<string> textColumns, ISet<string> textParameters)
        {
            if (t.Count > 1 && t[0].Is("INSERT") && !t[1].Is("INTO")) t.Insert(1, W("INTO"));
            if (t.Count > 1 && t[0].Is("DELETE") && !t[1].Is("FROM")) t.Insert(1, W("FROM"));
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                bool call = i + 1 < t.Count && t[i + 1].Text == "(";
                // Only the dbo prefix is removed; any other schema name stays, and SQLite reads it
                // as the name of an attached database.
                if ((x.Kind == K.Word || x.Kind == K.Ident) && x.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Text == ".") { t.RemoveRange(i, 2); i--; continue; }
                if (x.Kind == K.Str && CultureDateLiteral.IsMatch(Unquote(x)) && DateTime.TryParse(Unquote(x), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var d))
                    t[i] = S(d.ToString(DateFormat, CultureInfo.InvariantCulture));
                else if (x.Kind == K.Param && x.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) t[i] = W("changes()");
                else if (x.Kind != K.Word) continue;
                else if (call && x.Is("SUBSTRING")) t[i] = W("substr");
                else if (call && x.Is("DATEADD", "DATEDIFF") && i + 2 < t.Count && t[i + 2].Kind == K.Word) t[i + 2] = S(t[i + 2].Text.ToLowerInvariant());
                else if (call && x.Is("CAST")) TranslateCast(t, i);
                else if (x.Is("SELECT")) TranslateTop(t, i);
            }
            TranslatePlus(t);
            CollateGroupAndOrder(t, textColumns, textParameters);
            return t;
        }

        // ORDER BY / GROUP BY ignore case in SQL Server; in SQLite a text expression that is not a column
        // (COALESCE(col, 'none'), CASE ...) compares binary, so it gets COLLATE NOCASE.
        static void CollateGroupAndOrder(List<Tok> t, ISet<string> textColumns, ISet<string> textParameters)
        {
            for (int i = 0; i + 1 < t.Count; i++)
            {
                if (!t[i].Is("ORDER", "GROUP") || !t[i + 1].Is("BY")) continue;
                for (int j = i + 2, s = j, depth = 0; ; j++)
                {
                    var x = j < t.Count ? t[j] : null;
                    bool end = x == null || depth == 0 && (x.Text == ")" || x.Is("HAVING", "ORDER", "LIMIT", "OFFSET", "UNION", "EXCEPT", "INTERSECT"));
                    if (end || depth == 0 && x.Text == ",")
                    {
                        int e = t[j - 1].Is("ASC", "DESC") ? j - 2 : j - 1;
                        if (e > s && !(e == s + 2 && t[s + 1].Text == ".") && !t.Skip(s).Take(e - s + 1).Any(y => y.Is("COLLATE")) && IsText(t, s, e, textColumns, textParameters))
                        {
                            t.InsertRange(e + 1, new[] { W("COLLATE"), W("NOCASE") });
                            j += 2;
                        }
                        if (end) break;
                        s = j + 1;
                    }
                    else if (x.Text == "(") depth++;
                    else if (x.Text == ")") depth--;
                }
            }
        }

        // CAST(expr AS type): SQLite types for plain ones, tsql_cast for dates.
        static void TranslateCast(List<Tok> t, int i)
        {
            int close = Close(t, i + 1), depth = 0, asAt = -1;
            for (int j = i + 2; j < close; j++)
            {
                if (t[j].Text == "(") depth++; else if (t[j].Text == ")") depth--;
                else if (depth == 0 && t[j].Is("AS")) asAt = j;
            }
            string type = t[asAt + 1].Name.ToLowerInvariant();
            var args = t.Skip(asAt + 2).Take(close - asAt - 2).Where(a => a.Kind == K.Num).Select(a => a.Text).ToList();
            if (IsDateType(type))
            {
                // The type's arguments are dropped with it, so datetime2(3) keeps seven fractional
                // digits where SQL Server rounds to three, and smalldatetime keeps its seconds.
                t[i] = W("tsql_cast");
                t.RemoveRange(asAt, close - asAt);
                t.InsertRange(asAt, new[] { P(","), S(type) });
                return;
            }
            // Lengths are dropped, so CAST(x AS varchar(3)) keeps the whole text where SQL Server
            // cuts it to three characters; bit becomes INTEGER, so CAST(5 AS bit) stays 5 where
            // SQL Server gives 1.
            string sqliteType = IsTextType(type) || type == "time" ? "TEXT" : IntTypes.Contains(type) ? "INTEGER" : "REAL";
            t.RemoveRange(asAt + 1, close - asAt - 1);
            t.Insert(asAt + 1, W(sqliteType));
            // Only decimal with both arguments is rounded: numeric(p,s), which SQL Server treats
            // as decimal, is not, CAST(1.5 AS decimal) stays 1.5 where SQL Server gives 2, and p
            // is never checked, where SQL Server raises an overflow error.
            if (sqliteType == "REAL" && args.Count == 2 && type == "decimal")
            {   // CAST(x AS decimal(p,s)) rounds to s decimals
                t.Insert(asAt + 3, P(","));
                t.Insert(asAt + 4, new Tok(K.Num, args[1]));
                t.Insert(asAt + 5, P(")"));
                t.Insert(i, W("round"));
                t.Insert(i + 1, P("("));
            }
        }

        // SELECT [DISTINCT] TOP (n) ... -> SELECT [DISTINCT] ... LIMIT n (at the end of that SELECT)
        static void TranslateTop(List<Tok> t, int i)
        {
            int top = i + 1;
            if (top < t.Count && t[top].Is("DISTINCT", "ALL")) top++;
            if (top >= t.Count || !t[top].Is("TOP")) return;
            int endExpr = t[top + 1].Text == "(" ? Close(t, top + 1) : top + 1;
            var limit = t.GetRange(top + 1, endExpr - top);
            int end = endExpr + 1;
            t.RemoveRange(top, end - top);
            int depth = 0, k = i + 1;
            for (; k < t.Count; k++)
            {
                if (t[k].Text == "(") depth++;
                else if (t[k].Text == ")" && --depth < 0) break;
            }
            t.InsertRange(k, new[] { W("LIMIT") }.Concat(limit));
        }

        // '+' becomes '||': every '+' in the SQL joins strings (literals, text columns, other '||').
        static void TranslatePlus(List<Tok> t)
        {
            // T-SQL adds two numbers with +; here 1 + 2 becomes 1 || 2, which SQLite joins into
            // the text '12'.
            for (int i = 1; i + 1 < t.Count; i++)
                if (t[i].Text == "+") t[i] = P("||");
        }

        internal static bool IsText(List<Tok> t, int s, int e, ISet<string> textColumns, ISet<string> textParameters)
        {
            if (s == e - 2 || s == e)
            {
                var x = t[e];
                if (x.Kind == K.Str) return true;
                return textColumns != null && textColumns.Contains(x.Name);
            }
            if (t[s].Kind == K.Word && t[s + 1].Text == "(")
            {
                string f = t[s].Text.ToLowerInvariant();
                if (TextFunctions.Contains(f)) return true;
                if (f != "ifnull" && f != "coalesce" && f != "iif") return false;
            }
            for (int j = s; ; j++)
                if (t[j].Kind == K.Str || t[j].Text == "||" || (t[j].Kind == K.Param && textParameters != null && textParameters.Contains(t[j].Text.TrimStart('@')))
                    || ((t[j].Kind == K.Ident || t[j].Kind == K.Word) && textColumns != null && textColumns.Contains(t[j].Name) && !(j + 1 <= e && t[j + 1].Text == ".")))
                    return true;
        }
    }
}
