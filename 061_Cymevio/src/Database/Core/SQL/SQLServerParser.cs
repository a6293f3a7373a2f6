namespace Cymevio.Database.Core.SQL
{
	using System;
	using System.Text.RegularExpressions;
	using Objects;

	public class SQLServerParser : SqlParser
	{
		private const string exec = "EXEC";
		private const string go = "GO";
		private const string explain = "EXPLAIN";
		private static readonly Regex goWord = new Regex(@"\bGO\b");

		public SQLServerParser()
		{
			// GO also closes procedure bodies, so a CREATE PROCEDURE batch ends at GO.
			procedureEndTokens = new[] { go,"END;", "END" };
		}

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

		protected override int IndexOf(string sqlText, int start)
		{
			// Only upper-case GO as a whole word is found here. The earlier of it and the base delimiter is used.
			Match match = goWord.Match(sqlText, start);
			int index = match.Success ? match.Index : -1;
			int baseIndex = base.IndexOf(sqlText, start);
			if (index == -1 || (baseIndex != -1 && baseIndex < index))
				index = baseIndex;
			return index;
		}

		protected override int CustomCommand(string sqlText, int start)
		{
			int index = sqlText.IndexOf(';', start);
			if (index != -1)
			{
				string str = sqlText.Substring(index + 1).Trim();
				// When ";" is followed by GO, the split point moves past the GO so it is not left
				// behind as a statement of its own. For "SELECT 1; GO" the index ends just after
				// "GO".
				if (str.StartsWith(go, StringComparison.OrdinalIgnoreCase))
				{
					int foundGo = sqlText.IndexOf(go, index, StringComparison.OrdinalIgnoreCase);
					index = foundGo + 2;
				}
			}
			return index;
		}

		protected override string ReplaceDelimeters(string sqlText)
		{
			string result = goWord.Replace(sqlText, ";");
			return result;
		}

		protected override string RemoveCommands(string sqlText)
		{
			// A trailing GO in any case that stands alone as a word is cut off, which is 2 characters.
			if (Regex.IsMatch(sqlText, @"\bgo\z", RegexOptions.IgnoreCase))
				return sqlText.Substring(0, sqlText.Length - 2);
			return sqlText;
		}
	}
}
