/*
 * Oracle report that lists every session in v$session, active or inactive, using a fixed column
 * list. The result is returned as a table named Session inside a data set of the same name.
 */
using System.Collections.Generic;

using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleSessionListReport : ReportData
    {

        #region Constructors

        public OracleSessionListReport()
        {
            ReportName = "Session List Report";
            Description = "Shows all the sessions information about all of the database inactive and active sessions.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // SERIAL# is aliased to SERIAL so the result column name has no # character. The tabs
            // inside the string are only whitespace to Oracle. Each listed column must exist in
            // the server's v$session view, or the whole query fails.
            string sql = " select SID,\tSERIAL# AS SERIAL,\tAUDSID,\t\tCOMMAND,\t" +
            "OWNERID,  TADDR,\tLOCKWAIT,\tSTATUS,\t" +
            "SERVER,SCHEMANAME,\tOSUSER,\tPROCESS,\t" +
            "MACHINE,\tTERMINAL,\tPROGRAM,\t" +
            "TYPE,\tSQL_HASH_VALUE,  SQL_ID,\tSQL_CHILD_NUMBER," +
            "PREV_HASH_VALUE,\tPREV_SQL_ID,\tPREV_CHILD_NUMBER,\t" +
            "MODULE,CLIENT_INFO,\tFIXED_TABLE_SEQUENCE,\t LOGON_TIME,\t" +
            "LAST_CALL_ET,\tPDML_ENABLED,\tFAILOVER_TYPE,FAILOVER_METHOD,\t" +
            "FAILED_OVER, RESOURCE_CONSUMER_GROUP,\tPDML_STATUS,\tPDDL_STATUS," +
            "PQ_STATUS,\t CURRENT_QUEUE_DURATION,\tCLIENT_IDENTIFIER,BLOCKING_SESSION_STATUS,\t" +
            "BLOCKING_INSTANCE,\tBLOCKING_SESSION,\t\tEVENT,\tP1TEXT,\t" +
            "P1,\t P2TEXT,\tP2,\tP3TEXT,P3,\tWAIT_CLASS_ID,\tWAIT_CLASS,\tWAIT_TIME," +
            "SECONDS_IN_WAIT,STATE,\t SERVICE_NAME,\tSQL_TRACE,SQL_TRACE_WAITS,\tSQL_TRACE_BINDS" +
            "  from  v$session ";

            DataSet ds = new DataSet("Session");
            DataTable table = provider.ExecuteSelect(sql);
            // The table is renamed after ExecuteSelect so that its name matches the data set name.
            table.TableName = "Session";
            ds.Tables.Add(table);
            return ds;
        }

        #endregion
    }
}
