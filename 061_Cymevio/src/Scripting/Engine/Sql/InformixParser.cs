/*
 * Informix dialect hook for the shared SQL parser. The constructor sets the phrases that may close
 * a procedure body. CustomCommand claims statements whose first token starts with GO or EXEC, and
 * returns false to hand any other statement back to the base parser.
 */
using Cymevio.Database.Objects;
using System;

namespace Cymevio.Scripting.Engine.Sql
{
    public class InformixParser : SqlParser
    {
        private const string exec = "EXEC";
        private const string go = "GO";
        private const string explain = "EXPLAIN";

        public InformixParser()
        {
            this.procedureEndTokens = new string[] { "END PROCEDURE;", "END;", "END" };
        }

        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            // do not add to string[] sqlToken, as it causes an empty line result
            // set value fields for the class
            if (firstToken.StartsWith(go, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Exec;
                qdata.Query = sqlCmd;
                return true;
            }
            else if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                // Statements led by EXEC are run as queries, so their result sets come back as
                // tables. Statements led by GO are typed Exec instead.
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }

}
