/*
 * Oracle dialect of SqlParser: a statement whose first token starts with DESC is rewritten into a
 * query over user_tab_columns. The query lists each column's name, its nullability, and its type
 * with the length in parentheses.
 */
using System;
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class OracleParser : SqlParser
    {
        private const string desc = "DESC";
        private const string explain = "EXPLAIN";
        private const string analyze = "ANALYZE";

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(desc, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.SELECT;
                qdata.Query = sqlCmd;
                // The table name is expected as the second token, and its single quotes are
                // doubled so it stays inside one literal. For example, "DESC emp" gives WHERE
                // table_name='emp', and this text replaces the Query set just above.
                string query = @"SELECT
                column_name ""Name"",
                nullable ""Null?"",
                concat(concat(concat(data_type,'('),data_length),')') ""Type""
                FROM user_tab_columns
                WHERE table_name='" + sqlToken[1].Replace("'", "''") + "'";
                qdata.Query = query;
                return true;
            }
            return false;
        }
    }
}
