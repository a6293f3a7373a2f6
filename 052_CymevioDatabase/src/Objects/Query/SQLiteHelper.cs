/*
 * Reads the column definitions of an SQLite CREATE TABLE text. The text between the first "(" and
 * the last ")" is split at commas outside nested parentheses. Parts that start with a
 * table-constraint keyword are skipped. Each other part becomes a column with its name, its
 * declared type and PRIMARY KEY, NOT NULL and AUTOINCREMENT flags found by keyword search.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Objects.Query
{
    /// <summary>
    /// A column read from a CREATE TABLE text, with the key it refers to when it is a foreign key.
    /// </summary>
    public class JalvaRiaColumn : DbColumn
    {
        public JalvaRiaColumn()
        {
        }

        public JalvaRiaColumn(DbTable table) : base(table)
        {
        }
    }

    /// <summary>
    /// Reads the column definitions of an SQLite CREATE TABLE statement.
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// A definition whose first token equals one of these words, ignoring case, is a table
        /// constraint rather than a column.
        /// </summary>
        private static readonly string[] Constraints = { "CONSTRAINT", "PRIMARY", "UNIQUE", "CHECK", "FOREIGN" };

        public List<JalvaRiaColumn> ParseTableText(string createSql)
        {
            var columns = new List<JalvaRiaColumn>();
            int open = createSql.IndexOf('('), close = createSql.LastIndexOf(')');
            // Without an opening parenthesis followed by a closing one, the result is an empty
            // list.
            if (open < 0 || close <= open)
                return columns;
            foreach (var part in SplitTopLevel(createSql.Substring(open + 1, close - open - 1)))
            {
                var def = part.Trim();
                // Group 1 is the name, either quoted with "", [] or `` or the first run of
                // non-space characters; group 2 is the rest of the definition.
                var m = Regex.Match(def, @"^(""[^""]+""|\[[^\]]+\]|`[^`]+`|\S+)\s*(.*)$", RegexOptions.Singleline);
                if (!m.Success || Array.Exists(Constraints, c => m.Groups[1].Value.Equals(c, StringComparison.OrdinalIgnoreCase)))
                    continue;
                var rest = m.Groups[2].Value;
                // The type runs up to the first column-constraint keyword or the end. In "price
                // DECIMAL(10, 2) NOT NULL" it is "DECIMAL(10, 2)"; a bare "id" has an empty rest,
                // so no match and an empty type.
                var typeMatch = Regex.Match(rest, @"^([A-Za-z][\w ]*?(\([^)]*\))?)(?=\s+(NOT|NULL|PRIMARY|UNIQUE|DEFAULT|CHECK|REFERENCES|COLLATE|CONSTRAINT)\b|\s*$)", RegexOptions.IgnoreCase);
                columns.Add(new JalvaRiaColumn
                {
                    Name = m.Groups[1].Value.Trim('"', '[', ']', '`'),
                    ColumnTypeName = typeMatch.Success ? typeMatch.Groups[1].Value.Trim() : string.Empty,
                    IsPrimaryKey = Regex.IsMatch(rest, @"\bPRIMARY\s+KEY\b", RegexOptions.IgnoreCase),
                    NotNull = Regex.IsMatch(rest, @"\bNOT\s+NULL\b", RegexOptions.IgnoreCase),
                    AutoIncrement = Regex.IsMatch(rest, @"\bAUTOINCREMENT\b", RegexOptions.IgnoreCase),
                });
            }
            return columns;
        }

        /// <summary>
        /// Commas inside parentheses don't split, so "DECIMAL(10, 2)" stays one part; the text
        /// after the last comma is always yielded, even when empty.
        /// </summary>
        private static IEnumerable<string> SplitTopLevel(string text)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (text[i] == ',' && depth == 0)
                {
                    yield return text.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return text.Substring(start);
        }
    }
}
