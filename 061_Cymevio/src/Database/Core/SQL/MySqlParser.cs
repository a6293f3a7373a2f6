/*
 * MySQL dialect of SqlParser: the CustomCommand hook treats statements whose first token starts
 * with SHOW or CALL, ignoring case, as SELECT queries and leaves their text as it is.
 */
using System;
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class MySqlParser : SqlParser
    {
        private const string show = "SHOW";
        private const string call = "CALL";

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // These are prefix tests, so a longer token that begins with SHOW also matches.
            if (firstToken.StartsWith(show, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(call, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.SELECT;
                qdata.Query = sqlCmd;
                return true;
            }
             return false;
        }
    }
}
