/*
 * Splits a SQL script into statements through the base parser, labels each one by its leading
 * keyword so a caller knows whether to expect rows, a row count or nothing, and can also reformat
 * the script. ParseQuery runs base.Parse and then ParseCommand on every item; ParseCommand falls
 * back to procedure detection and then to the CustomCommand hook. FormatQuery reuses ParseQuery
 * and rewrites each statement's text for display. The semicolon helpers decide whether a ';' ends
 * a statement or sits inside a quoted value, using the neighbouring characters and the keyword
 * that follows. The virtual members let subclasses change splitting and trimming.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Parser
{
    public class SqlParser : BaseLangParser
    {
        #region Protected Members

        /// <summary>
        /// Keywords compared case-insensitively against the start of a statement's first token in
        /// ParseCommand, or against the text after a ';' in IsSqlDelimiter.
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
        /// <summary>
        /// "END;" is listed first so FindProcedureEnd includes the semicolon in the procedure text
        /// when one is present.
        /// </summary>
        protected string[] procedureEndTokens = new string[] { "END;", "END" };
        /// <summary>
        /// CheckProcedureStartToken compares each of these with the words after CREATE.
        /// </summary>
        protected string[] procedureStartTokens = new string[] { "PROCEDURE", "FUNCTION", "TRIGGER", "PACKAGE" };

        #endregion Protected Members

        #region Private Members

        private bool commentStart = false;
        private const string cEnd = "*/";
        private const string cStart = "/*";
        private const string comment1 = "--";
        private const string comment2 = "#";

        /// <summary>
        /// Keywords before which FormatSProcedure inserts a line break.
        /// </summary>
        private readonly string[] SPKeyWords = new string[] { "BEGIN", "END", "DECLARE", ";" };
        /// <summary>
        /// Keywords before which FormatQuery inserts a line break when a space stands on both
        /// sides.
        /// </summary>
        private readonly string[] SqlKeyWords = new string[] { "FROM", "WHERE", "ORDER BY", "SET", "CREATE", "ON", "VALUES", " GROUP BY", "HAVING", "AND", "OR" };

        /// <summary>
        /// Set by Cancel and cleared at the start of ParseQuery and FormatQuery.
        /// </summary>
        private bool canceParsing;

        #endregion

        #region Public Methods

        public override void Cancel()
        {
            canceParsing = true;
        }

        /// <summary>
        /// Returns the list base.Parse built, after ParseCommand has overwritten QueryType,
        /// CommandType and sometimes Query on each item in place.
        /// </summary>
        public override List<BaseQueryInfo> ParseQuery(string sqlText, ProviderType pt)
        {
            canceParsing = false;
            List<BaseQueryInfo> queriesInfo = base.Parse(sqlText, pt);
            foreach (BaseQueryInfo item in queriesInfo)
            {
                ParseCommand(item, sqlText, item.Query);
            }

            return queriesInfo;
        }

        public override string FormatQuery(string sqlText, ProviderType dt)
        {
            canceParsing = false;
            StringBuilder sb = new StringBuilder();
            List<BaseQueryInfo> queriesInfo = this.ParseQuery(sqlText, dt);
            int i = 1;
            foreach (BaseQueryInfo item in queriesInfo)
            {
                string sqlCmd = item.Query.TrimEnd(new char[] { '\n' });
                // Removing the statement text from QueryWithComment leaves only the comment text
                // around it; an item without comments gives an empty string after Trim.
                String comment = item.QueryWithComment.Replace(item.Query, " ").Trim();

                // The break goes right before the keyword, so the space stays at the end of the
                // previous line: "SELECT a FROM t" becomes "SELECT a " then a newline and "FROM
                // t".
                foreach (string str in SqlKeyWords)
                {
                    int idx1 = base.FindDelimter(sqlCmd, 0, str);
                    // A match at index 0 ends the loop, so a keyword that opens the statement is
                    // never broken; the idx2 check keeps a keyword at the very end from being read
                    // past the string.
                    while (idx1 > 0)
                    {
                        char ch1 = sqlCmd[idx1 - 1];
                        int idx2 = idx1 + str.Length;
                        if (idx2 < sqlCmd.Length)
                        {
                            char ch2 = sqlCmd[idx2];

                            if (ch1 != '\n' && ch1 == ' ' && ch2 == ' ')
                                sqlCmd = sqlCmd.Insert(idx1, Environment.NewLine);
                        }
                        // Searching again from idx1 + 1 can meet the keyword just shifted right by
                        // the insertion; its preceding character is then the newline's last
                        // character, not a space, so no second break is added.
                        idx1 = base.FindDelimter(sqlCmd, idx1 + 1, str);
                    }
                }

                bool format = false;
                sqlCmd = this.FormatTable(sqlCmd, out format);
                // Trailing spaces are dropped only when a ';' has to be appended.
                if (!sqlCmd.EndsWith(";"))
                    sqlCmd = sqlCmd.TrimEnd(new char[] { ' ' }) + ";";
                // Stripping CR/LF from both ends leaves the two newlines appended next as the only
                // gap between statements.
                sqlCmd = sqlCmd.TrimStart(new char[] { '\r', '\n' });
                sqlCmd = sqlCmd.TrimEnd(new char[] { '\r', '\n' });
                sqlCmd += Environment.NewLine + Environment.NewLine;

                // A non-empty comment is written on its own line directly above its statement.
                if (comment.Length > 0)
                    comment += Environment.NewLine;
                sb.Append(comment + sqlCmd);
                i += 1;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Rewrites "CREATE TABLE name (...)" as the normalised head on one line, then one column
        /// definition per line. Everything from the last ')' on is kept as it is. format
        /// is true for any CREATE TABLE, even when no parentheses are found.
        /// </summary>
        private string FormatTable(string sqlCmd, out bool format)
        {
            format = false;
            sqlCmd = sqlCmd.TrimStart(new char[] { '\r', '\n' });
            // Four pieces are enough to test the first two words; the rest of the statement stays
            // in the last piece.
            string[] firstArray = sqlCmd.Split(spaceChar, 4);
            if (firstArray.Length > 2 && firstArray[0].Equals(create, StringComparison.OrdinalIgnoreCase) && firstArray[1].Equals("TABLE", StringComparison.OrdinalIgnoreCase))
            {
                format = true;
                // The first '(' and the last ')' bound the column list, so parentheses nested
                // inside it stay in the body.
                int idx1 = sqlCmd.IndexOf('(');
                int idx2 = sqlCmd.LastIndexOf(')');
                if (idx1 == -1 || idx2 == -1)
                    return sqlCmd;

                StringBuilder sb = new StringBuilder();
                string head = sqlCmd.Substring(0, idx1 + 1);
                string tempStr = head.Replace('\t', ' ');
                tempStr = tempStr.Trim(new char[] { '\r', '\n' });
                // Tabs become spaces and empty pieces are dropped, so each word of the head is
                // written back followed by exactly one space.
                string[] secondArray = tempStr.Split(spaceChar, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in secondArray)
                    sb.Append(item.Trim() + " ");
                sb.Append(Environment.NewLine);
                string body = sqlCmd.Substring(idx1 + 1, (idx2 - 1) - idx1);

                // Each comma-separated piece of the body becomes one output line, and the comma is
                // written back after every piece but the last.
                string[] rows = body.Split(new char[] { ',' });
                int i = 0;
                foreach (string str in rows)
                {
                    i++;
                    string tempStr2 = str.Replace('\t', ' ');

                    string[] thirdArray = tempStr2.Split(spaceChar, StringSplitOptions.RemoveEmptyEntries);
                    string column = "";
                    int j = 0;
                    // The first word is padded with tabs, fewer as it gets longer, from seven tabs
                    // under 6 characters to one at 25 or more, so the type column roughly lines
                    // up; middle words get one tab and the last none. Example: "id INT NOT NULL"
                    // becomes "id", seven tabs, then "INT\tNOT\tNULL".
                    foreach (string item in thirdArray)
                    {
                        string tempStr3 = item.Trim();
                        if (tempStr3 == String.Empty)
                            continue;

                        j++;
                        if (j == 1)
                            if (tempStr3.Length < 6)
                                column += tempStr3 + "\t\t\t\t\t\t\t";
                            else if (tempStr3.Length < 11)
                                column += tempStr3 + "\t\t\t\t\t\t";
                            else if (tempStr3.Length < 14)
                                column += tempStr3 + "\t\t\t\t\t";
                            else if (tempStr3.Length < 17)
                                column += tempStr3 + "\t\t\t\t";
                            else if (tempStr3.Length < 20)
                                column += tempStr3 + "\t\t\t";
                            else if (tempStr3.Length < 25)
                                column += tempStr3 + "\t\t";
                            else
                                column += tempStr3 + "\t";
                        else if (j == thirdArray.Length)
                            column += tempStr3.Trim();
                        else
                            column += tempStr3.Trim() + "\t";

                    }
                    if (i < rows.Length)
                        sb.Append(column + "," + Environment.NewLine);
                    else
                        sb.Append(column + Environment.NewLine);
                }
                // The closing ')' and anything after it, such as table options and the ';', are
                // copied unchanged.
                sb.Append(sqlCmd.Substring(idx2));
                return sb.ToString();
            }
            return sqlCmd;
        }

        /// <summary>
        /// Acts only on statements whose first word is CREATE and that contain both '(' and ')';
        /// any other text comes back with just its leading CR/LF removed.
        /// </summary>
        private string FormatSProcedure(string sqlCmd)
        {
            sqlCmd = sqlCmd.TrimStart(new char[] { '\r', '\n' });
            string[] firstArray = sqlCmd.Split(spaceChar, 4);
            if (firstArray.Length > 1 && firstArray[0].Equals(create, StringComparison.OrdinalIgnoreCase))
            {
                int idx1 = sqlCmd.IndexOf('(');
                int idx2 = sqlCmd.LastIndexOf(')');
                if (idx1 == -1 || idx2 == -1)
                    return sqlCmd;

                StringBuilder sb = new StringBuilder();
                string head = sqlCmd.Substring(0, idx1 + 1);
                // Same break insertion as in FormatQuery, driven by SPKeyWords and applied to
                // sqlCmd.
                foreach (string str in SPKeyWords)
                {
                    int idx3 = base.FindDelimter(sqlCmd, 0, str);
                    while (idx3 > 0)
                    {
                        char ch1 = sqlCmd[idx3 - 1];
                        int idx4 = idx3 + str.Length;
                        if (idx4 < sqlCmd.Length)
                        {
                            char ch2 = sqlCmd[idx4];

                            if (ch1 != '\n' && ch1 == ' ' && ch2 == ' ')
                                sqlCmd = sqlCmd.Insert(idx3, Environment.NewLine);
                        }
                        idx3 = base.FindDelimter(sqlCmd, idx3 + 1, str);
                    }
                }
                sb.Append(Environment.NewLine);

                return sb.ToString();
            }
            return sqlCmd;
        }

        /// <summary>
        /// Returns the first ';' from startIdx on that IsDelimter accepts, stepping over ones
        /// judged to be inside a quoted value; -1 when none is left.
        /// </summary>
        private int FindDelimter(string subSqlCmd, int startIdx)
        {
            int idx1 = subSqlCmd.IndexOf(';', startIdx);
            if (idx1 == -1)
                return -1;

            int tmpIdx = idx1;
            while (!IsDelimter(subSqlCmd, idx1))
            {
                idx1 = subSqlCmd.IndexOf(';', idx1 + 1);
                if (idx1 == -1)
                {
                    break;
                }
            }
            return idx1;
        }

        /// <summary>
        /// Returns false only when both an opening quote before the ';' and a closing quote after
        /// it are found. Example: in "VALUES ('a;b');" the inner ';' has "('" before and "')"
        /// after, so false; at the final ';' the nearest quote is preceded by 'b', so true.
        /// </summary>
        private bool IsDelimter(string subSqlCmd, int startIdx)
        {
            int idx1 = subSqlCmd.IndexOf(';', startIdx);
            // The nearest quote at or before the ';' is the candidate opening quote; with no quote
            // before it the ';' cannot be inside a literal.
            int idx2 = subSqlCmd.LastIndexOf('\'', startIdx);
            if (idx2 == -1)
                return true;

            while (idx2 > 0)
            {
                char ch1 = subSqlCmd[idx2 - 1];
                // Two quotes in a row are an escaped quote inside a literal, so the search jumps
                // past the pair to the quote before them.
                if (ch1 == '\'')
                {
                    idx2 = subSqlCmd.LastIndexOf('\'', idx2 - 2);
                    continue;
                }
                while (ch1 == ' ')
                {
                    ch1 = subSqlCmd[idx2];
                    idx2--;
                }

                // A quote preceded by ',', '=' or '(' counts as opening a value; anything else
                // marks the ';' as outside a literal.
                if (ch1 == ',' || ch1 == '=' || ch1 == '(')
                    break;
                else
                {
                    idx2 = -1;
                    break;
                }
            }
            if (idx2 == -1)
                return true;

            // The candidate closing quote is the next quote after the ';'; it counts when followed
            // by ',', ')' or ';', and a quote that is the last character of the text is kept as
            // closing.
            int idx3 = subSqlCmd.IndexOf('\'', startIdx + 1);
            while (idx3 > 0)
            {
                if (subSqlCmd.Length <= idx3 + 1)
                    break;
                char ch1 = subSqlCmd[idx3 + 1];
                // A doubled quote is skipped the same way, moving to the next quote after the
                // pair.
                if (ch1 == '\'')
                {
                    idx3 = subSqlCmd.IndexOf('\'', idx3 + 2);
                    continue;
                }
                while (ch1 == ' ')
                {
                    ch1 = subSqlCmd[idx3];
                    idx3++;
                }

                if (ch1 == ',' || ch1 == ')' || ch1 == ';')
                    break;
                else
                {
                    idx3 = -1;
                    break;
                }
            }
            if (idx2 != -1 && idx3 != -1)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the first ';' from start that IsSqlDelimiter accepts; if none is accepted it
        /// returns the last ';' seen, and -1 only when there is no ';'. Example: in "DELETE FROM
        /// t;" the ';' has no keyword after it and is rejected, yet is returned as the last one.
        /// </summary>
        protected virtual int IndexOf(string sqlText, int start)
        {
            int currStart = sqlText.IndexOf(';', start);
            int prevStart = currStart;
            while (currStart != -1)
            {
                prevStart = currStart;
                start = currStart + 1;
                if (IsSqlDelimiter(sqlText, currStart))
                    break;
                currStart = sqlText.IndexOf(';', start);
            }
            return prevStart;
        }

        /// <summary>
        /// Returns the text unchanged; subclasses can override it.
        /// </summary>
        protected virtual string ReplaceDelimeters(string sqlText)
        {
            return sqlText;
        }

        protected virtual string RemoveCommands(string sqlText)
        {
            // Leading spaces only at the start; the empty char array makes TrimEnd remove all
            // trailing whitespace.
            sqlText = sqlText.TrimStart(new char[] { ' ' });
            sqlText = sqlText.TrimEnd(new char[] { });
            return sqlText;
        }

        private void ParseCommand(BaseQueryInfo qdata, string sqlText, string query)
        {
            // Items already typed as no-result, print, declare or comment keep the type they have.
            if (qdata.QueryType == QueryCommandType.NoResultSet || qdata.QueryType == QueryCommandType.Print || qdata.QueryType == QueryCommandType.Declare || qdata.QueryType == QueryCommandType.Comment)
                return;

            // Break Sql Command into tokens 
            string[] commandTokens = query.Split(spaceChar, 20, StringSplitOptions.RemoveEmptyEntries);

            string firstToken = qdata.firstToken;
            string sqlCmd = qdata.Query;
            /// get the command
            if (firstToken.Equals(insert, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.SetQuery;
                qdata.CommandType = QueryCommandType.RecordsAffected;
            }
            else if (firstToken.StartsWith(select, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(explain, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(WITH, StringComparison.OrdinalIgnoreCase)
                 || firstToken.StartsWith(CALL, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(execute, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(DESCRIBE, StringComparison.OrdinalIgnoreCase))
            {
                // Statements starting with SELECT, EXPLAIN, WITH, CALL, EXEC or DESCRIBE are
                // expected to return rows.
                qdata.QueryType = QueryCommandType.ResultSet;
                qdata.CommandType = QueryCommandType.ResultSet;
            }
            else if (firstToken.StartsWith(update, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(drop, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(create, StringComparison.OrdinalIgnoreCase)
                || firstToken.StartsWith(delete, StringComparison.OrdinalIgnoreCase))
            {
                // CREATE lands here whenever qdata.firstToken starts with it, before the procedure
                // check in the last branch.
                qdata.QueryType = QueryCommandType.SetQuery;
                qdata.CommandType = QueryCommandType.ExecutableNonQuery;
            }
            else if (firstToken.StartsWith("print", StringComparison.OrdinalIgnoreCase))
            {
                // Skips the five letters of "print" and surrounding whitespace.
                string str = sqlCmd.TrimStart(new char[] { }).Substring(5).TrimStart(new char[] { });

                qdata.QueryType = QueryCommandType.Print;
                qdata.CommandType = QueryCommandType.ExecutableNonQuery;
            }
            else
            {
                // Reached only when no branch above matches firstToken; ParseProcedureCommand
                // tests commandTokens[0], not firstToken. If neither it nor CustomCommand claims
                // the statement, it gets query type ResultSet, command type ExecutableNonQuery and
                // trimmed text.
                if (this.ParseProcedureCommand(commandTokens, firstToken, sqlText, sqlCmd, qdata))
                {
                    return;
                }
                if (CustomCommand(commandTokens, firstToken, sqlText, sqlCmd, qdata))
                    return;
                qdata.QueryType = QueryCommandType.ResultSet;
                qdata.CommandType = QueryCommandType.ExecutableNonQuery;
                qdata.Query = RemoveCommands(qdata.Query);
            }
        }

        /// <summary>
        /// Subclass hook: returning true means qdata has been set and ParseCommand stops.
        /// </summary>
        protected virtual bool CustomCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            return false;
        }

        /// <summary>
        /// Returns -1 when start lies past the text; start equal to the length passes this check,
        /// and IndexOf then finds no ';' and returns -1 as well.
        /// </summary>
        protected virtual int CustomCommand(string sqlText, int start)
        {
            if (start > sqlText.Length)
                return -1;
            int idx = IndexOf(sqlText, start);
            return idx;
        }

        protected bool IsSqlDelimiter(string str, int idx1)
        {
            // Walks back over spaces to the last non-space before the ';'; afterwards i is one
            // position before that character. Needs idx1 of at least 1.
            var lastChar = str[idx1 - 1];
            var i = idx1 - 2;
            while (lastChar == ' ')
            {
                lastChar = str[i];
                i--;
            }
            // A ')' before the ';' may close a VALUES list; the last single quote before it, or
            // else the last double quote, decides. Example: "VALUES ('a');" finds the quote after
            // 'a', followed by ')' and preceded by 'a', so true.
            if (lastChar == ')')
            {
                int idx2 = str.LastIndexOf('\'', i);
                if (idx2 == -1)
                    idx2 = str.LastIndexOf('"', i);

                if (idx2 != -1)
                {
                    var ch1 = str[idx2 + 1];
                    char nextchar = str[idx2 - 1];
                    i = idx2 + 1;
                    while (ch1 == ' ')
                    {
                        ch1 = str[i];
                        i++;
                    }

                    var tmplastchar = str[i];

                    // A quote preceded by a backslash or '(' fails this test, and the decision
                    // falls through to the keyword check below.
                    if ((tmplastchar == ',' || tmplastchar == ')') && nextchar != '\\' && nextchar != '(')
                        return true;

                }
                else
                {
                    return true; //If we don't find a matching quotes we will return true                
                }
            }

            // Otherwise the ';' ends a statement only when the text after it, past leading
            // whitespace, starts with one of these keywords as a prefix: "SELECT 1; SELECT 2"
            // splits, while a ';' with nothing after it gives false.
            var i2 = idx1 + 1;
            if (i2 <= str.Length)
            {
                string newStr = str.Substring(idx1 + 1).TrimStart(new char[] { });
                if (newStr.StartsWith(insert, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(select, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(create, StringComparison.OrdinalIgnoreCase)
                     || newStr.StartsWith(update, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(drop, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(commit, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(grant, StringComparison.OrdinalIgnoreCase)
                     || newStr.StartsWith(revoke, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(alter, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(trigger, StringComparison.OrdinalIgnoreCase)
                     || newStr.StartsWith(delete, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(merge, StringComparison.OrdinalIgnoreCase) || newStr.StartsWith(execute, StringComparison.OrdinalIgnoreCase)
                     || newStr.StartsWith(WITH, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Appends ";" and the text from tempstart up to the first ";" separator. 
        /// </summary>
        protected string ParseInsertCommand(string sqlCmd, string sqlText, int tempstart, out int newstart)
        {
            sqlCmd += ";";
            int start = tempstart;
            int cur_start = sqlText.IndexOf(';', start);
            int prev_start = cur_start;
            while (cur_start != -1)
            {
                prev_start = cur_start;
                start = cur_start + 1;
                if (IsSqlDelimiter(sqlText, cur_start))
                    break;
                cur_start = sqlText.IndexOf(';', start);
            }
            // When no ';' is accepted, prev_start still holds the last one found, so the text up
            // to it is appended.
            if (prev_start != -1)
            {
                int len = prev_start - tempstart;
                string str = sqlText.Substring(tempstart, len).Trim();
                sqlCmd += str;
            }

            // newstart is one past the last ';' examined; with no ';' at all it equals tempstart
            // and only ";" was appended.
            newstart = start;
            return sqlCmd;
        }

        /// <summary>
        /// Tries "END;" before "END", so any "END;" from start on wins even if a bare "END" comes
        /// earlier; matching is a case-insensitive substring search. Example: "BEGIN x; END;" gives
        /// the index of "END;" and endLen 4; neither found gives -1 and 0.
        /// </summary>
        public int FindProcedureEnd(string sqlText, int start, out int endLen)
        {
            foreach (string str in procedureEndTokens)
            {
                int idx = sqlText.IndexOf(str, start, StringComparison.OrdinalIgnoreCase);
                if (idx != -1)
                {
                    endLen = str.Length;
                    return idx;
                }
            }
            endLen = 0;
            return -1;
        }

        protected bool ParseProcedureCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // The end search starts at offset 0 of sqlText, so Query becomes the script from its
            // beginning through the end token, trimmed; without an end token Query keeps the
            // statement's own text. QueryType becomes SetQuery, CommandType is left as it was, and
            // true stops further classification.
            if (CheckProcedureStartToken(sqlTokens))
            {
                int endLen = 0;
                int tempStart = 0;
                int sqlLen = 0;
                int next_start = -1;

                int idy = this.FindProcedureEnd(sqlText, tempStart, out endLen);
                if (idy != -1)
                    next_start = idy;

                if (next_start != -1)
                {
                    sqlLen = (next_start + endLen) - tempStart;
                    sqlCmd = sqlText.Substring(tempStart, sqlLen).Trim();
                    qdata.QueryType = QueryCommandType.SetQuery;
                    qdata.Query = RemoveCommands(sqlCmd);
                }
                else
                {
                    sqlLen = sqlText.Length - tempStart;
                    qdata.QueryType = QueryCommandType.SetQuery;
                    qdata.Query = RemoveCommands(sqlCmd);
                }

                return true;
            }
            return false;
        }

        protected bool CheckProcedureStartToken(string[] sqlTokens)
        {
            // More than two tokens with CREATE first; any later token exactly matching a start
            // keyword counts, so "CREATE OR REPLACE PROCEDURE p" matches at its fourth token.
            if (sqlTokens.Length > 2 && sqlTokens[0].Equals(create, StringComparison.OrdinalIgnoreCase))
            {
                for (int i = 1; i < sqlTokens.Length; i++)
                {
                    string token = sqlTokens[i];

                    foreach (string str in procedureStartTokens)
                        if (str.Equals(token, StringComparison.OrdinalIgnoreCase))
                            return true;
                }
            }
            return false;
        }

        #endregion Protected Methods
    }
}
