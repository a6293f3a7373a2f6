using System;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    /// <summary>
    /// The statement parser for OLE DB sources: EXEC is read as a query, so the rows it returns
    /// are shown.
    /// </summary>
    public class OleDbParser : SqlParser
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
