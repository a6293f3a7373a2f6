/*
 * Lists SQL Server request activity by running one T-SQL batch. The batch shapes rows into
 * readable columns and stores them in the global temporary table ##TestData. It then selects them
 * back sorted by start offset and session id. GetMonitorData sends the whole batch through the
 * provider on every poll and returns the table the provider produces.
 */
using System;
using System.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Common.Utility;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Database.Monitoring.Data;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public partial class WhoIsActiveSQLServer : MonitorSubData
    {
        private DataTable result = new DataTable();
        private String whoisActive = @"
DECLARE @start_time DATETIME, @end_time DATETIME
DECLARE @filter_state INT, @filter_spid INT

SELECT @filter_state = 0, @filter_spid = 0, @start_time = GETDATE()

DECLARE @BatchType INT

IF OBJECT_ID('tempdb..##TestData') IS NOT NULL
BEGIN
    DROP TABLE ##TestData
END

IF OBJECT_ID('tempdb..##TestDataBatches') IS NOT NULL
BEGIN
    DROP TABLE ##TestDataBatches
END

SELECT -- 1. Batch offset for sorting in execution order
             [start_time] = DATEDIFF(ms, @start_time, start_time),
             -- 2 start_time
             [status] =
                CASE LOWER(status)
                     WHEN 'background' THEN 'b/g'
                     WHEN 'rollback' THEN 'rb'
                     WHEN 'suspended' THEN 'susp'
                     ELSE status
                END,
            -- 3 status_time
            [status_time] = CONVERT(DECIMAL(15,1), status_time * 1.0 / 1000),
            -- 4 command
            [session_id] = session_id,
            -- 5 status
            [percent_complete] = CONVERT(VARCHAR(10), NULLIF(percent_complete, 0)) + '%',
            -- 6 percent_complete
            -- KP modified start_time to display relative time
            [start_date] = CONVERT(VARCHAR, DATEADD(ms, DATEDIFF(ms, @start_time, start_time), convert(datetime2, @start_time))),
            -- 7 start_date
            [database] = COALESCE((SELECT name FROM master.dbo.sysdatabases WHERE dbid = tst.dbid),
                                  '(None)'),
            --   8 database name
            [blocked not_null] = CASE WHEN blocking_session_id IS NOT NULL THEN blocking_session_id ELSE '' END,
            -- 9 blocked
            [blkby] = '',
            -- 10 blkby
            -- Added to issue text!
            -- CONVERT(XML,'<conversation Action=""BEGIN DIALOG CONVERSATION"" To=""'+d.[to_service_name]+'"" From=""'+d.[from_service_name]+'"" Conversation=""'+CAST(d.[conversation_handle] AS NVARCHAR(100))+'""><message Type=""'+d.[message_type_name]+'"" Body=""'+COALESCE(CAST(d.[message_body] AS NVARCHAR(100)),'NULL')+'""/></conversation>')
            -- Added to issue text!
            -- [sql_command] = REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(
            --                    CONVERT(VARCHAR(8000), SUBSTRING(txt.text, (r.statement_start_offset/2)+1,
            --                    ((CASE WHEN r.statement_end_offset = -1
            --                        THEN (LEN(CONVERT(NVARCHAR(MAX),txt.text))*2)
            --                         ELSE r.statement_end_offset
            --                     END - r.statement_start_offset)/2) + 1)),
            --                         NCHAR(31),N'?'), NCHAR(30),N'?'), NCHAR(29),N'?'), NCHAR(28),N'?'), NCHAR(27),N'?'),NCHAR(26),N'?')
            --                         NCHAR(25),N'?'), NCHAR(24),N'?'), NCHAR(23),N'?'), NCHAR(22),N'?'), NCHAR(21),N'?'),NCHAR(20),N'?')
            --                         NCHAR(19),N'?'), NCHAR(18),N'?'), NCHAR(17),N'?'), NCHAR(16),N'?'), NCHAR(15),N'?'),NCHAR(14),N'?')
            --                         NCHAR(12),N'?'), NCHAR(11),N'?'), NCHAR(8),N'?'), NCHAR(7),N'?'), NCHAR(6),N'?'), NCHAR(5),N'?')
            --                         NCHAR(4),N'?'), NCHAR(3),N'?'), NCHAR(2),N'?'), NCHAR(1),N'?'),NCHAR(0),N'?'),TAB,N'.'), ''),
            -- 11 sql_command
            [login_name] = '(' + CAST(tst.session_id AS VARCHAR) + ') ' + login_name,
            -- 12 login_name
            [argus_id] = tst.argus_id,
            -- 'hostname' column is left in for backwards compatibility; 'host_name' column is the correct one and
            -- should be used going forward. Since you can only have one column name per result set, the select
            -- list uses the true column name (host_name) and we then change it after the view is processed, as the
            -- last step before returning to the caller.
            [host_name] = CASE WHEN wait_info IS NOT NULL THEN host_name ELSE '' END,
            -- 13 host_name
            [wait_info] = CASE WHEN dur >= 0 THEN wait_info ELSE '' END,
            -- 14 wait_info
            [tran_log_writes] = CASE WHEN tran_log_writes IS NOT NULL THEN tran_log_writes ELSE '' END,
            -- 15 tran_log_writes
            [net_packet_size] = CASE WHEN tst.session_id > 50 THEN net_packet_size ELSE 0 END,
            -- 16 tran_log_writes
            [RowCount] = CASE WHEN tst.session_id > 50 THEN [Rowcount] ELSE 0 END,
            -- 17 tran_log_writes
            [CPU] = CASE WHEN tst.session_id > 50 THEN [CPU] ELSE 0 END,
            -- 18 tran_log_writes
            [Reads] = CASE WHEN tst.session_id > 50 THEN [Reads] ELSE 0 END,
            -- 19 tran_log_writes
            [Writes] = CASE WHEN tst.session_id > 50 THEN [Writes] ELSE 0 END,
            [login_time] = CASE WHEN tst.session_id > 50 THEN login_time ELSE '' END,
            [sql_handle] = sql_handle,
            [plan_handle] = plan_handle,
            [Memory] = CASE WHEN tst.session_id > 50 THEN [Memory] ELSE 0 END,
            -- KP modified end_time to display relative time
            [end_time] = CONVERT(VARCHAR, DATEADD(ms, DATEDIFF(ms, @start_time, end_time), convert(datetime2, @start_time))),
			[Transaction_Name] = transaction_name,
			batch_wait_time,
			Extended_Description = percent_complete
INTO ##TestData
FROM
    ([$Delete_Elements]) tst
ORDER BY 
    start_time,
    tst.session_id

SELECT * FROM ##TestData ORDER BY start_time, session_id

";

        /// <summary>
        /// The final SELECT is the only statement in the batch that yields a result set, since DROP
        /// TABLE and SELECT INTO return none. Its rows show the login as "(session id) login". The
        /// database name is looked up by dbid in master.dbo.sysdatabases, or shown as '(None)' when
        /// nothing matches. Status is shortened, e.g. suspended to susp, background to b/g and
        /// rollback to rb.
        /// </summary>
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            result.Clear();
            return provider.ExecuteQuery(whoisActive);
        }
    }
}
