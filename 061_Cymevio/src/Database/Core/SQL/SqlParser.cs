/*
 * Splits SQL script text into statements through the base Parse, then classifies each statement by
 * its first token into query and command types, and can also reformat a script for display.
 * ParseQuery drives classification. ParseCommand tries fixed keyword groups first, then procedure
 * detection, then the CustomCommand hook that dialect subclasses override, and finally a default.
 * FormatQuery reuses ParseQuery, then breaks lines before clause keywords and lays out CREATE
 * TABLE column lists. The semicolon helpers decide whether a ';' ends a statement or sits inside a
 * quoted value or value list. canceParsing is cleared at the start of each public parse or format
 * call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Language;
using System.Text;
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Database.Objects;
using Cymevio.Database.Parser;

namespace Cymevio.Database.Core.SQL
{
    public class SqlParser : BaseLangParser
    {
        /// <summary>
        /// Block keywords before which FormatSProcedure inserts a line break when spaces surround
        /// them.
        /// </summary>
        private readonly string[] SPKeyWords =
		{
			"BEGIN", "END", "DECLARE", ";"
		};

        /// <summary>
        /// Clause keywords before which FormatQuery inserts a line break when a space precedes and
        /// follows them; "GROUP BY" carries its own leading space.
        /// </summary>
        private readonly string[] SqlKeyWords =
		{
			"FROM", "WHERE", "ORDER BY", "SET", "CREATE", "ON", "VALUES", " GROUP BY", "HAVING", "AND", "OR"
		};

        /// <summary>
        /// Closing markers that FindProcedureEnd tries in array order; subclasses may replace the
        /// array, as InformixParser does in its constructor.
        /// </summary>
        protected string[] procedureEndTokens = { "END;", "END" };
        /// <summary>
        /// Object kinds that, after a leading CREATE, make CheckProcedureStartToken treat a
        /// statement as a procedure-like block.
        /// </summary>
        protected string[] procedureStartTokens = { "PROCEDURE", "FUNCTION", "TRIGGER", "PACKAGE" };

        /// <summary>
        /// Keywords compared against first tokens and against the text that follows a ';'. Except
        /// for the INSERT check in ParseCommand, the comparisons are case-insensitive prefix tests.
        /// </summary>
        protected const string select = "SELECT";
        protected const string WITH = "WITH";
        protected const string DESCRIBE = "DESCRIBE";
        private const string explain = "EXPLAIN";
        private const string execute = "EXEC";
        private const string CALL = "CALL";
        protected const string show = "SHOW";
        protected const string insert = "INSERT";
        protected const string delete = "DELETE";
        protected const string drop = "DROP";
        protected const string update = "UPDATE";
        protected const string merge = "MERGE";
        protected const string procedure = "PROCEDURE";
        protected const string create = "CREATE";
        protected const string function = "FUNCTION";
        protected const string trigger = "TRIGGER";
        protected const string commit = "COMMIT";
        protected const string grant = "GRANT";
        protected const string revoke = "REVOKE";
        protected const string alter = "ALTER";
        protected const string empty = " \n";


        private const string cEnd = "*/";
        private const string cStart = "/*";
        private const string comment1 = "--";
        private const string comment2 = "#";
        private bool commentStart = false;
        /// <summary>
        /// Set by Cancel; ParseQuery and FormatQuery clear it before they start.
        /// </summary>
        private bool canceParsing = false;

        public void Cancel()
        {
            canceParsing = true;
        }

        /// <summary>
        /// The base Parse splits the script into statements, and ParseCommand then classifies each
        /// one. ParseCommand also receives the whole script, because procedure detection searches
        /// it from the start.
        /// </summary>
        public List<BaseQueryInfo> ParseQuery(string sqlText, ProviderType pt)
        {
            canceParsing = false;
            List<BaseQueryInfo> queries = base.Parse(sqlText, pt);
            foreach (BaseQueryInfo qdata in queries)
            {
                ParseCommand(qdata, sqlText, qdata.Query);
            }

            return queries;
        }

        /// <summary>
        /// The output keeps each statement's leading comment on its own line, followed by the
        /// statement ending in ';' and then a blank line.
        /// </summary>
        public string FormatQuery(string sqlText, ProviderType dt)
        {
            canceParsing = false;
            StringBuilder strBuilder = new StringBuilder();
            List<BaseQueryInfo> stmts = ParseQuery(sqlText, dt);
            int i = 1;
            foreach (BaseQueryInfo data in stmts)
            {
                string query = data.Query.TrimEnd('\n');
                // Replacing the statement text inside its commented form and trimming leaves only
                // the comment before it, or an empty string when there is none.
                string querywithcomment = data.QueryWithComment.Replace(data.Query, " ").Trim();
                foreach (string s in SqlKeyWords)
                {
                    // Only matches after position 0 are handled; a match at position 0 ends the
                    // search for that keyword, so a keyword that opens the statement is never
                    // moved.
                    int idx = FindDelimter(query, 0, s);
                    while (idx > 0)
                    {
                        char c = query[idx - 1];
                        int o = idx + s.Length;
                        // When the keyword ends the query exactly, o equals query.Length and
                        // there is no following character to check.
                        if (o < query.Length)
                        {
                            char c1 = query[o];
                            // Example: with FROM found at 9 in "SELECT a FROM t", query[8] and
                            // query[13] are both spaces, so a line break goes in at 9. If the same
                            // FROM is found again, the character before it is the '\n' of that
                            // break, so it is not split twice.
                            if ((c != '\n' && c == ' ') && c1 == ' ')
                                query = query.Insert(idx, Environment.NewLine);
                        }
                        idx = FindDelimter(query, idx + 1, s);
                    }
                }
                bool needDelimter = false;
                // Runs after keyword breaking, and re-lays out the whole statement only for CREATE
                // TABLE.
                query = FormatTable(query, out needDelimter);
                // A ';' is added only when missing, after trailing spaces are dropped, so a
                // statement that already ends in ';' is not doubled.
                if (!query.EndsWith(";"))
                    query = query.TrimEnd(' ') + ";";
                query = query.TrimStart('\r', '\n');
                query = query.TrimEnd('\r', '\n');

                query = query + Environment.NewLine + Environment.NewLine;
                if (querywithcomment.Length > 0)
                    querywithcomment = querywithcomment + Environment.NewLine;
                strBuilder.Append(querywithcomment + query);
                i++;
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Text up to the first '(' is collapsed to single spaces, and then each comma-separated
        /// column goes on its own line with its name padded by tabs. format reports whether the
        /// statement was recognized as CREATE TABLE, even when it has no parentheses.
        /// </summary>
        private string FormatTable(string sqlCmd, out bool format)
        {
            format = false;
            sqlCmd = sqlCmd.TrimStart('\r', '\n');
            string[] tokens = sqlCmd.Split(spaceChar, 4);
            // The split yields at most four pieces, so only the first two words are compared. More
            // than two pieces are needed, so a bare "CREATE TABLE" is left as it is.
            if ((tokens.Length > 2 && tokens[0].Equals(create, StringComparison.OrdinalIgnoreCase) &&
                 tokens[1].Equals("TABLE", StringComparison.OrdinalIgnoreCase)))
            {
                format = true;
                // Columns lie between the first '(' and the last ')'; anything after the last ')'
                // is kept as it is.
                int start = sqlCmd.IndexOf('(');
                int end = sqlCmd.LastIndexOf(')');
                if (start != -1 && end != -1)
                {
                    StringBuilder strBuilder = new StringBuilder();
                    string sqlS = sqlCmd.Substring(0, start + 1);
                    string sql = sqlS.Replace('\t', ' ');
                    sql=sql.Trim('\r', '\n');
                    var tokens1 = sql.Split(spaceChar, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var tok in tokens1)
                    {
                        strBuilder.Append(tok.Trim() + " ");
                    }
                    
                    strBuilder.Append(Environment.NewLine);
                    // This is the text strictly between the first '(' and the last ')'. For
                    // example, "(id int, name varchar)" gives "id int, name varchar", which splits
                    // into two column definitions.
                    string colformat = sqlCmd.Substring(start + 1, end - 1 - start);
                    var coldefs = colformat.Split(',');
                    int colCount = 0;
                    foreach (var columndfs in coldefs)
                    {
                        colCount++;
                        string defs = columndfs.Replace('\t', ' ');
                        string[] ldesvar = defs.Split(spaceChar, StringSplitOptions.RemoveEmptyEntries);
                        string newcoldesc = "";
                        int j=0;
                        foreach (var str2 in ldesvar)
                        {
                            string str = str2.Trim();
                            if (str == string.Empty)
                                continue;
                            j++;
                            if (j == 1)
                            {
                                // Tab padding depends on name length: under 6 gets seven tabs,
                                // under 11 six, under 14 five, under 17 four, under 20 three,
                                // under 25 two, and otherwise one. So "id" (2) gets seven and
                                // "customer_name" (13) gets five.
                                if (str.Length < 6)
                                    newcoldesc = newcoldesc + str + "\t\t\t\t\t\t\t";
                                else if (str.Length < 11)
                                    newcoldesc = newcoldesc + str + "\t\t\t\t\t\t";
                                else if (str.Length < 14)
                                    newcoldesc = newcoldesc + str + "\t\t\t\t\t";
                                else if (str.Length < 17)
                                    newcoldesc = newcoldesc + str + "\t\t\t\t";
                                else if (str.Length < 20)
                                    newcoldesc = newcoldesc + str + "\t\t\t";
                                else if (str.Length < 25)
                                    newcoldesc = newcoldesc + str + "\t\t";
                                else
                                    newcoldesc = newcoldesc + str + "\t";
                            }
                            else
                            {
                                // Later words are tab-separated, with no tab after the last word
                                // of the column.
                                if (j == ldesvar.Length)
                                    newcoldesc += str.Trim();
                                else
                                    newcoldesc = newcoldesc + str.Trim() + "\t";
                            }
                        }
                        // A comma is written after every column except the last, which restores
                        // the separators removed by the split.
                        if (colCount < coldefs.Length)
                            strBuilder.Append(newcoldesc + "," + Environment.NewLine);
                        else
                            strBuilder.Append(newcoldesc + Environment.NewLine);
                    }
                    // The appended text starts at the last ')' itself, so the closing parenthesis
                    // and any options or ';' after it stay as written.
                    strBuilder.Append(sqlCmd.Substring(end));
                    return strBuilder.ToString();
                }
                return sqlCmd;
            }

            return sqlCmd;
        }

        /// <summary>
        /// Formats only when the first token is CREATE and the text contains both '(' and ')'.
        /// Otherwise the input is returned with its leading line breaks stripped.
        /// </summary>
        private string FormatSProcedure(string sqlCmd)
        {
            sqlCmd = sqlCmd.TrimStart('\r', '\n');
            string[] tokens = sqlCmd.Split(spaceChar, 4);
            if ((tokens.Length > 1 && tokens[0].Equals(create, StringComparison.OrdinalIgnoreCase)))
            {
                int start = sqlCmd.IndexOf('(');
                int end = sqlCmd.LastIndexOf(')');
                if (start != -1 && end != -1)
                {
                    StringBuilder strBuilder = new StringBuilder();
                    string blockstrt = sqlCmd.Substring(0, start + 1);
                    foreach (string s in SPKeyWords)
                    {
                        int idx = FindDelimter(sqlCmd, 0, s);
                        while (idx > 0)
                        {
                            char c = sqlCmd[idx - 1];
                            int o = idx + s.Length;
                            if (o <= sqlCmd.Length)
                            {
                                char c1 = sqlCmd[o];
                                if ((c != '\n' && c == ' ') && c1 == ' ')
                                    sqlCmd = sqlCmd.Insert(idx, Environment.NewLine);
                            }
                            idx = FindDelimter(sqlCmd, idx + 1, s);
                        }
                    }
                    strBuilder.Append(Environment.NewLine);
                    return strBuilder.ToString();
                }
                return sqlCmd;
            }

            return sqlCmd;
        }


        /// <summary>
        /// Returns the first ';' at or after startIdx that IsDelimter accepts, or -1 when none is
        /// accepted. Example: in "VALUES ('a;b');" the ';' at 10 lies inside the literal and is
        /// skipped, and the one at 14 is returned.
        /// </summary>
        private int FindDelimter(string subSqlCmd, int startIdx)
        {
            int i = subSqlCmd.IndexOf(';', startIdx);
            if (i == -1)
                return -1;
            else
            {
                int idx = i;
                while (!IsDelimter(subSqlCmd, i))
                {
                    i = subSqlCmd.IndexOf(';', i + 1);
                    if (i == -1)
                        break;
                }
                return i;
            }
        }

        private bool IsDelimter(string subSqlCmd, int startIdx)
        {
            int index = subSqlCmd.IndexOf(';', startIdx);
            // Looks back from the ';' for the nearest quote; when there is no quote before it, the
            // ';' cannot be inside a literal.
            int sIdx = subSqlCmd.LastIndexOf('\'', startIdx);
            if (sIdx == -1)
                return true;
            else
            {
                // A quote preceded by another quote is an escaped pair, so the search jumps back
                // past both. A quote preceded by ',', '=' or '(' is taken to open a literal, and
                // anything else ends the check as not inside one.
                while (sIdx > 0)
                {
                    char c = subSqlCmd[sIdx - 1]; //get char before '
                    if (c == '\'')
                    {
                        sIdx = subSqlCmd.LastIndexOf('\'', sIdx - 2);
                    }
                    else
                    {
                        while (c == ' ')
                        {
                            c = subSqlCmd[sIdx];
                            sIdx = sIdx - 1;
                        }
                        if (c == ',' || c == '=' || c == '(')
                            break;
                        else
                        {
                            sIdx = -1;
                            break;
                        }
                    }
                }
                if (sIdx == -1)
                    return true;
                else
                {
                    // now check after the last '
                    int eIdx = subSqlCmd.IndexOf('\'', startIdx + 1);
                    while (eIdx > 0)
                    {
                        if (subSqlCmd.Length <= eIdx + 1)
                            break;
                        char c = subSqlCmd[eIdx + 1]; //get char after '
                        if (c == '\'')
                        {
                            eIdx = subSqlCmd.IndexOf('\'', eIdx + 2);
                        }
                        else
                        {
                            while (c == ' ')
                            {
                                c = subSqlCmd[eIdx];
                                eIdx = eIdx + 1;
                            }
                            if (c == ',' || c == ')' || c == ';') //will not check for '='
                                break;
                            else
                            {
                                eIdx = -1;
                                break;
                            }
                        }
                    }
                    // The result is false only when both an opening and a closing quote qualified.
                    // For the ';' at 10 in "VALUES ('a;b');", the quote at 8 follows '(' and the
                    // quote at 12 is followed by ')', so the result is false.
                    if (sIdx != -1 && eIdx != -1)
                        return false;
                    else
                        return true;
                }
            }
        }

        /// <summary>
        /// Returns the first ';' from start that IsSqlDelimiter accepts. When none qualifies it
        /// still returns the last ';' it examined, and it returns -1 only when there is no ';' at
        /// all. In "SELECT 1;" the final ';' fails the test because nothing follows it, yet it is
        /// still returned.
        /// </summary>
        protected virtual int IndexOf(string sqlText, int start)
        {
            int i = sqlText.IndexOf(';', start);
            int idx = i;
            while (i != -1)
            {

                idx = i;
                start = i + 1;
                if (IsSqlDelimiter(sqlText, i))
                    break;
                i = sqlText.IndexOf(';', start);
            }
            return idx;
        }

        /// <summary>
        /// Dialect hook; the base version returns the text unchanged.
        /// </summary>
        protected virtual string ReplaceDelimeters(string sqlText)
        {
            return sqlText;
        }
        /// <summary>
        /// Drops leading spaces only but all trailing whitespace, so leading line breaks stay.
        /// </summary>
        protected virtual string RemoveCommands(string sqlText)
        {
            sqlText = sqlText.TrimStart(' ');
            sqlText = sqlText.TrimEnd();
            return sqlText;
        }

        /// <summary>
        /// Comment, print, EOF and error entries from the base parse keep their types. The branches
        /// are tested in order and are prefix tests, so a first token such as EXECUTE already
        /// matches EXEC. The procedure check and the CustomCommand hook run only for first tokens
        /// that match none of the groups.
        /// </summary>
        private void ParseCommand(BaseQueryInfo qdata, string sqlText, string query)
        {
            if (qdata.QueryType == QueryCommandType.COMMENT ||
                qdata.QueryType == QueryCommandType.PRINT ||
                qdata.QueryType == QueryCommandType.EOF ||
                qdata.QueryType == QueryCommandType.ERROR)
                return;
            // The split yields at most 20 pieces, so the last piece may hold the rest of the
            // statement; CheckProcedureStartToken sees only these pieces.
            string[] sqlTokens = query.Split(spaceChar, 20, StringSplitOptions.RemoveEmptyEntries);
            string firstToken = qdata.firstToken;
            string sqlCmd = qdata.Query;
            // INSERT must equal the token exactly, unlike the prefix tests below.
            if (firstToken.Equals(insert, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.INSERT;
                qdata.CommandType = QueryCommandType.SINSERT;
            }
            else if (firstToken.StartsWith(select, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(explain, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(WITH, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(CALL, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(execute, StringComparison.OrdinalIgnoreCase)||
                     firstToken.StartsWith(DESCRIBE, StringComparison.OrdinalIgnoreCase)
                     )
            {
                qdata.QueryType = QueryCommandType.SELECT;
                qdata.CommandType = QueryCommandType.SELECT;
            }
            else if (firstToken.StartsWith(update, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(drop, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(create, StringComparison.OrdinalIgnoreCase) ||
                     firstToken.StartsWith(delete, StringComparison.OrdinalIgnoreCase))
            {
                // These share QueryType INSERT with inserts but are marked COMMAND rather than
                // SINSERT.
                qdata.QueryType = QueryCommandType.INSERT;
                qdata.CommandType = QueryCommandType.COMMAND;
            }
            else if (firstToken.StartsWith("print", StringComparison.OrdinalIgnoreCase))//MSSQL
            {
                string temp = sqlCmd.TrimStart();
                string msg = temp.Substring(5).TrimStart(); //5-> print
                // Reclassified as PRINT, one of the types that ParseCommand skips on entry.
                qdata.QueryType = QueryCommandType.PRINT;
                qdata.CommandType = QueryCommandType.COMMAND;
            }
            else if (ParseProcedureCommand(sqlTokens, firstToken, sqlText, sqlCmd, qdata))//SP
            {
                // The procedure branch has already set the type and text, so nothing here
                // overwrites them.
                return;
            }
            else if (CustomCommand(sqlTokens, firstToken, sqlText, sqlCmd, qdata))
            {
                return;
            }
            else
            {
                // Fallback for first tokens no branch recognized: the statement is classified as
                // SELECT/COMMAND and its text is trimmed by RemoveCommands.
                qdata.QueryType = QueryCommandType.SELECT;
                qdata.CommandType = QueryCommandType.COMMAND;
                qdata.Query=RemoveCommands(qdata.Query);
            }
        }

        /// <summary>
        /// Dialect hook: return true after setting qdata to stop ParseCommand, or false to let the
        /// SELECT/COMMAND fallback apply.
        /// </summary>
        protected virtual bool CustomCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            return false;
        }

        /// <summary>
        /// Returns -1 when start is past the end. A start equal to the length is allowed and yields
        /// -1 from IndexOf, since no ';' can follow.
        /// </summary>
        protected virtual int CustomCommand(string sqlText, int start)
        {
            if (start > sqlText.Length)
                return -1;
            int idx = IndexOf(sqlText, start);
            return idx;
        }
        /// <summary>
        /// Decides whether the ';' at idx1 ends a statement. idx1 must be at least 1, because the
        /// character before it is read, and spaces before the ';' are skipped.
        /// </summary>
        protected bool IsSqlDelimiter(string str, int idx1)
        {
            char c0 = str[idx1 - 1];
            int j = idx1 - 2;
            while (c0 == ' ')
            {
                c0 = str[j];
                j--;
            }
            // After a ')', the last single quote, or double quote if there is no single one, is
            // checked. If ',' or ')' follows it and neither '\' nor '(' precedes it, the ';' is a
            // delimiter. For "VALUES (1, 'x');" the quote after x is followed by ')' and preceded
            // by 'x', so it counts; a ')' with no quote before it counts as well.
            if (c0 == ')')
            {
                int ssIdx = str.LastIndexOf('\'', j);
                if (ssIdx == -1)
                    ssIdx = str.LastIndexOf('"', j);
                if (ssIdx != -1)
                {
                    char c3 = str[ssIdx + 1];
                    char c4 = str[ssIdx - 1];
                    j = ssIdx + 1;
                    while (c3 == ' ')
                    {
                        c3 = str[j];
                        j++;
                    }
                    char c5 = str[j];
                    if ((c5 == ',' || c5 == ')') && (c4 != '\\') && c4 != '(')
                        return true;
                }
                else
                {
                    return true;
                }
            }
            // Otherwise the ';' counts only when the following text, after leading whitespace,
            // begins with one of these keywords. At the end of the text the remainder is empty, so
            // the result is false.
            int idx2 = idx1 + 1; //index of next char
            if (idx2 <= str.Length)
            {
                string qstr = str.Substring(idx1 + 1).TrimStart();
                if (qstr.StartsWith(insert, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(select, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(create, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(update, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(drop, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(commit, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(grant, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(revoke, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(alter, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(trigger, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(delete, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(merge, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(execute, StringComparison.OrdinalIgnoreCase) ||
                    qstr.StartsWith(WITH, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends ';' and then the text from tempstart up to, but not including, the next ';' that
        /// IsSqlDelimiter accepts (or the last ';' found when none is accepted), trimmed. newstart
        /// is one past the last ';' examined, or tempstart when there is none. Example: sqlCmd "A",
        /// sqlText "B; SELECT 1;", tempstart 0: the ';' at 1 is followed by SELECT, so the result
        /// is "A;B" and newstart is 2.
        /// </summary>
        protected string ParseInsertCommand(string sqlCmd, string sqlText, int tempstart, out int newstart)
        {
            sqlCmd += ";";
            int start = tempstart;
            // The search starts at tempstart, so only a delimiter after this statement's start
            // can be chosen.
            int i = sqlText.IndexOf(';', start);
            int idx = i;

            while (i != -1)
            {

                idx = i;
                start = i + 1;
                if (IsSqlDelimiter(sqlText, i))
                    break;
                i = sqlText.IndexOf(';', start);
            }
            if (idx != -1)
            {
                int scnt = idx - tempstart;
                sqlCmd += sqlText.Substring(tempstart, scnt).Trim();
            }
            newstart = start;
            return sqlCmd;
        }

        /// <summary>
        /// Each side is checked only when the token begins or ends with a letter or digit, so
        /// "END;" is bounded on the left only. "END" inside "APPEND" fails because 'P' precedes it,
        /// and "END" in "ENDING" fails because 'I' follows it.
        /// </summary>
        private static bool IsWholeToken(string text, int i, string token)
        {
            if (char.IsLetterOrDigit(token[0]) && i > 0 &&
                (char.IsLetterOrDigit(text[i - 1]) || text[i - 1] == '_'))
                return false;
            int e = i + token.Length;
            if (char.IsLetterOrDigit(token[token.Length - 1]) && e < text.Length &&
                (char.IsLetterOrDigit(text[e]) || text[e] == '_'))
                return false;
            return true;
        }

        /// <summary>
        /// The search is case-insensitive and matches a token only where it is not part of a
        /// longer word such as "APPEND".
        /// </summary>
        public int FindProcedureEnd(string sqlText, int start, out int endLen)
        {
            // Tokens are tried in array order, and the first one with any whole match wins, even
            // if a later token occurs earlier in the text. endLen is that token's length, or 0
            // together with a result of -1 when nothing matches.
            foreach (string s in procedureEndTokens)
            {
                int i = sqlText.IndexOf(s, start, StringComparison.OrdinalIgnoreCase);
                while (i != -1 && !IsWholeToken(sqlText, i, s))
                    i = sqlText.IndexOf(s, i + 1, StringComparison.OrdinalIgnoreCase);
                if (i != -1)
                {
                    endLen = s.Length;
                    return i;
                }
            }
            endLen = 0;
            return -1;
        }

        /// <summary>
        /// Applies only to CREATE statements that name a procedure kind. The end marker is searched
        /// in sqlText from position 0, and on a match the query becomes the text from its start
        /// through the marker; for "CREATE PROCEDURE p AS BEGIN SELECT 1; END;" that is the whole
        /// text. Without a marker the statement text is kept, and either way the type is INSERT and
        /// true is returned.
        /// </summary>
        protected bool ParseProcedureCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (CheckProcedureStartToken(sqlTokens))
            {
                int endLen = 0, start = 0, length = 0, end = -1;
                int result = FindProcedureEnd(sqlText, start, out endLen);
                if (result != -1)
                    end = result;
                if (end != -1)
                {
                    length = (end + endLen) - start;
                    sqlCmd = sqlText.Substring(start, length).Trim();
                    qdata.QueryType = QueryCommandType.INSERT;
                    qdata.Query = RemoveCommands(sqlCmd);
                }
                else
                {
                    length = sqlText.Length - start;
                    qdata.QueryType = QueryCommandType.INSERT;
                    qdata.Query = RemoveCommands(sqlCmd);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs more than two tokens with CREATE first, and matches when any later token equals,
        /// ignoring case, an entry of procedureStartTokens. "CREATE OR REPLACE FUNCTION f" matches
        /// at the fourth token, while "CREATE TABLE procedure_log" does not, since only whole
        /// tokens are compared.
        /// </summary>
        protected bool CheckProcedureStartToken(string[] sqlTokens)
        {
            if (sqlTokens.Length > 2 && sqlTokens[0].Equals(create, StringComparison.OrdinalIgnoreCase))
            {
                for (int i = 1; i < sqlTokens.Length; i++)
                {
                    string tk = sqlTokens[i];
                    foreach (string se in procedureStartTokens)
                    {
                        if (se.Equals(tk, StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
            }
            return false;
        }
    }
}
