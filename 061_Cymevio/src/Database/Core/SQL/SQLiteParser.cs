using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class SQLiteParser : SqlParser
    {
        private const string pragma = "PRAGMA";
        private const string explain = "EXPLAIN";
        private const string analyze = "ANALYZE";
        
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(analyze, System.StringComparison.OrdinalIgnoreCase) ||
                firstToken.StartsWith(pragma, System.StringComparison.OrdinalIgnoreCase))
            {
                ((ExpressionInfo)qdata).QueryType = QueryCommandType.Execute;
                ((ExpressionInfo)qdata).Query = sqlCmd;
                return true;
            }

            // Any other statement is left unclaimed.
            return false;
        }
    }
}
