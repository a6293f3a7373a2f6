/*
 * ParseQuery cuts the script with Split into statements, each with its start line, column and any
 * syntax error. CreateQuery then turns each statement into a JsonQueryData: it peels off an
 * assignment, marks errors, print statements, bare calls and deletes, and names the result.
 * Statements are numbered from 1, and the number doubles as Id. Cancel sets a flag that the loop
 * checks before each statement, so the statements built so far are returned.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Drivers
{
    /// <summary>
    /// Splits a JQL script (document-store shell commands such as db.orders.find({"qty": 5}))
    /// into statements. A statement ends at ';' or at a line end outside brackets and strings,
    /// unless the next line continues it with '.'. "// ..." and "/* ... */" are comments.
    /// "_name = statement" (or @name, var name) stores the statement's value under that name;
    /// print(...) and calls without a collection (name(args)) go to the extension engine.
    /// </summary>
    public class JqlParser : BaseLangParser
    {
        static readonly Regex Assignment = new Regex(@"^(?:var\s+)?([_@]?[A-Za-z_]\w*)\s*=(?!=)\s*(.+)$", RegexOptions.Singleline);
        static readonly Regex FunctionCall = new Regex(@"^[A-Za-z_]\w*\s*\(.*\)$", RegexOptions.Singleline);
        private bool cancelParsing;

        public override void Cancel()
        {
            cancelParsing = true;
        }

        public override List<BaseQueryInfo> ParseQuery(string sqlText, ProviderType pt)
        {
            cancelParsing = false;
            var list = new List<BaseQueryInfo>();
            foreach (var statement in Split(sqlText ?? string.Empty))
            {
                if (cancelParsing)
                    break;
                var qd = CreateQuery(statement.Item1, statement.Item2, statement.Item3, statement.Item4);
                qd.Number = list.Count + 1;
                qd.Id = qd.Number;
                list.Add(qd);
            }
            return list;
        }

        static JsonQueryData CreateQuery(string text, int line, int column, string error)
        {
            var qd = new JsonQueryData();
            string variable = string.Empty;
            var assign = Assignment.Match(text);
            if (assign.Success && !text.StartsWith("db."))
            {
                variable = assign.Groups[1].Value;
                text = assign.Groups[2].Value.Trim();
            }

            qd.Init(text, string.Empty, line, column);
            qd.VariableName = variable;
            qd.QueryWithComment = text;
            qd.DataType = Cymevio.Database.Query.QueryDataType.Auto;

            // Only the first matching case applies, and an error wins. Print needs "print" in any
            // case followed by the end, '(' or whitespace, so printx(1) is not one. name(args)
            // becomes a call only when there is no collection name, and DELETE becomes Remove.
            if (error != null)
            {
                qd.QueryType = QueryCommandType.Error;
                qd.ErrorMsg = error + " (line " + line + ")";
            }
            else if (text.StartsWith("print", System.StringComparison.OrdinalIgnoreCase)
                && (text.Length == 5 || text[5] == '(' || char.IsWhiteSpace(text[5])))
                qd.QueryType = QueryCommandType.Print;
            else if (string.IsNullOrEmpty(qd.CollName) && FunctionCall.IsMatch(text))
                qd.QueryType = QueryCommandType.CallFunction;
            else if (qd.QueryType == QueryCommandType.DELETE)
                qd.QueryType = QueryCommandType.Remove;

            qd.Name = variable.Length > 0 ? variable : (qd.CollName.Length > 0 ? qd.CollName : "Result");
            return qd;
        }

        // Statement text, line and column (1-based) where it starts, and a syntax error or null.
        static IEnumerable<System.Tuple<string, int, int, string>> Split(string text)
        {
            var sb = new StringBuilder();
            // line and column track the current position; startLine and startColumn hold where the
            // current statement's first non-blank, non-';' character was.
            int depth = 0, line = 1, column = 1, startLine = 1, startColumn = 1;
            // The opening quote character while inside a string, else '\0'; only that same
            // character closes it.
            char quote = '\0';
            bool started = false;

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : '\0';

                // Comments count only outside strings, at any bracket depth; a line comment stops
                // before its '\n', which can still end the statement.
                if (quote == '\0' && c == '/' && next == '/')
                {
                    while (i + 1 < text.Length && text[i + 1] != '\n') i++;
                    continue;
                }
                if (quote == '\0' && c == '/' && next == '*')
                {
                    int end = text.IndexOf("*/", i + 2, System.StringComparison.Ordinal);
                    int stop = end < 0 ? text.Length : end + 2;
                    for (; i < stop - 1; i++)
                        if (text[i] == '\n') { line++; column = 1; }
                    continue;
                }

                if (!started && !char.IsWhiteSpace(c) && c != ';')
                {
                    started = true;
                    startLine = line;
                    startColumn = column;
                }

                // Inside a string nothing ends a statement. Outside, ';' or a newline ends it only
                // at depth 0 or below, so an unclosed bracket makes the rest of the script one
                // statement.
                bool ends = false;
                if (quote != '\0')
                {
                    // A backslash and the character after it are copied together, so an escaped
                    // quote does not close the string.
                    if (c == '\\' && next != '\0') { sb.Append(c); sb.Append(next); i++; column += 2; continue; }
                    if (c == quote) quote = '\0';
                }
                else if (c == '"' || c == '\'') quote = c;
                else if (c == '(' || c == '{' || c == '[') depth++;
                else if (c == ')' || c == '}' || c == ']') depth--;
                else if (c == ';' && depth <= 0) ends = true;
                else if (c == '\n' && depth <= 0 && !NextLineContinues(text, i + 1)) ends = true;

                if (c == '\n') { line++; column = 1; } else column++;

                if (ends)
                {
                    string statement = sb.ToString().Trim();
                    if (statement.Length > 0)
                        yield return System.Tuple.Create(statement, startLine, startColumn, depth < 0 ? "Unbalanced brackets" : (string)null);
                    sb.Clear();
                    depth = 0;
                    started = false;
                    continue;
                }
                sb.Append(c);
            }

            string last = sb.ToString().Trim();
            if (last.Length > 0)
            {
                // e.g. a script ending in db.c.find({a: 1} leaves depth at 1 and gets "Unbalanced
                // brackets".
                string error = quote != '\0' ? "Unterminated string" : depth != 0 ? "Unbalanced brackets" : null;
                yield return System.Tuple.Create(last, startLine, startColumn, error);
            }
        }

        // A following line that starts with '.' chains onto the statement (db.c.find()\n.sort(...)).
        static bool NextLineContinues(string text, int index)
        {
            while (index < text.Length && char.IsWhiteSpace(text[index]))
                index++;
            return index < text.Length && text[index] == '.';
        }
    }
}
