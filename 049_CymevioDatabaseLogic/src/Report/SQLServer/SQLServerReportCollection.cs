/*
 * Builds the list of SQL Server reports: three dedicated report classes, followed by four generic
 * ReportData reports. Each generic report is built from a display name, a description and an
 * inline query over the dynamic management views. All seven are added in the order shown.
 */
using Cymevio.Database.Logic.Report;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerReportCollection : ReportCollection 
    {
        public SQLServerReportCollection() 
        {
            this.Add(new SQLServerDatabaseReport());
            this.Add(new SQLServerMonitorReport());
            this.Add(new SQLServerProcessReport());

            // Returns the 25 cached statements with the most physical reads, with their query
            // plans. The statement offsets are byte counts into nvarchar text, so they are halved
            // to get characters. An end offset of -1 stands for the end of the batch and is
            // replaced by LEN(text)*2. Example: start 100 and end 300 give SUBSTRING(text, 50,
            // 100).
            string sql13 = @"SELECT TOP 25 execution_count, plan_generation_num, last_execution_time, 
      total_worker_time, last_worker_time, min_worker_time, max_worker_time, 
      total_logical_reads, last_logical_reads, min_logical_reads,  max_logical_reads, 
      total_physical_reads, last_physical_reads, min_physical_reads,  max_physical_reads, 
      total_logical_writes, last_logical_writes, min_logical_writes, max_logical_writes, 
      total_elapsed_time, last_elapsed_time, min_elapsed_time, max_elapsed_time, 
      (SUBSTRING(s2.text,  statement_start_offset / 2, ( 
       (CASE WHEN statement_end_offset = -1  
      THEN (LEN(CONVERT(nvarchar(max),s2.text)) * 2) ELSE statement_end_offset END)  
           - statement_start_offset) / 2)  )  AS sql_statement, 
      text as Command, p.query_plan 
FROM sys.dm_exec_query_stats qs 
   CROSS APPLY sys.dm_exec_sql_text(qs.plan_handle) s2 
   CROSS APPLY sys.dm_exec_query_plan(qs.plan_handle) P 
ORDER BY total_physical_reads DESC"; 

            // Each generic report below pairs a display name and description with the SQL string
            // built just above it.
            this.Add(new ReportData("I/O Disk Usage Report", "Reports the disk usage (I/O) of SQL Server.", sql13));

            // Sums reads and writes per database across all of its files by joining
            // dm_io_virtual_file_stats, called with NULLs for every database and file, to
            // sys.databases on database_id.
            string sql14 = @" SELECT name AS 'Database Name' 
      ,SUM(num_of_reads) AS 'Number of Read' 
      ,SUM(num_of_writes) AS 'Number of Writes'   
 FROM sys.dm_io_virtual_file_stats(NULL, NULL) I 
   INNER JOIN sys.databases D  
        ON I.database_id = d.database_id 
 GROUP BY name ORDER BY 'Number of Read' DESC ";
            this.Add(new ReportData("I/O Read&Write Report","Reports the total I/O for each database.", sql14));


            // Groups file I/O by the first character of each physical path, which is the drive
            // letter for Windows paths. The start time is the current time minus sample_ms
            // milliseconds.
            string sql16 = @"SELECT left(f.physical_name, 1) AS DriveLetter, 
	DATEADD(MS,sample_ms * -1, GETDATE()) AS [Start Date],
	SUM(v.num_of_writes) AS total_num_of_writes, 
	SUM(v.num_of_bytes_written) AS total_num_of_bytes_written, 
	SUM(v.num_of_reads) AS total_num_of_reads, 
	SUM(v.num_of_bytes_read) AS total_num_of_bytes_read, 
	SUM(v.size_on_disk_bytes) AS total_size_on_disk_bytes
FROM sys.master_files f INNER JOIN sys.dm_io_virtual_file_stats(NULL, NULL) v
 ON f.database_id=v.database_id and f.file_id=v.file_id
GROUP BY left(f.physical_name, 1),DATEADD(MS,sample_ms * -1, GETDATE())";
            this.Add(new ReportData("I/O Statistics  Report"," Reports I/O statistics by physical drive letter.", sql16));


            // Returns the top 25 cached statements by logical reads. Start offsets of 0 or NULL
            // become position 1, otherwise start/2+1. End offsets of 0, -1 or NULL become
            // LEN(text), otherwise end/2. Example: start 100 and end 300 give SUBSTRING(text, 51,
            // 150 - 50 + 1 = 101).
            string sql18 = @"     SELECT TOP 25 cp.usecounts AS [execution_count]
       ,qs.total_worker_time AS CPU
       ,qs.total_elapsed_time AS ELAPSED_TIME
       ,qs.total_logical_reads AS LOGICAL_READS
       ,qs.total_logical_writes AS LOGICAL_WRITES
       ,qs.total_physical_reads AS PHYSICAL_READS 
        ,SUBSTRING(text,                    
                     CASE WHEN statement_start_offset = 0                            
                     OR statement_start_offset IS NULL                               
                        THEN 1                               
                        ELSE statement_start_offset/2 + 1 END,                      
                     CASE WHEN statement_end_offset = 0                             
                       OR statement_end_offset = -1                              
                       OR statement_end_offset IS NULL                               
                       THEN LEN(text)                               
                       ELSE statement_end_offset/2 END -                        
                       CASE WHEN statement_start_offset = 0                               
                        OR statement_start_offset IS NULL                                
                        THEN 1                                 
                        ELSE statement_start_offset/2  END + 1                     
                    )  AS [Statement] 
         FROM sys.dm_exec_query_stats qs 
      join sys.dm_exec_cached_plans cp
            on qs.plan_handle = cp.plan_handle
     CROSS APPLY sys.dm_exec_sql_text(cp.plan_handle) st 
 ORDER BY qs.total_logical_reads DESC";
            this.Add(new ReportData("I/O Expensive Queries Report", " Reports the Top 25 Most expensive read I/O queries.", sql18));
            
        }
    }
}
