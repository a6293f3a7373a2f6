/*
 * Returns a fixed set of columns from Oracle's v$session view, one row per session, as a table
 * named Session inside a DataSet of the same name. The column list is spelled out instead of
 * select *, so the report's columns and their order are those listed here. Unlike most of the
 * Oracle reports, the result is added as returned, with no copy step, and the hint object is not
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using System.Data.Odbc;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleSessionListReport : ReportData
    {
        public OracleSessionListReport()
        {
            ReportName = "Session List Report";
            Description = "Shows all the sessions information about all of the database inactive and active sessions.";
        }

        /// <summary>
        /// Every listed column must exist in the server's v$session, or the whole query fails and
        /// no table is returned. SERIAL# is aliased to SERIAL so the resulting column name has no #
        /// character.
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // Every entry but the last ends with a comma, so no name is read as an alias
            // for the column before it.
            string cmdtext = @" select "
            + "   SID, "
            + "   SERIAL# AS SERIAL, "
            + "   AUDSID, "
            + "   COMMAND, "
            + "   OWNERID, "
            + "   TADDR, "
            + "   LOCKWAIT, "
            + "   STATUS, "
            + "   SERVER, "
            + "   SCHEMANAME, "

            + "   OSUSER, "
            + "   PROCESS, "
            + "   MACHINE, "
            + "   TERMINAL, "
            + "   PROGRAM, "

            + "   TYPE, "
            + "   SQL_HASH_VALUE, "
            + "   SQL_ID, "
            + "   SQL_CHILD_NUMBER, "
            + "   PREV_HASH_VALUE, "
            + "   PREV_SQL_ID, "
            + "   PREV_CHILD_NUMBER, "

            + "   MODULE, "
            + "   CLIENT_INFO, "
            + "   FIXED_TABLE_SEQUENCE, "
            + "   LOGON_TIME, "
            + "   LAST_CALL_ET, "
            + "   PDML_ENABLED, "
            + "   FAILOVER_TYPE, "
            + "   FAILOVER_METHOD, "
            + "   FAILED_OVER, "
            + "   RESOURCE_CONSUMER_GROUP, "
            + "   PDML_STATUS, "
            + "   PDDL_STATUS, "
            + "   PQ_STATUS, "
            + "   CURRENT_QUEUE_DURATION, "
            + "   CLIENT_IDENTIFIER, "
            + "   BLOCKING_SESSION_STATUS, "
            + "   BLOCKING_INSTANCE, "
            + "   BLOCKING_SESSION, "
            + "   EVENT, "
            + "   P1TEXT, "
            + "   P1, "
            + "   P2TEXT, "
            + "   P2, "
            + "   P3TEXT, "
            + "   P3, "
            + "   WAIT_CLASS_ID, "
            + "   WAIT_CLASS, "
            + "   WAIT_TIME, "
            + "   SECONDS_IN_WAIT, "
            + "   STATE, "
            + "   SERVICE_NAME, "
            + "   SQL_TRACE, "
            + "   SQL_TRACE_WAITS, "
            + "   SQL_TRACE_BINDS "
            + " from "
            + "   v$session ";

            DataSet retds = new DataSet("Session");
            DataTable retTable = provider.ExecuteQuery(cmdtext);
            // The provider's table is renamed in place, so the set and its table are both named
            // Session.
            retTable.TableName = "Session";
            retds.Tables.Add(retTable);

            return retds;
        }
    }

}
