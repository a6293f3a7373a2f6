/*
 * Lists current sessions with their login, connection, request and blocking details; the
 * constructor marks the monitor Live. GetMonitorData runs one query and appends an Info column.
 * The checks that follow read only the first row.
 */
using System;
using System.Data;
using System.Linq;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class ProcessesSQLServer : MonitorSubData
    {
        DataTable result = new DataTable("ProcessesSQLServer");

        public ProcessesSQLServer()
        {            
            this.Title = "Processes";
            this.Visualize = VisualizeStyle.Table;
            this.Live = true;
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            result.Clear();
            // TotalPhyIO_mb treats reads plus writes as 8 KB pages and uses integer division: 1280
            // × 8 / 1024 = 10. MemUsage_kb converts memory_usage pages the same way, so 3 pages
            // gives 24. BlockBy takes a single blocking session id from the session's requests.
            // The r2 join can repeat a session once for each request it blocks.
            string commandText = @"            
SELECT 
   LoginInfo    = s.login_name,   
   SessionId    = s.session_id, 
   LastCommandBatch = (select text from sys.dm_exec_sql_text(c.most_recent_sql_handle)),
   TotalCPU_ms        = s.cpu_time, 
   UserProcess  = CONVERT(CHAR(1), s.is_user_process),
   DbInstance   = ISNULL(db_name(r.database_id), N''), 
   Command      = ISNULL(r.command, N''), 
   App            = ISNULL(s.program_name, N''), 
   (select top 1 q.blocking_session_id from sys.dm_exec_requests q where q.session_id = s.session_id) as BlockBy,
   HeadBlocker  = 
        CASE 
            -- session has active request; is blocked; blocking others
            WHEN r2.session_id IS NOT NULL AND r.blocking_session_id = 0 THEN 'Yes' 
            -- session idle; has an open tran; blocking others
            WHEN r.session_id IS NULL AND EXISTS (SELECT 1 FROM sys.dm_exec_requests b WHERE b.blocking_session_id = s.session_id) THEN 'Yes' 
            ELSE ''
        END,    
   TotalPhyIO_mb    = (s.reads + s.writes) * 8 / 1024, 
   MemUsage_kb        = s.memory_usage * 8192 / 1024, 
   OpenTrans        = ISNULL(r.open_transaction_count,0), 
   LoginTime        = s.login_time, 
   LastReqStartTime = s.last_request_start_time,
   HostName            = ISNULL(s.host_name, N''),
   NetworkAddr        = ISNULL(c.client_net_address, N'')
--   ExecContext        = ISNULL(t.exec_context_id, 0),
--   ReqId            = ISNULL(r.request_id, 0),
--   WorkLoadGrp        = N'',
   
FROM sys.dm_exec_sessions s LEFT OUTER JOIN sys.dm_exec_connections c ON (s.session_id = c.session_id)
LEFT OUTER JOIN sys.dm_exec_requests r ON (s.session_id = r.session_id)
LEFT OUTER JOIN sys.dm_exec_requests r2 ON (r.session_id = r2.blocking_session_id)
OUTER APPLY sys.dm_exec_sql_text(r.sql_handle) as st

WHERE s.session_Id > 50                         -- ignore anything pertaining to the system spids.

AND s.session_Id NOT IN (@@SPID)     -- let's avoid our own query! :)

ORDER BY DBInstance DESC, HeadBlocker desc, BlockBy desc, TotalCPU_ms desc
   ";
            DataTable dt = provider.ExecuteQuery(commandText);

            // Info is appended as the last column, and no row is given a value.
            dt.Columns.Add("Info", typeof(string));
            // The empty-table and null-BlockBy returns come first, so double.Parse only ever sees
            // a non-null BlockBy from row 0.
            if (dt.Rows.Count == 0)
            {
                return dt;
            }
            if (dt.Rows[0]["BlockBy"] == System.DBNull.Value)
            {
                return dt;
            }
            string strInfo = "";            
            if (double.Parse(dt.Rows[0]["BlockBy"].ToString()) > 1)
            {
                strInfo += "Block";             
            }                

            return dt;
        }
    }
}
