using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
	/// <summary>
	/// Shows all the sessions information about all of the database inactive and active sessions.
	/// </summary>
	public class OracleSessionListReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public OracleSessionListReport()
		{
			ReportName = "Session List Report";
			Description = "Shows all the sessions information about all of the database inactive and active sessions.";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{

			// The tabs and spaces are only whitespace between columns. SERIAL# is aliased to
			// SERIAL so the column name has no '#'.
			string sqlcmd = " select SID,\t" +
			"SERIAL# AS SERIAL,\t" +
			"AUDSID,\t\t" +
			"COMMAND,\t" +
			"OWNERID,  TADDR,\t" +
			"LOCKWAIT,\t" +
			"STATUS,\t" +
			"SERVER,SCHEMANAME,\t" +
			"OSUSER,\t" +
			"PROCESS,\t" +
			"MACHINE,\t" +
			"TERMINAL,\t" +
			"PROGRAM,\t" +
			"TYPE,\t" +
			"SQL_HASH_VALUE,  SQL_ID,\tSQL_CHILD_NUMBER," +
			"PREV_HASH_VALUE,\t" +
			"PREV_SQL_ID,\t" +
			"PREV_CHILD_NUMBER,\t" +
			"MODULE,CLIENT_INFO,\t" +
			"FIXED_TABLE_SEQUENCE,\t LOGON_TIME,\t" +
			"LAST_CALL_ET,\t" +
			"PDML_ENABLED,\t" +
			"FAILOVER_TYPE,FAILOVER_METHOD,\tFAILED_OVER, " +
			"RESOURCE_CONSUMER_GROUP,\t" +
			"PDML_STATUS,\tPDDL_STATUS,PQ_STATUS,\t CURRENT_QUEUE_DURATION,\t" +
			"CLIENT_IDENTIFIER,BLOCKING_SESSION_STATUS,\tBLOCKING_INSTANCE,\tBLOCKING_SESSION,\t\tEVENT,\t" +
			"P1TEXT,\t" +
			"P1,\t P2TEXT,\t" +
			"P2,\t" +
			"P3TEXT,P3,\t" +
			"WAIT_CLASS_ID,\t" +
			"WAIT_CLASS,\t" +
			"WAIT_TIME,SECONDS_IN_WAIT,STATE,\t SERVICE_NAME,\t" +
			"SQL_TRACE,SQL_TRACE_WAITS,\tSQL_TRACE_BINDS  " +
			"from  v$session ";
			// Both the DataSet and its table are named "Session".
			DataSet ds = new DataSet("Session");

			// If a listed column does not exist on the server version, the whole query fails, not
			// just that column.
			DataTable dt = provider.ExecuteQuery(sqlcmd);
			dt.TableName = "Session";

			ds.Tables.Add(dt);
			return ds;
		}
	}
}
