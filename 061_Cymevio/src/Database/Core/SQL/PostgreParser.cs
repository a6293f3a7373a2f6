/*
 * Adds PostgreSQL handling to the base parser: WITH statements run as queries, and DESC is
 * rewritten into a column lookup in INFORMATION_SCHEMA.
 */
using System.Text;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class PostgreParser : SqlParser
    {
        const string explain = "EXPLAIN";
        const string exec = "EXEC";
        const string comment1 = "--";
        const string with = "WITH";
        private const string _DESCRIBE = "DESC";
        private readonly string descCmd = "select column_name, data_type, character_maximum_length from INFORMATION_SCHEMA.COLUMNS where table_name = '{0}'";

        public PostgreParser()
        {
            // These are base-class fields: the tokens that may end a procedure body, and the
            // switch for dollar-quoted strings.
            procedureEndTokens = new[] { "plpgsql;", "END;", "END" };
            dollarQuotes = true;
        }

        /// <summary>
        /// Returning true tells the caller that qdata has been filled in. Returning false leaves
        /// the statement to the base parser's normal handling.
        /// </summary>
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // Any first token that starts with "WITH" is run as a query using the whole command
            // text.
            if (firstToken.StartsWith(with, System.StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            else if (firstToken.StartsWith(_DESCRIBE, System.StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                // With no table token, Query is left unchanged, but the statement is still marked
                // as a Query and handled.
                if (sqlToken.Length > 1)
                    qdata.Query = string.Format(descCmd, sqlToken[1]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops blank lines and lines that begin with "--", and trims the rest. Each kept line is
        /// followed by the base class's empty value. Comments placed after code on the same line
        /// are kept.
        /// </summary>
        public string RemovePostgreComments(string sqlText)
        {
            string[] lines = sqlText.Split('\n');
            var text = new StringBuilder(sqlText.Length);

            foreach (var s in lines)
            {
                string temp = s.Trim();
                if (temp == string.Empty)
                    continue;
                if (temp.StartsWith(comment1, System.StringComparison.Ordinal))
                    continue;
                text.Append(temp + empty);
            }
            return text.ToString();
        }
    }
}
