using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class OleDbParser : SqlParser
    {
        private const string exec = "EXEC";


        /// <summary>
        /// EXEC is classed as a query rather than a procedure, so the engine returns its rows as a
        /// result table.
        /// </summary>
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // do not add to string[] sqlToken, as it causes an empty line result
            // set value fields for the class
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
