/*
 * Oracle dialect hook for the shared SQL parser that turns DESC statements into a column listing
 * and leaves all other statements to the base parser.
 */
using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class OracleParser : SqlParser
    {
        private const string desc = "DESC";
        private const string explain = "EXPLAIN";
        private const string analyze = "ANALYZE";

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // A first token starting with DESC, which includes DESCRIBE, gets its query replaced
            // by a user_tab_columns lookup on the second token. Single quotes are doubled so the
            // name stays inside the literal, so DESC emp filters on table_name='emp'.
            if (firstToken.StartsWith(OracleParser.desc, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                // replace with describe sql
                string sqltext = @"SELECT
                column_name ""Name"",
                nullable ""Null?"",
                concat(concat(concat(data_type,'('),data_length),')') ""Type""
                FROM user_tab_columns
                WHERE table_name='" + sqlToken[1]?.Replace("'", "''") + "'";
                qdata.Query = sqltext;
                return true;
            }
            return false;

        }
    }

}
