/*
 * PostgreSQL dialect hook for the shared SQL parser. The constructor sets the phrases that may
 * close a procedure body and turns on dollar-quote handling in the base parser. CustomCommand
 * treats WITH statements as queries and rewrites DESC into an INFORMATION_SCHEMA column lookup.
 * RemovePostgreComments separately strips blank lines and whole-line "--" comments from a script.
 */
using Cymevio.Database.Objects;
using System;
using System.Text;

namespace Cymevio.Scripting.Engine.Sql
{

    public class PostgreParser : SqlParser
    {
        private const string explain = "EXPLAIN";
        private const string exec = "EXEC";
        private const string with = "WITH";
        private const string _DESCRIBE = "DESC";
        private const string comment1 = "--";

        private readonly string descCmd = "select column_name, data_type, character_maximum_length from INFORMATION_SCHEMA.COLUMNS where table_name = '{0}'";

        public PostgreParser()
        {
            // "plpgsql;" comes first, so a body closed by a LANGUAGE plpgsql clause can be matched
            // as well as one closed by END.
            this.procedureEndTokens = new string[] { "plpgsql;", "END;", "END" };
            this.dollarQuotes = true;
        }

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {

            // do not add to string[] sqlToken, as it causes an empty line result
            // set value fields for the class
            if (firstToken.StartsWith(PostgreParser.with, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            else if (firstToken.StartsWith(_DESCRIBE, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                // A bare DESC with no table name is still claimed as a query, but its query text
                // is not set here.
                if (sqlToken.Length > 1)
                    qdata.Query = string.Format(this.descCmd, sqlToken[1]?.Replace("'", "''"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each line is trimmed. Lines that are empty or start with "--" are dropped, and every
        /// kept line is followed by the base class's empty separator. A "--" comment after code on
        /// the same line is kept.
        /// </summary>
        public string RemovePostgreComments(string sqlText)
        {
            string[] tokens = sqlText.Split('\n');
            StringBuilder strBuilder = new StringBuilder(sqlText.Length);
            foreach (string line in tokens)
            {
                string line2 = line.Trim();

                // empty lines break parser
                if (line2 == string.Empty)
                    continue;

                // whole line comments 
                if (line2.StartsWith(PostgreParser.comment1, StringComparison.Ordinal))
                    continue;

                strBuilder.Append(line2 + empty);

            }
            return strBuilder.ToString();
        }
    }

}
