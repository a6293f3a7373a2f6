/*
 * Informix dialect of SqlParser: its CustomCommand hook classifies statements whose first token
 * starts with GO as INSERT and those starting with EXEC as SELECT, keeping the text unchanged.
 * Anything else returns false, so the base default applies.
 */
using System;
using Cymevio.Common;
using Cymevio.Database;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Core.SQL
{
    public class InformixParser : SqlParser
    {
        public InformixParser()
        {
            // FindProcedureEnd tries these in order, so "END PROCEDURE;" wins whenever it appears,
            // even if "END;" or "END" occurs earlier in the text.
            procedureEndTokens = new string[] { "END PROCEDURE;", "END;", "END" };
        }
        private const string exec = "EXEC";
            private const string go = "GO";
            private const string explain = "EXPLAIN";
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(go, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.INSERT;
                qdata.Query = sqlCmd;
                return true;
            }
            else if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.SELECT;
                qdata.Query = sqlCmd;
                return true;
            }
            return false;
        }
    }
}
