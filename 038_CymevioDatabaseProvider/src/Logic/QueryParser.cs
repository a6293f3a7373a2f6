/*
 * Splits a script into statements in one pass over its characters. The pass tracks whether it is
 * inside a quote, drops "--" comments and cuts at semicolons outside quotes. Add turns the
 * collected text into a QueryItem and resets the buffer and the pending result name after each
 * cut.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Cymevio.Database.Provider.Logic
{
    /// <summary>
    /// One statement of a script and the name its result gets (from a "-- name" comment line
    /// just before it, empty otherwise).
    /// </summary>
    public class QueryItem
    {
        public string Text { get; set; } = string.Empty;

        public string ResultName { get; set; } = string.Empty;
    }

    /// <summary>
    /// Splits a script at the semicolons that are outside quotes and comments.
    /// </summary>
    public class QueryParser
    {
        public List<QueryItem> ParseQuery(string query)
        {
            var items = new List<QueryItem>();
            var sb = new StringBuilder();
            string name = string.Empty;
            char quote = '\0';
            for (int i = 0; i < query.Length; i++)
            {
                char c = query[i];
                // Inside a quote every character is kept, semicolons and dashes included, until
                // the same quote character comes again; a doubled quote as in 'it''s' closes and
                // reopens, so it stays inside the text.
                if (quote != '\0')
                {
                    sb.Append(c);
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"' || c == '`')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (c == '-' && i + 1 < query.Length && query[i + 1] == '-')
                {
                    int end = query.IndexOf('\n', i);
                    if (end < 0)
                        end = query.Length;
                    // Only a comment before any text of the statement names it, and a later one
                    // replaces an earlier one: "-- a\n-- b\nselect 1" gives ResultName "b".
                    // Setting i to end - 1 lets the loop step onto the newline, which is kept as
                    // whitespace.
                    if (sb.ToString().Trim().Length == 0)
                        name = query.Substring(i + 2, end - i - 2).Trim();
                    i = end - 1;
                }
                else if (c == ';')
                {
                    Add(items, sb, ref name);
                }
                else
                {
                    sb.Append(c);
                }
            }
            // Keeps the last statement even without a closing semicolon; Add skips blank text, so
            // ";;" adds no empty items.
            Add(items, sb, ref name);
            return items;
        }

        private static void Add(List<QueryItem> items, StringBuilder sb, ref string name)
        {
            var text = sb.ToString().Trim();
            if (text.Length > 0)
                items.Add(new QueryItem { Text = text, ResultName = name });
            sb.Clear();
            name = string.Empty;
        }
    }
}
