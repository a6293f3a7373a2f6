/*
 * Splits SQL script text into statements, types each one, and can reformat a script for display.
 * ParseQuery takes the BaseQueryInfo list that Parse returns and runs ParseCommand on each item,
 * which sets QueryType from the first word to Query, Executable, Batch or Statement.
 * IsSqlDelimiter judges whether a ';' ends a statement from the text around it, and IndexOf
 * returns the next ';' it accepts. A dialect subclass such as SQLServerParser changes behaviour
 * through the virtual hooks and procedureEndTokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Parser;
using Cymevio.Common.Utility;


namespace Cymevio.Scripting.Engine.Sql
{	
	/// <summary>
	/// Summary description for SqlParser.
	/// </summary>
	public class SqlParser : BaseLangParser
	{
		protected const string select="SELECT";
		protected const string WITH = "WITH";
		protected const string DESCRIBE = "DESCRIBE";
		const string explain="EXPLAIN";
		const string execute="EXEC";
		const string CALL = "CALL";
		protected const string show="SHOW";
		protected const string insert="INSERT";
		protected const string delete="DELETE";
		protected const string drop="DROP";
		protected const string update="UPDATE";
        protected const string merge = "MERGE";
        protected const string procedure = "PROCEDURE";
        protected const string create = "CREATE";
        protected const string function = "FUNCTION";
        protected const string trigger = "TRIGGER";
		protected const string commit="COMMIT";
		protected const string grant="GRANT";
		protected const string revoke="REVOKE";
		protected const string alter="ALTER";
		protected const string set="SET";
		protected const string empty=" \n";
		private bool commentStart=false;
		private const string cEnd="*/";
		private const string cStart="/*";

		private const string comment1="--";
		private const string comment2="#";
		/// <summary>
		/// FindProcedureEnd tries these in order and the first one found anywhere wins; "END;"
		/// precedes "END" so that the semicolon is taken along when present.
		/// </summary>
		protected string[] procedureEndTokens= new string []{"END;","END"};
		/// <summary>
		/// After a leading CREATE, any of these as a whole word makes CheckProcedureStartToken
		/// report a procedure-like statement.
		/// </summary>
		protected string[] procedureStartTokens= new string []{ "PROCEDURE","FUNCTION","TRIGGER","PACKAGE"};

		private bool canceParsing=false;

		private readonly string[] SPKeyWords=	 new string[]{"BEGIN","END","DECLARE",";"};
		/// <summary>
		/// FormatQuery may start a new line before each of these; " GROUP BY" is searched with its
		/// leading space.
		/// </summary>
		private readonly string[] SqlKeyWords = new string[]{"FROM","WHERE","ORDER BY","SET","CREATE","ON", "VALUES", " GROUP BY","HAVING","AND","OR"};
		public SqlParser()
		{
		}
		/// <summary>
		/// Cancel parsing
		/// </summary>
		override public void Cancel()
		{
			// Only sets the flag; ParseQuery and FormatQuery reset it to false when they start.
			this.canceParsing=true;
		}

		/// <summary>
		/// ParseCommand also receives the whole sqlText, so procedure handling can read past the
		/// item's own text. Items that Parse typed Batch, Statement, Script or COMMENT keep their
		/// type.
		/// </summary>
		public override List<BaseQueryInfo> ParseQuery(string sqlText,ProviderType pt)
		{
			this.canceParsing=false;
			List<BaseQueryInfo> list= Parse(sqlText,pt);
			foreach(BaseQueryInfo qdata in list)
			{				
				this.ParseCommand(qdata,sqlText,qdata.Query);				
			}
            return list;
		}

		/// <summary>
		/// Each item is written as its comment text, if any, on its own line, followed by the query
		/// with breaks before clause keywords, CREATE TABLE columns aligned, a closing ';' ensured
		/// and a blank line after it.
		/// </summary>
		public override string FormatQuery(string sqlText,ProviderType dt)
		{
			this.canceParsing=false;
            StringBuilder sb = new StringBuilder();
            List<BaseQueryInfo> list = this.ParseQuery(sqlText,dt);
			int i=1;
			foreach(BaseQueryInfo qdata in list)
			{
				string query=qdata.Query.TrimEnd(new char[]{'\n'});
				// Replacing the query inside QueryWithComment with a space and trimming leaves
				// only the text around the query.
				string comment = qdata.QueryWithComment.Replace(qdata.Query, " ").Trim();

				//fill space around keywords
                foreach (string keyword in this.SqlKeyWords)
                {

                    // A break goes in only where the keyword has a space on each side, e.g.
                    // "SELECT a FROM t" becomes "SELECT a " + newline + "FROM t"; the loop stops
                    // at -1 and also at a match at index 0.
                    int idx=this.FindDelimter(query,0, keyword);
					while(idx>0)
					{
						char pc=query[idx-1];
						int start=idx+keyword.Length;
						if(start<query.Length)
						{
							char nc=query[start];

							if(pc!='\n' && pc==' ' && nc==' ')
								query=query.Insert(idx,Environment.NewLine);
						}

						// After an insertion the keyword sits NewLine.Length further right, so
						// searching from idx+1 can reach it again; its preceding character is then
						// the newline rather than a space, so no second break is added.
						idx=this.FindDelimter(query,idx+1, keyword);
					}	
				}
				
				bool isFormatted=false;
				query=FormatTable(query,out isFormatted);
				// A missing terminator is added after trailing spaces are cut, e.g. "SELECT 1  "
				// becomes "SELECT 1;".
				if(!query.EndsWith(";"))
					query=query.TrimEnd(new char[]{' '})+";";

				

				query=query.TrimStart(new char[]{'\r','\n'});
				query=query.TrimEnd(new char[]{'\r','\n'});
				// Two line breaks after a query whose outer CR/LF were just removed leave exactly
				// one blank line between statements.
				query = query + Environment.NewLine + Environment.NewLine;

				if(comment.Length>0)
					comment += Environment.NewLine;

				
				sb.Append(comment+query);
				
				i++;
			}
            return sb.ToString();
		}

		/// <summary>
		/// Rewrites only text whose first two spaceChar pieces are CREATE TABLE (in any case),
		/// setting format to true for it; other text, or text with two or fewer pieces, comes back
		/// with only its leading CR/LF removed. The header up to the first '(' becomes
		/// single-spaced words, each comma-separated part of the column list becomes one line of
		/// tab-separated words, and the text from the last ')' on is appended unchanged.
		/// </summary>
		private string FormatTable(string sqlCmd, out bool format)
		{
         
            format = false;
            sqlCmd = sqlCmd.TrimStart(new char[] { '\r', '\n' });
            string[] tokens = sqlCmd.Split(spaceChar, 4);
            if (tokens.Length <= 2) return sqlCmd;
                
			if(tokens[0].Equals(create,StringComparison.OrdinalIgnoreCase) && tokens[1].Equals("TABLE",StringComparison.OrdinalIgnoreCase))
			{

				format = true;
				// Using the first '(' and the last ')' keeps inner parentheses such as VARCHAR(20)
				// inside the column list; without both, the text is returned with no further
				// change.
				int start=sqlCmd.IndexOf('(');
				int end=sqlCmd.LastIndexOf(')');
                if (start != -1 && end != -1)
                {
                    StringBuilder sb = new StringBuilder();
                    string token = sqlCmd.Substring(0, start + 1);
                    string tableAfter = token.Replace('\t', ' ');
                    tableAfter = tableAfter.Trim(new char[] { '\r', '\n' });
                    string[] wordsTable = tableAfter.Split(spaceChar, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string s in wordsTable)
                        sb.Append(s.Trim() + " ");

                    sb.Append(Environment.NewLine);

                    string tableData = sqlCmd.Substring(start + 1, end - 1 - start);
                    string[] tableFiledArray = tableData.Split(new char[] { ',' });
                    int counter = 0;
                    foreach (string filedstr in tableFiledArray)
                    {
                        counter++;
                        string transferedStr = filedstr.Replace('\t', ' ');
                        string[] NameTypeArray = transferedStr.Split(spaceChar, StringSplitOptions.RemoveEmptyEntries);

                        string fileName = "";
                        int nameFiledIdx = 0;
                        foreach (string s in NameTypeArray)
                        {
                            string tstr = s.Trim();

                            if (tstr == string.Empty)
                            {
                                continue;
                            }

                            nameFiledIdx++;

                            if (nameFiledIdx == 1)
                            {
                                // The first word is padded with tabs so the following words line
                                // up: under 6 characters gets 7 tabs, 6-10 six, 11-13 five, 14-16
                                // four, 17-19 three, 20-24 two, longer one. E.g. "id INT NOT NULL"
                                // becomes "id", 7 tabs, then INT, NOT and NULL separated by single
                                // tabs.
                                if (tstr.Length < 6)
                                    fileName = fileName + tstr + "\t\t\t\t\t\t\t";
                                else if (tstr.Length < 11)
                                    fileName = fileName + tstr + "\t\t\t\t\t\t";
                                else if (tstr.Length < 14)
                                    fileName = fileName + tstr + "\t\t\t\t\t";
                                else if (tstr.Length < 17)
                                    fileName = fileName + tstr + "\t\t\t\t";
                                else if (tstr.Length < 20)
                                    fileName = fileName + tstr + "\t\t\t";
                                else if (tstr.Length < 25)
                                    fileName = fileName + tstr + "\t\t";
                                else
                                    fileName = fileName + tstr + "\t";
                            }
                            else if (nameFiledIdx == NameTypeArray.Length)
                                fileName += tstr.Trim();
                            else
                                fileName = fileName + tstr.Trim() + "\t";
                        }

                        // Every line but the last gets its comma back.
                        if (counter < tableFiledArray.Length)
                            sb.Append(fileName + "," + Environment.NewLine);
                        else
                            sb.Append(fileName + Environment.NewLine);
                    }

                    sb.Append(sqlCmd.Substring(end));

                    return sb.ToString();
                }
                else
                    return sqlCmd;
			}
			else
				return sqlCmd;

		}
		private string FormatSProcedure(string sqlCmd)
		{
			
			
			sqlCmd=sqlCmd.TrimStart(new char[]{'\r','\n'});
			string[] tokens=sqlCmd.Split(spaceChar,4);
            if (tokens.Length <= 1) return sqlCmd;
            bool isProcedure = tokens[0].Equals(create, StringComparison.OrdinalIgnoreCase);
            if (isProcedure)
			{
				int start=sqlCmd.IndexOf('(');
				int end=sqlCmd.LastIndexOf(')');
                if (start != -1 && end != -1)
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append(Environment.NewLine);
                    string token = sqlCmd.Substring(0, start + 1);

                    foreach (string keyword in this.SPKeyWords)
                    {
                        int idx = this.FindDelimter(sqlCmd, 0, keyword);
                        while (idx > 0)
                        {
                            char pc = sqlCmd[idx - 1];
                            int start1 = idx + keyword.Length;
                            if (start1 < sqlCmd.Length)
                            {
                                char nc = sqlCmd[start1];

                                if (pc != '\n' && pc == ' ' && nc == ' ')
                                    sqlCmd = sqlCmd.Insert(idx, Environment.NewLine);
                            }

                            idx = this.FindDelimter(sqlCmd, idx + 1, keyword);
                        }
                    }

                    return sb.ToString();
                }
                return sqlCmd;
			}
			else
				return sqlCmd;
		}
        private int FindDelimter(string subSqlCmd, int startIdx)
        {
            int idx = subSqlCmd.IndexOf(';', startIdx);
            if (idx == -1) return -1;
            int tmpidx = idx;
            while (!this.IsDelimter(subSqlCmd, idx))
            {
                idx = subSqlCmd.IndexOf(';', idx + 1);
                if (idx == -1)
                {
                    break;
                }
            }
            return idx;
        }
        private bool IsDelimter(string subSqlCmd, int startIdx)
        {
            int idx = subSqlCmd.IndexOf(';', startIdx);

            //Findng the other parts of the string
            int lastMarkIdx = subSqlCmd.LastIndexOf('\'', startIdx);
            if (lastMarkIdx == -1) return true;

            while (lastMarkIdx > 0)
            {
                char c = subSqlCmd[lastMarkIdx - 1];
                if (c == '\'')
                {
                    lastMarkIdx = subSqlCmd.LastIndexOf('\'', lastMarkIdx - 2);
                    continue;
                }
                while (c == ' ')
                {
                    c = subSqlCmd[lastMarkIdx];
                    lastMarkIdx -= 1;
                }
                if (c == ',' || c == '=' || c == '(') break;
                lastMarkIdx = -1;
                break;
            }
            if (lastMarkIdx == -1) return true;


            int nextMarkIdx = subSqlCmd.IndexOf('\'', startIdx + 1);
            while (nextMarkIdx > 0)
            {
                if (subSqlCmd.Length <= nextMarkIdx + 1)
                    break;

                char c = subSqlCmd[nextMarkIdx + 1];
                if (c == '\'')
                {
                    nextMarkIdx = subSqlCmd.IndexOf('\'', nextMarkIdx + 2);
                    continue;
                }
                while (c == ' ')
                {
                    c = subSqlCmd[nextMarkIdx];
                    nextMarkIdx += 1;
                }
                if (c == ',' || c == ')' || c == ';') break;
                nextMarkIdx = -1;
                break;
            }
            if ((lastMarkIdx != -1 && nextMarkIdx != -1)) return false;
            return true;
        }

		/// <summary>
		/// Returns the first ';' at or after start that IsSqlDelimiter accepts; if none is accepted
		/// it returns the last ';' examined, and -1 when there is no ';' at all. In "SELECT 'a;b';
		/// SELECT 2" the quoted ';' is followed by "b'" and rejected, while the next one is
		/// followed by SELECT and returned.
		/// </summary>
		protected virtual int IndexOf(string sqlText, int start)
		{
			//The normal delimiter
			int idx = sqlText.IndexOf(';', start);
			int rIdx=idx;
			while(idx!=-1)
			{
				rIdx=idx;
				start=idx+1;
				if(IsSqlDelimiter(sqlText,idx))
				{
					break;
				}
				idx = sqlText.IndexOf(';', start);
			}
			return rIdx;
		}

        /// <summary>
        /// Hook for dialects to rewrite statement separators; the base returns the text unchanged.
        /// </summary>
        protected virtual string ReplaceDelimeters(string sqlText)
        {
            return sqlText;
        }

		/// <summary>
		/// Drops leading space characters only, but all trailing whitespace.
		/// </summary>
		protected virtual string RemoveCommands(string sqlText)
		{
            sqlText = sqlText.TrimStart(new char[] { ' ' });
            sqlText = sqlText.TrimEnd();
			return sqlText;
		}
		
		/// <summary>
		/// Only the final else branch may change qdata.Query; every other branch sets the type
		/// alone.
		/// </summary>
		private void ParseCommand(BaseQueryInfo qdata, string sqlText,string query)
		{
			if(qdata.QueryType==QueryCommandType.Batch ||
				qdata.QueryType==QueryCommandType.Statement ||
				qdata.QueryType==QueryCommandType.Script ||
				qdata.QueryType==QueryCommandType.COMMENT)
				return;

			// At most 20 pieces are kept, with the last holding the rest of the text. The first
			// piece is classified here, and CheckProcedureStartToken scans the others.
			string[] sqlTokens=query.Split(spaceChar,20,StringSplitOptions.RemoveEmptyEntries);
		
			// An empty query (an unterminated comment) gives no tokens and keeps the type Parse
			// gave it.
			if(sqlTokens.Length==0) return;
			string firstToken=sqlTokens[0];
			// INSERT must match the whole first word, while the keyword tests that follow match by
			// prefix, so EXECUTE counts as EXEC and "SELECT*FROM" counts as SELECT.
			if(firstToken.Equals(insert,StringComparison.OrdinalIgnoreCase))
			{
				qdata.QueryType=QueryCommandType.Executable;
			}
			else if(firstToken.StartsWith(select,
					StringComparison.OrdinalIgnoreCase) 
					|| firstToken.StartsWith(explain,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(WITH,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(CALL,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(execute,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(DESCRIBE,
					StringComparison.OrdinalIgnoreCase)
				)
			{
				qdata.QueryType=QueryCommandType.Query;
			}
			else if(firstToken.StartsWith(update,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(drop,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(create,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(alter,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(set,
					StringComparison.OrdinalIgnoreCase)
					|| firstToken.StartsWith(delete,
					StringComparison.OrdinalIgnoreCase)
				)
			{
				// Any first word starting with CREATE, CREATE PROCEDURE included, is typed
				// Executable here with its text unchanged.
				qdata.QueryType=QueryCommandType.Executable;
			}
            else if (firstToken.StartsWith("print", StringComparison.OrdinalIgnoreCase))
            {
                string str = qdata.Query.TrimStart().Substring(5).TrimStart();
                // Words starting with print make the item a Batch, and words starting with var
                // make it a Statement.
                qdata.QueryType = QueryCommandType.Batch;
            }
            else if (firstToken.StartsWith("var", StringComparison.OrdinalIgnoreCase))
            {
                qdata.QueryType = QueryCommandType.Statement;
            }
			else
			{
                // Remaining words go first to the procedure check, then to the dialect's
                // CustomCommand. If neither claims the item, it becomes a Query cleaned by
                // RemoveCommands.
                if (this.ParseProcedureCommand(sqlTokens, firstToken, sqlText, qdata.Query, qdata)) return;

                if (this.CustomCommand(sqlTokens, firstToken, sqlText, qdata.Query, qdata)) return;

                qdata.QueryType = QueryCommandType.Query;
                qdata.Query = this.RemoveCommands(qdata.Query);
			}
		}

        /// <summary>
        /// Dialect hook for first words that no built-in rule recognises; returning true means
        /// qdata is already set and stops ParseCommand. The base claims nothing.
        /// </summary>
        protected virtual bool CustomCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd, BaseQueryInfo qdata)
		{
			return false;
		}

        /// <summary>
        /// Returns -1 when start lies past the text and otherwise the result of the virtual
        /// IndexOf, so a dialect's IndexOf applies here; start equal to the length also gives -1.
        /// </summary>
        protected virtual int CustomCommand(string sqlText, int start)
        {
            if (start > sqlText.Length) return -1;
            int idx = this.IndexOf(sqlText, start);
            return idx;
        }

        /// <summary>
        /// idx1 must be at least 1, since the character before the ';' is read first. A ';' is
        /// accepted when the nearest non-space character before it is ')' and the quoting before
        /// that looks closed, or when the text after it begins with a statement keyword; "SELECT
        /// 1;" at the end of the text fails both tests.
        /// </summary>
        protected bool IsSqlDelimiter(string str, int idx1)
        {
			char c0=str[idx1-1];
			int idx2=idx1-2;
			while(c0==' ') 
			{
				c0=str[idx2];
				idx2-=1;
			}
			
			int idxLast=0;


			// The last single quote before the ')' is used, or else the last double quote. With no
			// quote at all the ';' is accepted at once; e.g. in "VALUES ('x');" the quote after x
			// is followed straight away by ')' and not preceded by a backslash or '(', so it is
			// accepted. Otherwise the keyword test below decides.
			if(c0==')') //last char c0
			{
				
				idxLast=str.LastIndexOf('\'',idx2);
                if (idxLast == -1) idxLast = str.LastIndexOf('\"', idx2);
				if(idxLast!=-1)
				{
					char c2=str[idxLast+1];
					char c3=str[idxLast-1];
					idx2=idxLast+1;
					while(c2==' ')
					{
						c2=str[idx2];
						idx2+=1;
					}

					char c5=str[idx2];

					if((c5==',' || c5==')') 
						&& c3!='\\' && c3!='(' ) 
						return true;
				}
				else
				{
					return true;
				}

			}

			int start=idx1+1;
			if(start>str.Length) return false;

			// The text after the ';', without leading whitespace, must start with a keyword such
			// as INSERT, MERGE, EXEC or WITH, compared case-insensitively by prefix.
			string c4=str.Substring(idx1+1).TrimStart();				
			if(c4.StartsWith(insert,StringComparison.OrdinalIgnoreCase) 
				||c4.StartsWith(select,StringComparison.OrdinalIgnoreCase) 
				||c4.StartsWith(create,StringComparison.OrdinalIgnoreCase) 
				||c4.StartsWith(update,StringComparison.OrdinalIgnoreCase) 
				||c4.StartsWith(drop,StringComparison.OrdinalIgnoreCase) 
				||c4.StartsWith(commit,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(grant,StringComparison.OrdinalIgnoreCase) 
				||c4.StartsWith(revoke,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(alter,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(trigger,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(delete,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(merge,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(execute,StringComparison.OrdinalIgnoreCase)
				||c4.StartsWith(WITH,StringComparison.OrdinalIgnoreCase))
				return true;

			return false;
		}

		/// <summary>
		/// Appends ';' to sqlCmd, then the trimmed text from tempstart up to the next accepted ';'
		/// (or the last ';' examined), and sets newstart just past that ';'. E.g. sqlCmd "A",
		/// sqlText "B; SELECT 2" and tempstart 0 give "A;B" with newstart 2; with no ';' only the
		/// ';' is appended and newstart equals tempstart. It calls IsSqlDelimiter directly, so an
		/// overridden IndexOf does not affect it.
		/// </summary>
		protected string ParseInsertCommand(string sqlCmd,string sqlText,int tempstart,out int newstart)
		{
			sqlCmd+=";";	
			
			int start=tempstart;

			// The search for a delimiter starts at tempstart.
			int ckIdx=sqlText.IndexOf(';',start);
			int rIdx=ckIdx;
			while(ckIdx!=-1)
			{
				rIdx=ckIdx;
				start=ckIdx+1;
				if(IsSqlDelimiter(sqlText,ckIdx))
				{
					break;
				}
				ckIdx = sqlText.IndexOf(';', start);
			}				
			
			if(rIdx!=-1)
			{
				int rlen=rIdx-tempstart;
				sqlCmd+=sqlText.Substring(tempstart,rlen).Trim();
			}

			newstart=start;
			return sqlCmd;

		}


		/// <summary>
		/// Markers are tried in array order, not by position, each as a case-insensitive substring:
		/// with "END;" and "END", the text "x END y END;" yields 8 with endLen 4. When no marker
		/// occurs, the result is -1 with endLen 0.
		/// </summary>
		public int FindProcedureEnd(string sqlText, int start, out int endLen)
		{
			foreach(string marker in procedureEndTokens)
			{
				int rIdx=sqlText.IndexOf(marker,start,StringComparison.OrdinalIgnoreCase);
				if(rIdx!=-1)
				{
					endLen=marker.Length;
					return rIdx;
				}
			}

			endLen=0;
			return -1;
		}

		/// <summary>
		/// Returns true and types the item Executable whenever the start-token check passes. The
		/// end marker is searched from position 0 of the whole sqlText, and the query becomes that
		/// text up to and including the marker, passed through RemoveCommands; e.g. "CREATE
		/// PROCEDURE p AS BEGIN SELECT 1; END; SELECT 2" gives a query ending at "END;". Without a
		/// marker, the item's own sqlCmd is used.
		/// </summary>
		protected bool ParseProcedureCommand(string[] sqlTokens, string firstToken, string sqlText, string sqlCmd,BaseQueryInfo qdata)
		{
			if(CheckProcedureStartToken(sqlTokens))
			{					
				int endLen=0;
				int rbreakIndex=-1;
				int len=0;
				int start=0;
				int rIdx= FindProcedureEnd(sqlText,start,out endLen);
		
				if(rIdx!=-1)
					rbreakIndex=rIdx;


				if(rbreakIndex!=-1)
				{
					len=rbreakIndex+endLen-start;
					sqlCmd=sqlText.Substring(start,len).Trim();
					qdata.QueryType=QueryCommandType.Executable;
					qdata.Query=RemoveCommands(sqlCmd);
				}
				else
				{
					
					len=sqlText.Length-start;
					
					qdata.QueryType=QueryCommandType.Executable;
					qdata.Query=RemoveCommands(sqlCmd);
				}
				return true;
			}
			else
				return false;	
	
		}

		/// <summary>
		/// Needs more than two tokens, the first exactly CREATE, and a later token equal to a
		/// procedureStartTokens word, ignoring case. E.g. CREATE OR REPLACE FUNCTION f matches at
		/// the fourth token, while CREATE TABLE t does not.
		/// </summary>
		protected bool CheckProcedureStartToken(string[] sqlTokens)
		{
            if (sqlTokens.Length <= 2) return false;
			if(sqlTokens[0].Equals(create,StringComparison.OrdinalIgnoreCase))
			{
				for(int i=1;i<sqlTokens.Length;i++)
				{
					string str=sqlTokens[i];
					foreach(string k in this.procedureStartTokens)
						if(k.Equals(str,StringComparison.OrdinalIgnoreCase))
							return true;
				}
			}
			return false;
		}
	}
}
