using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class MySqlParser : SqlParser
    {
        private const string show = "SHOW";
        private const string call = "CALL";

        /// <summary>
        /// SHOW and CALL are classed as queries, so any rows they produce come back as a result
        /// table. CALL is not treated as a procedure.
        /// </summary>
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {

            // do not add to string[] sqlToken, as it causes an empty line result
            // set value fields for the class
            if (firstToken.StartsWith(MySqlParser.show, StringComparison.OrdinalIgnoreCase) || firstToken.StartsWith(MySqlParser.call, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }

}
