/*
 * Lists user sessions that have a transaction entry and whose last request ended more than one day
 * boundary ago. When there are none, it returns a one-row message table instead; that table's
 * single Info column is set up once in the constructor.
 */
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class InactiveSessionsSQLServer : MonitorSubData
    {
        DataTable inforesult = new DataTable("Info");

        public InactiveSessionsSQLServer()
        {        


            this.inforesult.Columns.Add("Info", typeof(string));
            this.Title = "Inactive Sessions";
            this.Visualize = VisualizeStyle.Table;
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            // DATEDIFF(dd) counts midnights crossed. With @days_old = 1, a request that ended two
            // calendar days ago qualifies (2 > 1), but one that ended yesterday does not. The
            // inner join keeps only sessions listed in sys.dm_tran_session_transactions.
            string commandText = @"
DECLARE @days_old SMALLINT 
SELECT @days_old = 1 
 
SELECT des.session_id , 
DATEDIFF(dd, des.last_request_end_time, GETDATE()) as days,
 des.login_time , 
 des.last_request_start_time , 
 des.last_request_end_time , 
 des.[status] , 
 des.[program_name] , 
 des.cpu_time , 
 des.total_elapsed_time , 
 des.memory_usage , 
 des.total_scheduled_time , 
 des.total_elapsed_time , 
 des.reads , 
 des.writes , 
 des.logical_reads , 
 des.row_count , 
 des.is_user_process 
FROM sys.dm_exec_sessions des 
 INNER JOIN sys.dm_tran_session_transactions dtst 
 ON des.session_id = dtst.session_id 
WHERE des.is_user_process = 1 
 AND DATEDIFF(dd, des.last_request_end_time, GETDATE()) > @days_old 
 AND des.status != 'Running' 
ORDER BY des.last_request_end_time
";

            DataTable dt = provider.ExecuteQuery(commandText);
            // An empty result is replaced by the message table, so callers always get at least one
            // row.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = inforesult.NewRow();
                inforesult.Rows.Add(dr);
                dr[0] = " No inactive sessions older than 1 day.";

                return inforesult;
            }

            return dt;
        }
    }
}
