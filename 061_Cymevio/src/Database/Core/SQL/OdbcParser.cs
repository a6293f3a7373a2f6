/*
 * ODBC variant of SqlParser: its CustomCommand hook classifies any statement whose first token
 * starts with EXEC, in any case, as a SELECT with unchanged text. All other statements fall to the
 * base default.
 */
using System;
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class OdbcParser : SqlParser
    {
        private const string exec = "EXEC";
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.SELECT;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }
}
