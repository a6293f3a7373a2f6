/*
 * ODBC dialect hook for the shared SQL parser: a statement whose first token starts with EXEC, in
 * any case, becomes a query with its full text, and any other statement is left for the base
 * parser.
 */
using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class OdbcParser : SqlParser
    {
        private const string exec = "EXEC";

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }

}
