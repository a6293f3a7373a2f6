/*
 * Firebird dialect of SqlParser: its CustomCommand hook marks a statement whose first token starts
 * with EXECUTE, in any case, as a procedure query and keeps its text unchanged. Any other token
 * returns false.
 */
using System;
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class FireBirdParser : SqlParser
    {

        private const string execute = "EXECUTE";

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(execute, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.PROCEDURE;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }
}
