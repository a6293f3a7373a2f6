/*
 * Collects syntax problems for a query into a list of ParserResult entries. ParseCode clears the
 * list and runs a local bracket-and-quote scan. Only if that scan finds nothing does it ask the
 * provider to run an EXPLAIN of the query. GetParserErrors hands out a copy of what was found. The
 * list is kept between calls, so after each ParseCode it holds that call's results.
 */
using System;
using System.Collections.Generic;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Visualzer
{
    /// <summary>
    /// One problem found by a syntax check.
    /// </summary>
    public class ParserResult
    {
        public ParserResult(LogType logType, string message, string location)
        {
            LogType = logType;
            Message = message;
            Location = location;
        }

        public LogType LogType { get; }

        public string Message { get; }

        public string Location { get; }
    }

    /// <summary>
    /// Syntax check of a query before it runs: brackets and quotes must balance, and an SQL
    /// statement must pass the server's EXPLAIN (which plans it without running it).
    /// </summary>
    public class LanguageManager
    {
        private readonly DatabaseProvider provider;
        private readonly string extension;
        private readonly List<ParserResult> errors = new List<ParserResult>();

        public LanguageManager(DatabaseProvider provider, string extension)
        {
            this.provider = provider;
            // A null extension is stored as empty, so the .sql comparison in ParseCode needs no
            // null check.
            this.extension = extension ?? string.Empty;
        }

        public void ParseCode(string query)
        {
            errors.Clear();
            CheckBalance(query);
            // The server check is skipped when the scan already failed, when there is no provider,
            // or when the extension is not .sql in any letter case.
            if (errors.Count > 0 || provider == null || !extension.Equals(".sql", StringComparison.OrdinalIgnoreCase))
                return;
            try
            {
                provider.ExecuteQuery(provider.GetExplainCommand(query));
            }
            catch (Exception ex)
            {
                // A failing EXPLAIN becomes one error that carries the exception text and no
                // location.
                errors.Add(new ParserResult(LogType.Error, ex.Message, string.Empty));
            }
        }

        public List<ParserResult> GetParserErrors()
        {
            // Returns a copy, so callers cannot change the stored errors.
            return new List<ParserResult>(errors);
        }

        private void CheckBalance(string query)
        {
            var open = new Stack<int>();
            char quote = '\0';
            int line = 1;
            for (int i = 0; i < query.Length; i++)
            {
                char c = query[i];
                // Lines are counted before the quote test, so newlines inside a string still
                // advance the count.
                if (c == '\n')
                    line++;
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    // Inside a quote, every character is skipped until the same quote character
                    // appears again. A doubled quote such as 'it''s' closes and reopens the quote,
                    // so it still balances.
                    continue;
                }
                if (c == '\'' || c == '"' || c == '`')
                    quote = c;
                else if (c == '(' || c == '[' || c == '{')
                    open.Push(line);
                else if (c == ')' || c == ']' || c == '}')
                {
                    // A closer of any kind pops the most recent opener. If no opener is left, the
                    // closer is reported on the current line.
                    if (open.Count == 0)
                        errors.Add(new ParserResult(LogType.Error, "Unexpected '" + c + "'", "Line " + line));
                    else
                        open.Pop();
                }
            }
            if (quote != '\0')
                errors.Add(new ParserResult(LogType.Error, "Unclosed " + quote + " quote", "Line " + line));
            foreach (int l in open)
                errors.Add(new ParserResult(LogType.Error, "Unclosed bracket", "Line " + l));
        }
    }
}
