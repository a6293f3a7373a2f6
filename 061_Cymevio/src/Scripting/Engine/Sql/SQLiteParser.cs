using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class SQLiteParser : SqlParser
    {
        private const string pragma = "PRAGMA";
        private const string explain = "EXPLAIN";
        private const string analyze = "ANALYZE";

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(analyze, StringComparison.OrdinalIgnoreCase)
                || firstToken.StartsWith(pragma, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }

}
