/*
 * Supplies two live SQL Server views that run their own queries instead of a declared DataQuery.
 * The CPU view reads recent scheduler-monitor records and stores, per record, the SQL Server
 * share, the share of other processes and their sum, in a table it reuses across calls. The
 * requests view lists what is running now, skipping this session and idle or background waits. It
 * then writes a short warning into an added Info column, based on the first row only.
 */
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Provider;
using System;
using System.Data;
using System.Text;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class CPUSessionSQLServer : MonitorSubData
    {
        /// <summary>
        /// Kept for the object's lifetime and cleared on each call, so every caller gets the same
        /// table instance with its three double columns.
        /// </summary>
        private DataTable result = new DataTable("CPU");
        public CPUSessionSQLServer()
            : base()
        {
            this.Title = "CPU Session";
            this.Live = true;
            this.Visualize = MonitorSubData.VisualizeStyle.Chart;
            result.Columns.Add("Total Time", typeof(double));
            result.Columns.Add("SQLServer", typeof(double));
            result.Columns.Add("Others", typeof(double));
        }
        public override System.Data.DataTable GetMonitorData(Cymevio.Database.Provider.DatabaseProvider provider)
        {
            result.Clear();
            // ms_ticks is the server's tick count in milliseconds, so adding timestamp - @ts_now
            // to GETDATE() turns each record's tick stamp into wall time. For example, a record
            // stamped 5,000,000 when ms_ticks is 5,060,000 dates to one minute ago. TOP 30 with
            // record_id DESC keeps the 30 newest records, newest first. Others is whatever share
            // is neither idle nor SQL Server.
            string commandText = @"
declare @ts_now bigint 
select @ts_now = ms_ticks from sys.dm_os_sys_info 

select top 30 record_id, 
	dateadd (ms, (y.[timestamp] -@ts_now), GETDATE()) as EventTime,
SQLProcessUtilization as SQLServer, 
--SystemIdle, 
100 - SystemIdle - SQLProcessUtilization as Others 
from ( 
select 
record.value('(./Record/@id)[1]', 'int') as record_id,  
record.value('(./Record/SchedulerMonitorEvent/SystemHealth/SystemIdle)[1]', 'int')  
as SystemIdle,  
record.value('(./Record/SchedulerMonitorEvent/SystemHealth/ProcessUtilization)[1]',  
'int') as SQLProcessUtilization,  
timestamp  
from (  
select timestamp, convert(xml, record) as record  
from sys.dm_os_ring_buffers  
where ring_buffer_type = N'RING_BUFFER_SCHEDULER_MONITOR'  
and record like '%<SystemHealth>%') as x  
) as y  
order by record_id desc
";



            // The command is created before the try, so the finally block covers opening the
            // connection, reading and the loop.
            System.Data.IDbCommand command = provider.GetDbCommand(commandText);
            try
            {
                provider.OpenConnection();
                IDataReader sqlReader = command.ExecuteReader();
                using (sqlReader)
                {
                    while (sqlReader.Read())
                    {
                        double sqlserver = Convert.ToDouble(sqlReader["SQLServer"]);
                        double others = Convert.ToDouble(sqlReader["Others"]);
                        double totalTime = sqlserver + others;
                        DataRow row = result.NewRow();
                        result.Rows.Add(row);
                        row["Total Time"] = totalTime;
                        row["SQLServer"] = sqlserver;
                        row["Others"] = others;
                    }
                }
            }
            finally
            {
                // Runs on success or failure, so the command is disposed and the provider
                // connection closed even when the reader throws.
                command.Dispose();
                provider.CloseConnection();
            }
            return result;
        }
        static private void WriteDataReader(StringBuilder sb, IDataReader reader)
        {
            if (reader == null || reader.FieldCount == 0)
            {
                sb.Append("null");
            }
            else
            {
                int rowCount = 0;
                sb.Append(@"({""data"":[");
                sb.Append(Environment.NewLine);
                while (reader.Read())
                {
                    sb.Append("{");
                    for (int index = 0; index < reader.FieldCount; index++)
                    {
                        sb.Append("\"" + reader.GetName(index) + "\":");
                        var value = reader[index];
                        if (value == null || Convert.IsDBNull(value))
                        {
                            sb.Append("null");
                        }
                        else
                        {
                            double doubleValue;
                            if (double.TryParse(Convert.ToString(value), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out doubleValue))
                            {
                                sb.Append(Convert.ToString(value));
                            }
                            else
                            {
                                sb.Append("\"" + Convert.ToString(value) + "\"");
                            }
                        }
                        sb.Append(",");
                        sb.Append(Environment.NewLine);
                    }
                    if (reader.FieldCount > 0 && sb[sb.Length - 1 - Environment.NewLine.Length] == ',')
                    {
                        sb.Remove(sb.Length - 1 - Environment.NewLine.Length, 1);
                    }
                    sb.Append("},");
                    sb.Append(Environment.NewLine);
                    rowCount++;
                }

                if (rowCount > 0 && sb[sb.Length - 1 - Environment.NewLine.Length] == ',')
                {
                    sb.Remove(sb.Length - 1 - Environment.NewLine.Length, 1);
                }
                sb.Append("]})");
            }
        }
    }
    public class SessionsCurrentSQLServer : MonitorSubData
    {
        public SessionsCurrentSQLServer()
            : base()
        {
            this.Title = "What's going on";
            this.Live = true;
            this.Visualize = MonitorSubData.VisualizeStyle.Table;
        }
        public override System.Data.DataTable GetMonitorData(Cymevio.Database.Provider.DatabaseProvider provider)
        {
            // Each request's elapsed seconds are split into hours, minutes and seconds, so 3,725 s
            // reads as 1 hour(s), 2min, 5 sec. estimated_completion_time is in milliseconds and is
            // split the same way, so 5,430,000 ms reads as 1 hour(s), 30min, 30 sec. Statement
            // offsets are byte positions in Unicode text, hence the /2, plus 1 for the 1-based
            // SUBSTRING; an end offset of -1 means the end of the batch. Rows sort blocking
            // sessions first, since 'Yes' sorts above the empty string, then by session status and
            // CPU time, both descending.
            string selectCommand = @"
SELECT ER.session_id,
	CAST(((DATEDIFF(s,start_time,GetDate()))/3600) as varchar) + ' hour(s), ' 
        + CAST((DATEDIFF(s,start_time,GetDate())%3600)/60 as varchar) + 'min, ' 
        + CAST((DATEDIFF(s,start_time,GetDate())%60) as varchar) + ' sec' as running_time, 
	ER.cpu_time,
	DB_NAME(ER.database_id), 
	ER.command,
	ER.blocking_session_id as Blocker, 
	case when EXISTS(select 1 from sys.dm_exec_requests r where r.blocking_session_id = ER.session_id) then 'Yes' else '' END AS Blocking,
	LAST_WAIT_TYPE,
	SUBSTRING(est.text, (ER.statement_start_offset/2)+1,  
        ((CASE ER.statement_end_offset 
         WHEN -1 THEN DATALENGTH(est.text) 
         ELSE ER.statement_end_offset 
         END - ER.statement_start_offset)/2) + 1) AS QueryText,
	SS.HOST_NAME,SS.LOGIN_TIME,SS.LOGIN_NAME,SS.PROGRAM_NAME,
/* This piece of code has been taken from article. Nice code to get time criteria's 
http://articles.example/blogs/author/archive/2011/11/01/backup-restore-checkdb-shrinkfile-progress.aspx 
*/     
    CAST((estimated_completion_time/3600000) as varchar) + ' hour(s), ' 
        + CAST((estimated_completion_time %3600000)/60000 as varchar) + 'min, ' 
        + CAST((estimated_completion_time %60000)/1000 as varchar) + ' sec' as est_time_to_go, 
    DATEADD(second,estimated_completion_time/1000, getdate()) as est_completion_time, 
/* End of Article Code */       

TEXT
FROM sys.dm_exec_requests ER 
INNER JOIN sys.dm_exec_sessions SS ON SS.session_id = ER.session_id
CROSS APPLY SYS.DM_EXEC_SQL_TEXT(er.sql_handle) EST 
WHERE ER.session_id != @@SPID AND Command != 'WAITFOR' AND
                     [LAST_WAIT_TYPE] NOT IN (
        N'BROKER_EVENTHANDLER',         N'BROKER_RECEIVE_WAITFOR',
        N'BROKER_TASK_STOP',            N'BROKER_TO_FLUSH',
        N'BROKER_TRANSMITTER',          N'CHECKPOINT_QUEUE',
        N'CHKPT',                       N'CLR_AUTO_EVENT',
        N'CLR_MANUAL_EVENT',            N'CLR_SEMAPHORE',
        N'DBMIRROR_DBM_EVENT',          N'DBMIRROR_EVENTS_QUEUE',
        N'DBMIRROR_WORKER_QUEUE',       N'DBMIRRORING_CMD',
        N'DIRTY_PAGE_POLL',             N'DISPATCHER_QUEUE_SEMAPHORE',
        N'EXECSYNC',                    N'FSAGENT',
        N'FT_IFTS_SCHEDULER_IDLE_WAIT', N'FT_IFTSHC_MUTEX',
        N'HADR_CLUSAPI_CALL',           N'HADR_FILESTREAM_IOMGR_IOCOMPLETION',
        N'HADR_LOGCAPTURE_WAIT',        N'HADR_NOTIFICATION_DEQUEUE',
        N'HADR_TIMER_TASK',             N'HADR_WORK_QUEUE',
        N'KSOURCE_WAKEUP',              N'LAZYWRITER_SLEEP',
        N'LOGMGR_QUEUE',                N'ONDEMAND_TASK_QUEUE',
        N'PWAIT_ALL_COMPONENTS_INITIALIZED',
        N'QDS_PERSIST_TASK_MAIN_LOOP_SLEEP',
        N'QDS_CLEANUP_STALE_QUERIES_TASK_MAIN_LOOP_SLEEP',
        N'REQUEST_FOR_DEADLOCK_SEARCH', N'RESOURCE_QUEUE',
        N'SERVER_IDLE_CHECK',           N'SLEEP_BPOOL_FLUSH',
        N'SLEEP_DBSTARTUP',             N'SLEEP_DCOMSTARTUP',
        N'SLEEP_MASTERDBREADY',         N'SLEEP_MASTERMDREADY',
        N'SLEEP_MASTERUPGRADED',        N'SLEEP_MSDBSTARTUP',
        N'SLEEP_SYSTEMTASK',            N'SLEEP_TASK',
        N'SLEEP_TEMPDBSTARTUP',         N'SNI_HTTP_ACCEPT',
        N'SP_SERVER_DIAGNOSTICS_SLEEP', N'SQLTRACE_BUFFER_FLUSH',
        N'SQLTRACE_INCREMENTAL_FLUSH_SLEEP',
        N'SQLTRACE_WAIT_ENTRIES',       N'WAIT_FOR_RESULTS',
        N'WAITFOR',                     N'WAITFOR_TASKSHUTDOWN',
        N'WAIT_XTP_HOST_WAIT',          N'WAIT_XTP_OFFLINE_CKPT_NEW_LOG',
        N'WAIT_XTP_CKPT_CLOSE',         N'XE_DISPATCHER_JOIN',
        N'XE_DISPATCHER_WAIT',          N'XE_TIMER_EVENT')
    
ORDER BY
	Blocking DESC,
	SS.Status DESC,
	ER.CPU_TIME DESC  
   ";
            DataTable result = provider.ExecuteQuery(selectCommand);
            // Info is added before the empty check, so an empty result still carries the column.
            result.Columns.Add("Info", typeof(string));
            if (result.Rows.Count == 0)
                return result;
           string info = "";
            // The column lookup falls back to a case-insensitive match, so CPU_TIME finds the
            // query's cpu_time column. Only the first row, the top of the blocking-then-CPU order,
            // is checked. cpu_time is in milliseconds, so a value over 3000 means more than three
            // seconds of CPU.
            double cpu_time = double.Parse(result.Rows[0]["CPU_TIME"].ToString());
            if (cpu_time > 3000)
                info += "High CPU:" + cpu_time.ToString(); 
            double blocker = double.Parse( result.Rows[0]["Blocker"].ToString());
            // The newline is added even when no CPU warning came first, so a row that is blocked
            // but has low CPU gets an Info value starting with a line break. With cpu_time 4,500
            // and Blocker 57, Info is High CPU:4500, a newline, then Blocking:57.
            if ( blocker> 0)
                info += Environment.NewLine +  "Blocking:" + blocker.ToString();

            result.Rows[0]["Info"] = info;
            return result;
        }
    }
}
