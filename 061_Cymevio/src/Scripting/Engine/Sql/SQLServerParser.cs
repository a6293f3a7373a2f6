/*
 * Adapts SqlParser to scripts that separate batches with GO. A GO counts only when no letter,
 * digit, '_', '@', '#' or '$' touches it, the rule shared by IsStandaloneGo and IsWordChar, so
 * GOTO, @GO and #GO are left alone. The overrides search for GO before semicolons, step past a GO
 * that follows a ';', turn upper-case GO into ';', strip a trailing GO and type EXEC statements as
 * queries.
 */
using System;
using System.Text.RegularExpressions;

using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Scripting.Engine.Sql
{	
	/// <summary>
	/// Summary description for SQLServerParser.
	/// </summary>
	public class SQLServerParser : SqlParser
	{
		private const string exec="EXEC";
		private const string go="GO";
		private const string explain="EXPLAIN";

		public SQLServerParser()
		{
			// FindProcedureEnd tries GO first, so a GO anywhere after the start is chosen even
			// over an END that comes before it.
			this.procedureEndTokens= new string []{go,"END;","END"};
			
		}
        protected override bool CustomCommand(string[] sqlToken, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
        {
            if (firstToken.StartsWith(exec, StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = sqlCmd;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the first standalone GO at or after start, even when a ';' comes before it; only
        /// text with no such GO falls back to the semicolon rules of SqlParser.
        /// </summary>
        protected override int IndexOf(string sqlText, int start)
        {
            // A GO ends the statement only when it stands alone as a word; this search is
            // case-sensitive.
            int rIdx = sqlText.IndexOf(SQLServerParser.go, start);
            while (rIdx != -1 && !IsStandaloneGo(sqlText, rIdx))
                rIdx = sqlText.IndexOf(SQLServerParser.go, rIdx + 1);
            if (rIdx == -1)
                rIdx = base.IndexOf(sqlText, start);
            return rIdx;
        }

        /// <summary>
        /// Returns the first ';' from start, or the position just past a GO that follows it across
        /// whitespace. In "SELECT 1;\nGO\nSELECT 2" the ';' is at 8 and 12 is returned; with no ';'
        /// the result is -1.
        /// </summary>
        protected override int CustomCommand(string sqlText, int start)
        {
            int rIdx = sqlText.IndexOf(';', start);
            
            
            if (rIdx != -1)
            {
                string tmpStr = sqlText.Substring(rIdx + 1).Trim();
                if (tmpStr.StartsWith(SQLServerParser.go, StringComparison.OrdinalIgnoreCase))
                {
                    int rIdx1 = sqlText.IndexOf(SQLServerParser.go, rIdx, StringComparison.OrdinalIgnoreCase);
                    rIdx = rIdx1 + SQLServerParser.go.Length;
                }
            }
            return rIdx;
        }

        protected override string ReplaceDelimeters(string sqlText)
        {
            // Only upper-case GO standing alone as a word becomes ';'.
            string val = Regex.Replace(sqlText, @"(?<![\w@#$])" + SQLServerParser.go + @"(?![\w@#$])", ";");
            return val;
        }

		/// <summary>
		/// Drops a final GO in any case when it stands alone, e.g. "SELECT 1\nGO" becomes "SELECT
		/// 1\n"; unlike the base method it trims nothing.
		/// </summary>
		protected override string RemoveCommands(string sqlText)
		{
            if (sqlText.EndsWith(SQLServerParser.go, StringComparison.OrdinalIgnoreCase) && IsStandaloneGo(sqlText, sqlText.Length - 2))
                return sqlText.Substring(0, sqlText.Length - 2);
            else
                return sqlText;
		}

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
        }

        private static bool IsStandaloneGo(string text, int idx)
        {
            int end = idx + SQLServerParser.go.Length;
            return (idx == 0 || !IsWordChar(text[idx - 1])) && (end >= text.Length || !IsWordChar(text[end]));
        }
	}
}
