using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A statement of a script as the parsers hand it on: the statement, its comments, where it
    /// starts and, for variable statements, the variable and its value.
    /// </summary>
    public class ExpressionInfo : BaseQueryInfo
    {
        /// <summary>
        /// The statement's text as written (with comments), before any rewriting.
        /// </summary>
        public string Expression { get; set; } = string.Empty;

        /// <summary>
        /// Column of the statement's first character in its line (from 1).
        /// </summary>
        public int Column { get; set; }
    }

    /// <summary>
    /// Splits a script into statements. A statement ends at the delimiter (";" unless a MySQL
    /// DELIMITER line sets another) outside quotes, comments and BEGIN ... END blocks, or at a
    /// line holding only GO (SQL Server batches). Comments stay with the statement that follows
    /// them (QueryWithComment) and are removed from Query. The dialect parsers classify the
    /// statements (ParseQuery) and format them (FormatQuery).
    /// </summary>
    public class BaseLangParser
    {
        /// <summary>
        /// The characters that separate words.
        /// </summary>
        public char[] spaceChar = { ' ', '\t', '\r', '\n' };

        protected volatile bool cancelled;

        /// <summary>
        /// Set when a quote or block comment runs to the end of the text.
        /// </summary>
        private bool unterminated;

        /// <summary>
        /// Set by dialects (PostgreSQL) where $$ ... $$ and $tag$ ... $tag$ quote text, such as a
        /// function body.
        /// </summary>
        protected bool dollarQuotes;

        public virtual void Cancel()
        {
            cancelled = true;
        }

        /// <summary>
        /// The statements of the script, classified by the dialect (the base only splits them).
        /// </summary>
        public virtual List<BaseQueryInfo> ParseQuery(string sqlText, ProviderType pt)
        {
            cancelled = false;
            return Parse(sqlText, pt);
        }

        /// <summary>
        /// The statements one after the other, each ending with the delimiter and a blank line.
        /// </summary>
        public virtual string FormatQuery(string sqlText, ProviderType dt)
        {
            cancelled = false;
            var text = new StringBuilder();
            foreach (var query in Parse(sqlText, dt))
            {
                if (query.QueryType == QueryCommandType.COMMENT)
                {
                    text.AppendLine(query.QueryWithComment.Trim());
                    continue;
                }
                var statement = query.Query.Trim();
                if (!statement.EndsWith(";", StringComparison.Ordinal))
                    statement += ";";
                text.Append(statement).Append(Environment.NewLine).Append(Environment.NewLine);
            }
            return text.ToString();
        }

        public virtual string FormatQuery(string sqlQuery)
        {
            return FormatQuery(sqlQuery, ProviderType.Unknown);
        }

        /// <summary>
        /// The position of s in sqlCmd from n on, ignoring case and skipping quoted text and
        /// comments; -1 when it does not occur.
        /// </summary>
        public int FindDelimter(string sqlCmd, int n, string s)
        {
            if (string.IsNullOrEmpty(sqlCmd) || string.IsNullOrEmpty(s))
                return -1;
            int i = Math.Max(0, n);
            while (i < sqlCmd.Length)
            {
                int skip = SkipQuotedOrComment(sqlCmd, i);
                if (skip > i)
                {
                    i = skip;
                    continue;
                }
                if (string.Compare(sqlCmd, i, s, 0, s.Length, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
                i++;
            }
            return -1;
        }

        /// <summary>
        /// When a quoted string, quoted name or comment starts at i, the position after it;
        /// otherwise i.
        /// </summary>
        protected virtual int SkipQuotedOrComment(string text, int i)
        {
            char c = text[i];
            if (c == '\'' || c == '"' || c == '`')
            {
                int j = i + 1;
                while (j < text.Length)
                {
                    if (text[j] == c)
                    {
                        // A doubled quote is an escaped quote.
                        if (j + 1 < text.Length && text[j + 1] == c)
                        {
                            j += 2;
                            continue;
                        }
                        return j + 1;
                    }
                    if (text[j] == '\\' && c != '"' && j + 1 < text.Length)
                        j++;
                    j++;
                }
                unterminated = true;
                return text.Length;
            }
            if (c == '$' && dollarQuotes && (i == 0 || !IsWordChar(text[i - 1])))
            {
                int j = i + 1;
                while (j < text.Length && (char.IsLetterOrDigit(text[j]) || text[j] == '_'))
                    j++;
                // A tag does not start with a digit, so $1 stays a parameter.
                if (j < text.Length && text[j] == '$' && (j == i + 1 || !char.IsDigit(text[i + 1])))
                {
                    var tag = text.Substring(i, j + 1 - i);
                    int end = text.IndexOf(tag, j + 1, StringComparison.Ordinal);
                    if (end < 0)
                        unterminated = true;
                    return end < 0 ? text.Length : end + tag.Length;
                }
            }
            if (c == '[')
            {
                int end = text.IndexOf(']', i + 1);
                // "[" only opens a name when the closing bracket comes before the line ends.
                int eol = text.IndexOf('\n', i + 1);
                if (end > i && (eol < 0 || end < eol))
                    return end + 1;
                return i;
            }
            if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
            {
                int eol = text.IndexOf('\n', i);
                return eol < 0 ? text.Length : eol + 1;
            }
            if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
            {
                int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                if (end < 0)
                    unterminated = true;
                return end < 0 ? text.Length : end + 2;
            }
            return i;
        }

        private static bool IsComment(string text, int i)
        {
            return i + 1 < text.Length && ((text[i] == '-' && text[i + 1] == '-') || (text[i] == '/' && text[i + 1] == '*'));
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@' || c == '#';
        }

        /// <summary>
        /// The word that starts at i (letters, digits, _ $ @ #), upper case; empty when none does.
        /// </summary>
        private static string WordAt(string text, int i)
        {
            if (i > 0 && IsWordChar(text[i - 1]))
                return string.Empty;
            int j = i;
            while (j < text.Length && IsWordChar(text[j]))
                j++;
            return text.Substring(i, j - i).ToUpperInvariant();
        }

        /// <summary>
        /// The next word after position i, upper case.
        /// </summary>
        private string NextWord(string text, int i)
        {
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                    continue;
                }
                int skip = SkipQuotedOrComment(text, i);
                if (skip > i && IsComment(text, i))
                {
                    i = skip;
                    continue;
                }
                return WordAt(text, i);
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits the script into statements (see the class). Each statement is an ExpressionInfo
        /// with Query (without comments), QueryWithComment, Line and Column (from 1) and Number;
        /// a part holding only comments is a COMMENT, an unterminated quote or comment an ERROR,
        /// and the others are Query until the dialect classifies them.
        /// </summary>
        public List<BaseQueryInfo> Parse(string sqlText, ProviderType pt)
        {
            var result = new List<BaseQueryInfo>();
            if (string.IsNullOrEmpty(sqlText))
                return result;
            var text = sqlText.Replace("\r\n", "\n");
            string delimiter = ";";
            int start = 0, depth = 0, i = 0;
            unterminated = false;
            bool blockStatement = false;
            var words = new List<string>();

            while (i < text.Length && !cancelled)
            {
                char c = text[i];
                // A line that holds only DELIMITER xx (MySQL) sets the delimiter.
                if (AtLineStart(text, i, start) && string.Compare(text, i, "DELIMITER", 0, 9, StringComparison.OrdinalIgnoreCase) == 0 && i + 9 < text.Length && char.IsWhiteSpace(text[i + 9]))
                {
                    int eol = text.IndexOf('\n', i);
                    if (eol < 0)
                        eol = text.Length;
                    var newDelimiter = text.Substring(i + 9, eol - i - 9).Trim();
                    Add(result, text, start, i, pt, false);
                    if (newDelimiter.Length > 0)
                        delimiter = newDelimiter;
                    start = i = Math.Min(text.Length, eol + 1);
                    depth = 0;
                    words.Clear();
                    blockStatement = false;
                    continue;
                }
                // A line that holds only GO ends a batch.
                if (AtLineStart(text, i, start) && IsGoLine(text, i, out int goEnd))
                {
                    Add(result, text, start, i, pt, false);
                    start = i = goEnd;
                    depth = 0;
                    words.Clear();
                    blockStatement = false;
                    continue;
                }
                int skip = SkipQuotedOrComment(text, i);
                if (skip > i)
                {
                    i = skip;
                    continue;
                }
                if (string.Compare(text, i, delimiter, 0, delimiter.Length, StringComparison.Ordinal) == 0 && (depth <= 0 || delimiter != ";"))
                {
                    Add(result, text, start, i, pt, false);
                    i += delimiter.Length;
                    start = i;
                    depth = 0;
                    words.Clear();
                    blockStatement = false;
                    continue;
                }
                if (IsWordChar(c) && (i == 0 || !IsWordChar(text[i - 1])))
                {
                    var word = WordAt(text, i);
                    // A delimiter made of word characters ($$) ends the word.
                    int inWord = word.Length > delimiter.Length ? text.IndexOf(delimiter, i + 1, word.Length - 1, StringComparison.Ordinal) : -1;
                    if (inWord > i)
                        word = word.Substring(0, inWord - i);
                    if (words.Count < 6)
                    {
                        words.Add(word);
                        // CREATE [OR REPLACE] PROCEDURE/FUNCTION/TRIGGER/PACKAGE bodies and
                        // anonymous blocks keep their inner delimiters.
                        if (!blockStatement && (word == "PROCEDURE" || word == "FUNCTION" || word == "TRIGGER" || word == "PACKAGE" || word == "EVENT") && words.Contains("CREATE"))
                            blockStatement = true;
                        if (!blockStatement && words.Count == 1 && (word == "BEGIN" || word == "DECLARE"))
                            blockStatement = true;
                    }
                    if (blockStatement)
                    {
                        if (word == "BEGIN" || (word == "CASE" && depth > 0))
                            depth++;
                        else if (word == "END")
                        {
                            var next = NextWord(text, i + 3);
                            // END IF, END LOOP, END WHILE, END REPEAT close no BEGIN.
                            if (next != "IF" && next != "LOOP" && next != "WHILE" && next != "REPEAT" && next != "FOR")
                                depth--;
                        }
                    }
                    i += Math.Max(1, word.Length);
                    continue;
                }
                i++;
            }
            if (!cancelled)
                Add(result, text, start, text.Length, pt, unterminated);
            return result;
        }

        private static bool AtLineStart(string text, int i, int statementStart)
        {
            int j = i - 1;
            while (j >= 0 && (text[j] == ' ' || text[j] == '\t'))
                j--;
            return j < 0 || text[j] == '\n';
        }

        private static bool IsGoLine(string text, int i, out int next)
        {
            next = i;
            if (string.Compare(text, i, "GO", 0, 2, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int j = i + 2;
            while (j < text.Length && (text[j] == ' ' || text[j] == '\t' || char.IsDigit(text[j])))
                j++;
            if (j < text.Length && text[j] != '\n')
                return false;
            next = Math.Min(text.Length, j + 1);
            return true;
        }

        private void Add(List<BaseQueryInfo> result, string text, int start, int end, ProviderType pt, bool unterminated)
        {
            if (end <= start)
                return;
            var part = text.Substring(start, end - start);
            if (part.Trim().Length == 0)
                return;
            // Directive lines "#Key: value" are no SQL: #Name names the statement's result (a data
            // set's table), #Connection the project connection it runs on, #DataSetName the data set.
            string name = string.Empty, connection = string.Empty;
            var sql = Regex.Replace(part, @"^[ \t]*#(\w+):[ \t]*(.*?)[ \t]*$", m =>
            {
                if (m.Groups[1].Value.Equals("Name", StringComparison.OrdinalIgnoreCase))
                    name = m.Groups[2].Value;
                else if (m.Groups[1].Value.Equals("Connection", StringComparison.OrdinalIgnoreCase))
                    connection = m.Groups[2].Value;
                return string.Empty;
            }, RegexOptions.Multiline);
            var query = RemoveComments(sql).Trim();
            // Line and column of the statement's first character (after white space and
            // comments; of the comment when the part holds only comments).
            int first = start;
            while (first < end)
            {
                if (char.IsWhiteSpace(text[first]))
                {
                    first++;
                    continue;
                }
                int skip = IsComment(text, first) ? SkipQuotedOrComment(text, first) : first;
                if (skip == first || skip >= end)
                    break;
                first = skip;
            }
            if (first >= end || query.Length == 0)
            {
                first = start;
                while (first < end && char.IsWhiteSpace(text[first]))
                    first++;
            }
            int line = 1, lineStart = 0;
            for (int k = 0; k < first; k++)
            {
                if (text[k] == '\n')
                {
                    line++;
                    lineStart = k + 1;
                }
            }
            var info = new ExpressionInfo
            {
                Name = name,
                Connection = connection,
                Query = query,
                FullQuery = query,
                OriginalQuery = part,
                QueryWithComment = part.Trim(),
                Expression = part,
                Line = line,
                Column = first - lineStart + 1,
                LineColumn = line + ":" + (first - lineStart + 1),
                Number = result.Count + 1,
                Id = result.Count + 1,
                QueryType = unterminated ? QueryCommandType.ERROR : query.Length == 0 ? QueryCommandType.COMMENT : QueryCommandType.Query,
                Message = unterminated ? "Unterminated quote or comment." : string.Empty
            };
            result.Add(info);
        }

        /// <summary>
        /// The text without its comments (quoted text is kept as it is).
        /// </summary>
        public string RemoveComments(string text)
        {
            var sb = new StringBuilder(text.Length);
            int i = 0;
            while (i < text.Length)
            {
                int skip = SkipQuotedOrComment(text, i);
                if (skip > i)
                {
                    if (IsComment(text, i))
                        sb.Append(text[i] == '-' ? "\n" : " ");
                    else
                        sb.Append(text, i, skip - i);
                    i = skip;
                    continue;
                }
                sb.Append(text[i]);
                i++;
            }
            return sb.ToString();
        }
    }
}
