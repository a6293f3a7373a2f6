using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class FireBirdParser : SqlParser
    {
        private const string execute = "EXECUTE";

        /// <summary>
        /// EXECUTE statements are classed as procedures. The engine then runs them with the
        /// Procedure command type on the script's provider.
        /// </summary>
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // do not add to string[] sqlToken, as it causes an empty line result
            // set value fields for the class
            if (firstToken.StartsWith(execute, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Procedure;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }

}
