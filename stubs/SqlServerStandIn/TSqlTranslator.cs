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
            public override string ToString() => Text;
        }

        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        static readonly Regex DateLiteral = new Regex(@"^\d{4}-\d{2}-\d{2}([ T]\d{2}:\d{2}(:\d{2}(\.\d+)?)?)?$");
        // a DateTime spliced into the SQL text in the client's culture ('12/31/2026 00:00:00', '31.12.2026 00:00:00'):
        // SQL Server reads it as a date in its language's format, taken here to be the client culture's
        static readonly Regex CultureDateLiteral = new Regex(@"^(\d{1,2}[/.-]\d{1,2}[/.-]\d{4}|\d{4}/\d{1,2}/\d{1,2}) \d{1,2}:\d{2}(:\d{2})?(\s?[AP]M)?$");
        static readonly string[] TextTypes = { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "uniqueidentifier", "xml", "sysname" };
        static readonly string[] DateTypes = { "datetime", "datetime2", "smalldatetime", "date", "datetimeoffset" };
        static readonly string[] IntTypes = { "int", "integer", "bigint", "smallint", "tinyint", "bit" };
        static readonly string[] TextFunctions = { "ltrim", "rtrim", "trim", "upper", "lower", "substr", "replace", "tsql_left", "tsql_right", "reverse", "char", "nchar", "newid" };
        static readonly string[] StatementStarts = { "CREATE", "ALTER", "DROP", "USE", "PRINT", "INSERT", "DELETE", "UPDATE", "SET", "DECLARE", "EXEC", "TRUNCATE" };

        public static bool IsTextType(string type) => TextTypes.Contains(type, StringComparer.OrdinalIgnoreCase);
        public static bool IsDateType(string type) => DateTypes.Contains(type, StringComparer.OrdinalIgnoreCase);

        /// <summary>Translates a T-SQL command (one or more statements) into SQLite statements joined by ';'.</summary>
        public static string Translate(string tsql, ISet<string> textColumns, ISet<string> textParameters) =>
            string.Join(";\n", TranslateAll(tsql, textColumns, textParameters));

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
                if (c == '/' && At(s, i + 1) == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; continue; }
                if ((c == 'N' || c == 'n') && At(s, i + 1) == '\'') { i++; start = i; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    i++;
                    while (i < s.Length) { if (s[i] == close) { if (At(s, i + 1) == close) i += 2; else { i++; break; } } else i++; }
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

        /// <summary>Splits a batch into statements: at ';', GO, and where a new T-SQL statement starts without one.</summary>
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
                    var prev = cur[cur.Count - 1];
                    if (t.Is("GO") || t.Text == ";") split = true;
                    else if (t.Kind == K.Word && t.Is(StatementStarts) && !prev.Is("ON", "INSTEAD", "FOR", "AFTER", "OR")
                             && !(t.Is("SET") && first.Is("UPDATE")) && !first.Is("TRIGGER", "PROCEDURE", "FUNCTION"))
                        split = true;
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
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Text == "(") depth++;
                else if (t[i].Text == ")" && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        static int Open(List<Tok> t, int close)
        {
            int depth = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Text == ")") depth++;
                else if (t[i].Text == "(" && --depth == 0) return i;
            }
            return 0;
        }

        internal static string FormatDateLiteral(string text, string style)
        {
            string[] formats = style == "102" ? new[] { "yyyy.MM.dd" } : style == "103" ? new[] { "dd/MM/yyyy" } : style == "104" ? new[] { "dd.MM.yyyy" } : style == "112" ? new[] { "yyyyMMdd" } : null;
            DateTime d;
            if (formats != null && DateTime.TryParseExact(text.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d.ToString(DateFormat, CultureInfo.InvariantCulture);
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d.ToString(DateFormat, CultureInfo.InvariantCulture) : text;
        }

        /// <summary>Translates one statement's tokens in place (and returns them).</summary>
        internal static List<Tok> TranslateStatement(List<Tok> t, ISet<string> textColumns, ISet<string> textParameters)
        {
            if (t.Count > 1 && t[0].Is("INSERT") && !t[1].Is("INTO")) t.Insert(1, W("INTO"));
            if (t.Count > 1 && t[0].Is("DELETE") && !t[1].Is("FROM")) t.Insert(1, W("FROM"));
            if (t.Count > 1 && t[0].Is("TRUNCATE") && t[1].Is("TABLE")) { t[0] = W("DELETE"); t[1] = W("FROM"); }
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                bool call = i + 1 < t.Count && t[i + 1].Text == "(";
                if ((x.Kind == K.Word || x.Kind == K.Ident) && x.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Text == ".") { t.RemoveRange(i, 2); i--; continue; }
                if (x.Kind == K.Str && DateLiteral.IsMatch(Unquote(x))) t[i] = S(FormatDateLiteral(Unquote(x), null));
                else if (x.Kind == K.Str && CultureDateLiteral.IsMatch(Unquote(x)) && DateTime.TryParse(Unquote(x), CultureInfo.CurrentCulture, DateTimeStyles.None, out var d))
                    t[i] = S(d.ToString(DateFormat, CultureInfo.InvariantCulture));
                else if (x.Kind == K.Param && x.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) t[i] = W("changes()");
                else if (x.Kind == K.Param && x.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) t[i] = W("last_insert_rowid()");
                else if (x.Kind != K.Word) continue;
                else if (x.Is("CURRENT_TIMESTAMP")) t[i] = W("getdate()");
                else if (x.Is("WITH") && call && i + 2 < t.Count && t[i + 2].Is("NOLOCK")) { t.RemoveRange(i, Close(t, i + 1) - i + 1); i--; }
                else if (call && x.Is("scope_identity", "ident_current")) { t.RemoveRange(i, Close(t, i + 1) - i + 1); t.Insert(i, W("last_insert_rowid()")); }
                else if (call && x.Is("ISNULL")) t[i] = W("ifnull");
                else if (call && x.Is("SUBSTRING")) t[i] = W("substr");
                else if (call && x.Is("LEFT", "RIGHT")) t[i] = W("tsql_" + x.Text.ToLowerInvariant());
                else if (call && x.Is("COUNT_BIG")) t[i] = W("count");
                else if (call && x.Is("DATEADD", "DATEDIFF", "DATEPART", "DATENAME") && i + 2 < t.Count && t[i + 2].Kind == K.Word) t[i + 2] = S(t[i + 2].Text.ToLowerInvariant());
                else if (call && x.Is("CAST")) TranslateCast(t, i);
                else if (call && x.Is("CONVERT", "TRY_CONVERT")) TranslateConvert(t, i);
                else if (x.Is("SELECT")) TranslateTop(t, i);
                else if (x.Is("OFFSET")) TranslateOffset(t, i);
            }
            TranslateApply(t);
            TranslatePlus(t, textColumns, textParameters);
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

        // CAST(expr AS type): SQLite types for plain ones, tsql_cast for dates, a folded literal for a date string.
        static void TranslateCast(List<Tok> t, int i)
        {
            int close = Close(t, i + 1), depth = 0, asAt = -1;
            for (int j = i + 2; j < close; j++)
            {
                if (t[j].Text == "(") depth++; else if (t[j].Text == ")") depth--;
                else if (depth == 0 && t[j].Is("AS")) asAt = j;
            }
            if (asAt < 0) return;
            string type = t[asAt + 1].Name.ToLowerInvariant();
            var args = t.Skip(asAt + 2).Take(close - asAt - 2).Where(a => a.Kind == K.Num).Select(a => a.Text).ToList();
            if (IsDateType(type))
            {
                if (asAt == i + 3 && t[i + 2].Kind == K.Str) { var lit = S(FormatDateLiteral(Unquote(t[i + 2]), null)); t.RemoveRange(i, close - i + 1); t.Insert(i, lit); return; }
                t[i] = W("tsql_cast");
                t.RemoveRange(asAt, close - asAt);
                t.InsertRange(asAt, new[] { P(","), S(type) });
                return;
            }
            string sqliteType = IsTextType(type) || type == "time" ? "TEXT" : IntTypes.Contains(type) ? "INTEGER" : type.Contains("binary") || type == "image" ? "BLOB" : "REAL";
            t.RemoveRange(asAt + 1, close - asAt - 1);
            t.Insert(asAt + 1, W(sqliteType));
            if (sqliteType == "REAL" && args.Count == 2 && (type == "decimal" || type == "numeric"))
            {   // CAST(x AS decimal(p,s)) rounds to s decimals
                t.Insert(asAt + 3, P(","));
                t.Insert(asAt + 4, new Tok(K.Num, args[1]));
                t.Insert(asAt + 5, P(")"));
                t.Insert(i, W("round"));
                t.Insert(i + 1, P("("));
            }
        }

        // CONVERT(type, expr [, style]): a date string becomes a literal in the stored format, the rest goes to tsql_convert.
        static void TranslateConvert(List<Tok> t, int i)
        {
            int close = Close(t, i + 1), depth = 0;
            var commas = new List<int>();
            for (int j = i + 2; j < close; j++)
            {
                if (t[j].Text == "(") depth++; else if (t[j].Text == ")") depth--;
                else if (depth == 0 && t[j].Text == ",") commas.Add(j);
            }
            if (commas.Count == 0) return;
            string type = t[i + 2].Name.ToLowerInvariant();
            string style = commas.Count > 1 && commas[1] + 2 == close ? t[commas[1] + 1].Text : null;
            if (IsDateType(type) && t[commas[0] + 1].Kind == K.Str && (commas.Count == 1 ? close : commas[1]) == commas[0] + 2)
            {
                var lit = S(FormatDateLiteral(Unquote(t[commas[0] + 1]), style));
                t.RemoveRange(i, close - i + 1);
                t.Insert(i, lit);
                return;
            }
            t[i] = W("tsql_convert");
            t.RemoveRange(i + 2, commas[0] - i - 2);
            t.Insert(i + 2, S(type));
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
            if (end < t.Count && t[end].Is("PERCENT")) end++;
            if (end + 1 < t.Count && t[end].Is("WITH") && t[end + 1].Is("TIES")) end += 2;
            t.RemoveRange(top, end - top);
            int depth = 0, k = i + 1;
            for (; k < t.Count; k++)
            {
                if (t[k].Text == "(") depth++;
                else if (t[k].Text == ")" && --depth < 0) break;
                else if (depth == 0 && t[k].Is("UNION", "EXCEPT", "INTERSECT")) break;
            }
            t.InsertRange(k, new[] { W("LIMIT") }.Concat(limit));
            // SQLite takes no LIMIT/ORDER BY inside a member of a UNION: wrap that member
            if ((k + limit.Count + 1 < t.Count && t[k + limit.Count + 1].Is("UNION", "EXCEPT", "INTERSECT")) || (i > 0 && t[i - 1].Is("UNION", "ALL", "EXCEPT", "INTERSECT")))
            {
                t.Insert(k + limit.Count + 1, P(")"));
                t.InsertRange(i, new[] { W("SELECT"), W("*"), W("FROM"), P("(") });
            }
        }

        // OUTER/CROSS APPLY (SELECT ... LIMIT 1) AS [L] (EF's shape for FirstOrDefault on a collection): SQLite has no
        // lateral join, so the APPLY goes (CROSS keeps the rows where it has a row) and each [L].[col] of the
        // enclosing SELECT becomes a correlated scalar subquery.
        static void TranslateApply(List<Tok> t)
        {
            for (int i = 0; i + 2 < t.Count; i++)
            {
                if (!t[i].Is("OUTER", "CROSS") || !t[i + 1].Is("APPLY") || t[i + 2].Text != "(") continue;
                bool cross = t[i].Is("CROSS");
                int close = Close(t, i + 2), end = t[close + 1].Is("AS") ? close + 2 : close + 1;
                var body = t.GetRange(i + 3, close - i - 3);
                int n = body.Count;
                if (n < 2 || !(body[n - 2].Is("LIMIT") && body[n - 1].Text == "1" || n > 4 && body[n - 4].Is("LIMIT") && body[n - 2].Text == "1")) continue;
                string alias = t[end].Name;
                t.RemoveRange(i, end - i + 1);
                if (cross) t.InsertRange(i, new[] { W("INNER"), W("JOIN"), P("("), W("SELECT"), W("1"), P(")"), W("AS"), W(alias + "_exists"), W("ON"), W("EXISTS"), P("(") }.Concat(body).Concat(new[] { P(")") }));
                int s = i - 1;
                for (int depth = 0; s >= 0; s--) { if (t[s].Text == ")") depth++; else if (t[s].Text == "(" && depth-- == 0) break; }
                int e = s < 0 ? t.Count : Close(t, s);
                for (int j = e - 1; j > s; j--)
                    if (j + 2 < t.Count && (t[j].Kind == K.Ident || t[j].Kind == K.Word) && t[j].Name == alias && t[j + 1].Text == ".")
                    {
                        var column = t[j + 2];
                        t.RemoveRange(j, 3);
                        t.InsertRange(j, new[] { P("("), W("SELECT"), W(alias), P("."), column, W("FROM"), P("(") }.Concat(body).Concat(new[] { P(")"), W("AS"), W(alias), P(")") }));
                    }
                i = -1;
            }
        }

        // OFFSET n ROWS [FETCH NEXT m ROWS ONLY] -> LIMIT m OFFSET n
        static void TranslateOffset(List<Tok> t, int i)
        {
            int rows = i + 1;
            while (rows < t.Count && !t[rows].Is("ROWS", "ROW")) rows++;
            if (rows >= t.Count) return;
            var offset = t.GetRange(i + 1, rows - i - 1);
            var limit = new List<Tok> { new Tok(K.Num, "-1") };
            int end = rows + 1;
            if (end < t.Count && t[end].Is("FETCH"))
            {
                int r2 = end + 2;
                while (r2 < t.Count && !t[r2].Is("ROWS", "ROW")) r2++;
                limit = t.GetRange(end + 2, r2 - end - 2);
                end = r2 + 2; // ROWS ONLY
            }
            t.RemoveRange(i, Math.Min(end, t.Count) - i);
            t.InsertRange(i, new[] { W("LIMIT") }.Concat(limit).Concat(new[] { W("OFFSET") }).Concat(offset));
        }

        // '+' between strings becomes '||': an operand is text if it is a literal, a text column, a string
        // parameter, a text function, a group holding one of those, or the result of another '||'.
        static void TranslatePlus(List<Tok> t, ISet<string> textColumns, ISet<string> textParameters)
        {
            for (bool changed = true; changed;)
            {
                changed = false;
                for (int i = 1; i + 1 < t.Count; i++)
                {
                    if (t[i].Text != "+") continue;
                    int ls = LeftOperand(t, i - 1), re = RightOperand(t, i + 1);
                    if (ls < 0 || re < 0) continue;
                    bool text = IsText(t, ls, i - 1, textColumns, textParameters) || IsText(t, i + 1, re, textColumns, textParameters)
                                || (ls > 0 && t[ls - 1].Text == "||") || (re + 1 < t.Count && t[re + 1].Text == "||");
                    if (text) { t[i] = P("||"); changed = true; }
                }
            }
        }

        static int LeftOperand(List<Tok> t, int e)
        {
            var x = t[e];
            if (x.Text == ")") { int o = Open(t, e); return o > 0 && t[o - 1].Kind == K.Word && !IsKeyword(t[o - 1]) ? o - 1 : o; }
            if (x.Is("END"))
            {
                int depth = 0;
                for (int j = e; j >= 0; j--) { if (t[j].Is("END")) depth++; else if (t[j].Is("CASE") && --depth == 0) return j; }
                return -1;
            }
            if (x.Kind == K.Str || x.Kind == K.Num || x.Kind == K.Param || x.Kind == K.Ident || (x.Kind == K.Word && !IsKeyword(x)))
                return e >= 2 && t[e - 1].Text == "." ? e - 2 : e;
            return -1;
        }

        static int RightOperand(List<Tok> t, int s)
        {
            var x = t[s];
            if (x.Text == "(") return Close(t, s);
            if (x.Is("CASE"))
            {
                int depth = 0;
                for (int j = s; j < t.Count; j++) { if (t[j].Is("CASE")) depth++; else if (t[j].Is("END") && --depth == 0) return j; }
                return -1;
            }
            if (x.Kind == K.Word && !IsKeyword(x) && s + 1 < t.Count && t[s + 1].Text == "(") return Close(t, s + 1);
            if (x.Kind == K.Str || x.Kind == K.Num || x.Kind == K.Param || x.Kind == K.Ident || (x.Kind == K.Word && !IsKeyword(x)))
                return s + 2 < t.Count && t[s + 1].Text == "." ? s + 2 : s;
            return -1;
        }

        static bool IsKeyword(Tok x) => x.Is("AND", "OR", "NOT", "IN", "IS", "LIKE", "WHEN", "THEN", "ELSE", "END", "CASE", "SELECT", "WHERE", "ON", "AS", "BY", "FROM", "SET", "VALUES", "NULL", "ESCAPE", "BETWEEN", "EXISTS", "DISTINCT");

        internal static bool IsText(List<Tok> t, int s, int e, ISet<string> textColumns, ISet<string> textParameters)
        {
            if (s == e - 2 || s == e)
            {
                var x = t[e];
                if (x.Kind == K.Str) return true;
                if (x.Kind == K.Param) return textParameters != null && textParameters.Contains(x.Text.TrimStart('@'));
                if (x.Kind == K.Ident || x.Kind == K.Word) return textColumns != null && textColumns.Contains(x.Name);
                return false;
            }
            if (t[s].Kind == K.Word && t[s + 1].Text == "(")
            {
                string f = t[s].Text.ToLowerInvariant();
                if (TextFunctions.Contains(f)) return true;
                if (f == "cast") return t[e - 1].Is("TEXT");
                if (f == "tsql_convert") return t[s + 2].Kind == K.Str && IsTextType(Unquote(t[s + 2]));
                if (f != "ifnull" && f != "coalesce" && f != "iif") return false;
            }
            for (int j = s; j <= e; j++)
                if (t[j].Kind == K.Str || t[j].Text == "||" || (t[j].Kind == K.Param && textParameters != null && textParameters.Contains(t[j].Text.TrimStart('@')))
                    || ((t[j].Kind == K.Ident || t[j].Kind == K.Word) && textColumns != null && textColumns.Contains(t[j].Name) && !(j + 1 <= e && t[j + 1].Text == ".")))
                    return true;
            return false;
        }
    }
}
