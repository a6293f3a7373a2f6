/*
 * Cuts a script into commands in a single pass over its characters. It counts bracket depth and
 * leaves quoted text and comments to SkipQuotedOrComment. Each finished span goes to Add, which
 * strips its comments, records the line and column where the command starts, and marks it as a
 * collection command, a database method or a blank with an error. IsCommand checks the argument by
 * parsing it as JSON, and StripLineComments uses IndexOfLineComment to cut "//" comments outside
 * quotes. FormatQuery runs ParseQuery again and prints each command with its JSON argument
 * indented.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cymevio.Database.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Provider.Parser
{
    /// <summary>
    /// Splits a document-store script (db.orders.find({...}); db.orders.insert({...}) ...) into
    /// its commands: a command ends at ";" or at the end of a line where its brackets are closed,
    /// outside strings and comments. Each command is a JsonQueryData (collection, method, JSON
    /// argument, kind).
    /// </summary>
    public class JsonParser : BaseLangParser
    {
        public override List<BaseQueryInfo> ParseQuery(string sqlQuery, ProviderType providerType)
        {
            // A flag left set by an earlier run would stop this parse at once, so it is cleared
            // first.
            cancelled = false;
            var result = new List<BaseQueryInfo>();
            if (string.IsNullOrEmpty(sqlQuery))
                return result;
            // After CRLF becomes LF, "\n" is the only line break, both for splitting and for Add's
            // line counting.
            var text = sqlQuery.Replace("\r\n", "\n");
            int depth = 0, start = 0, i = 0;
            while (i < text.Length && !cancelled)
            {
                char c = text[i];
                // skip greater than i means a string or comment starts here and skip is the index
                // just past it, so brackets or separators inside it never change depth or end a
                // command.
                int skip = SkipQuotedOrComment(text, i);
                if (skip > i)
                {
                    // A comment that ends its line ends a complete command too.
                    bool lineComment = c == '-' || (c == '/' && i + 1 < text.Length && text[i + 1] == '/');
                    i = skip;
                    // Only at depth 0: a comment inside an open document, as in "find({ // note\n
                    // a:1 })", must not cut the command.
                    if (lineComment && depth == 0)
                    {
                        Add(result, text, start, i);
                        start = i;
                    }
                    continue;
                }
                if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
                {
                    // The scan stops on the newline, not past it, so the next pass sees '\n' and
                    // can end the command there.
                    int eol = text.IndexOf('\n', i);
                    i = eol < 0 ? text.Length : eol;
                    continue;
                }
                // One counter serves all three bracket kinds; they are counted, not matched
                // against each other.
                if (c == '{' || c == '[' || c == '(')
                    depth++;
                else if (c == '}' || c == ']' || c == ')')
                    depth--;
                else if ((c == ';' || c == '\n') && depth <= 0)
                {
                    Add(result, text, start, i);
                    start = i + 1;
                    depth = 0;
                }
                i++;
            }
            // The text after the last separator is the final command; after a cancel only the
            // commands found so far are returned.
            if (!cancelled)
                Add(result, text, start, text.Length);
            return result;
        }

        private void Add(List<BaseQueryInfo> result, string text, int start, int end)
        {
            if (end <= start)
                return;
            var part = text.Substring(start, end - start);
            // Comments are removed before the emptiness check, so a span of only comments, blanks
            // or ";" adds nothing and takes no number.
            var command = StripLineComments(RemoveComments(part)).Trim().TrimEnd(';').Trim();
            if (command.Length == 0)
                return;
            int first = start;
            while (first < end && char.IsWhiteSpace(text[first]))
                first++;
            int line = 1, lineStart = 0;
            for (int k = 0; k < first; k++)
            {
                if (text[k] == '\n')
                {
                    line++;
                    lineStart = k + 1;
                }
            }
            var data = new JsonQueryData();
            data.Init(command, string.Empty, line, first - lineStart + 1);
            data.QueryWithComment = part.Trim();
            data.OriginalQuery = part;
            // 1-based positions among the commands actually kept.
            data.Number = data.Id = result.Count + 1;
            // A method of the database itself: db.eval(...), db.runCommand(...).
            var dbMethod = System.Text.RegularExpressions.Regex.Match(command, @"^(?:db\.)?(\w+)\s*\((.*)\)$", System.Text.RegularExpressions.RegexOptions.Singleline);
            if (data.Method.Length == 0 && dbMethod.Success)
            {
                data.Method = dbMethod.Groups[1].Value;
                data.MainQuery = dbMethod.Groups[2].Value.Trim();
            }
            // A rejected command is still added, as Blank with a message, so it keeps its place in
            // the list.
            if (!IsCommand(data))
            {
                data.QueryType = QueryCommandType.Blank;
                data.ErrorMsg = "Not a command of the form db.collection.method(...): " + command;
            }
            else if (data.Method.Equals("eval", StringComparison.OrdinalIgnoreCase) && data.CollName.Length == 0)
                data.QueryType = QueryCommandType.Eval;
            result.Add(data);
        }

        /// <summary>
        /// A command names a method and, when it has an argument, the argument is JSON (a
        /// document, an array or a list of them).
        /// </summary>
        private static bool IsCommand(JsonQueryData data)
        {
            if (data.Method.Length == 0)
                return false;
            var arg = data.MainQuery.Trim();
            // An empty argument, as in "db.c.count()", needs no parsing, and an eval argument is
            // script text, so both pass.
            if (arg.Length == 0 || data.Method.Equals("eval", StringComparison.OrdinalIgnoreCase))
                return true;
            // Example: "{a:1}, {b:2}" is parsed as "[{a:1}, {b:2}]"; a parse error means the
            // command is rejected.
            try
            {
                // Several arguments are read as the items of one array.
                JToken.Parse("[" + arg + "]");
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        private static string StripLineComments(string text)
        {
            var sb = new StringBuilder();
            // Each line is cut at its "//" and rejoined with '\n', including after the last line;
            // Add's Trim removes that break.
            foreach (var line in text.Split('\n'))
            {
                int i = IndexOfLineComment(line);
                sb.Append(i >= 0 ? line.Substring(0, i) : line).Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>
        /// The start of a "//" comment outside strings, or -1.
        /// </summary>
        private static int IndexOfLineComment(string line)
        {
            char quote = '\0';
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quote != '\0')
                {
                    // A backslash skips the next character, so \" does not end the string. In
                    // "{a:'x//y'} // c" the first "//" is inside quotes and the index of the
                    // second is returned.
                    if (c == '\\')
                        i++;
                    else if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                    quote = c;
                else if (c == '/' && i + 1 < line.Length && line[i + 1] == '/')
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Each command on its own line, its JSON argument indented.
        /// </summary>
        public override string FormatQuery(string str)
        {
            var text = new StringBuilder();
            // This class's ParseQuery never reads the provider type.
            foreach (JsonQueryData data in ParseQuery(str, ProviderType.Unknown))
            {
                if (data.QueryType == QueryCommandType.Blank || data.MainQuery.Trim().Length == 0)
                {
                    text.AppendLine(data.Query + ";");
                    continue;
                }
                string argument;
                try
                {
                    // Uses the same bracket wrapping as IsCommand; each argument is indented on
                    // its own and the results are joined with ", ".
                    var items = JArray.Parse("[" + data.MainQuery + "]");
                    var parts = new List<string>();
                    foreach (var item in items)
                        parts.Add(item.ToString(Formatting.Indented));
                    argument = string.Join(", ", parts);
                }
                catch (JsonException)
                {
                    // An argument that is not JSON, such as an eval script, is printed as written.
                    argument = data.MainQuery;
                }
                text.AppendLine("db." + data.CollName + "." + data.Method + "(" + argument + ");");
            }
            return text.ToString();
        }

        public override string FormatQuery(string sqlText, ProviderType dt)
        {
            return FormatQuery(sqlText);
        }
    }
}
