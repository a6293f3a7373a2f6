/*
 * Samples SQL Server bulk-count performance counters and turns them into per-second rates for a
 * live chart and table. The group runs one T-SQL batch itself. Its two sub-items read the parent's
 * data instead of querying: the first draws four chosen counters as lines and the second shows a
 * table. GetMonitorData keeps the raw query result in OriginalResultTable and fills ResultTable
 * with one row per sub-item, copying each matching counter's rate into the column named after that
 * counter.
 */
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Monitoring.Container.SQLServer
{
    public class SQLServerPerformance : MonitorData
    {
        /// <summary>
        /// Set while GetMonitorData is querying. A call that arrives meanwhile returns the current
        /// ResultTable instead of starting a second one-second query.
        /// </summary>
        private bool inUse;
        /// <summary>
        /// Takes two snapshots of every bulk-count counter, one second apart, then joins them by
        /// object, instance and counter name. Each difference becomes a rate of 1000 * delta /
        /// elapsed ms, rounded to two places: a counter going from 10,000 to 10,250 over 1,000 ms
        /// gives 250.00. Zero rates are filtered out and only the listed counter names are kept.
        /// Because of the WAITFOR, each run blocks for about a second.
        /// </summary>
        private string SelectCommand = @"
 DECLARE @PERF_COUNTER_BULK_COUNT INT 
SELECT @PERF_COUNTER_BULK_COUNT = 272696576 

--Holds initial state 
DECLARE @baseline TABLE 
   ( 
      object_name NVARCHAR(256) , 
      counter_name NVARCHAR(256) , 
      instance_name NVARCHAR(256) , 
      cntr_value BIGINT , 
      cntr_type INT , 
      time DATETIME DEFAULT ( GETDATE() ) 
   ) 
   
DECLARE @current TABLE 
   ( 
      object_name NVARCHAR(256) , 
      counter_name NVARCHAR(256) , 
      instance_name NVARCHAR(256) , 
      cntr_value BIGINT , 
      cntr_type INT , 
      time DATETIME DEFAULT ( GETDATE() ) 
   ) 

--capture the initial state of bulk counters 
INSERT INTO @baseline 
   ( object_name , 
     counter_name , 
     instance_name , 
     cntr_value , 
     cntr_type 
   ) 
   SELECT object_name , 
          counter_name , 
          instance_name , 
          cntr_value , 
          cntr_type 
   FROM sys.dm_os_performance_counters AS dopc 
   WHERE cntr_type = @PERF_COUNTER_BULK_COUNT 

WAITFOR DELAY '00:00:01' --the code will work regardless of delay chosen

--get the followon state of the counters 
INSERT INTO @current 
   ( object_name , 
     counter_name , 
     instance_name , 
     cntr_value , 
     cntr_type 
   ) 
   SELECT object_name , 
          counter_name , 
          instance_name , 
          cntr_value , 
          cntr_type 
   FROM sys.dm_os_performance_counters AS dopc 
   WHERE cntr_type = @PERF_COUNTER_BULK_COUNT 

SELECT --dopc.object_name , 
       dopc.instance_name , 
       ltrim(rtrim(dopc.counter_name)) as counter_name, 
       --ms to second conversion factor 
       ROUND(1000 * 
       --current value less the previous value 
   ( ( dopc.cntr_value - prev_dopc.cntr_value ) 
       --divided by the number of milliseconds that pass 
       --casted as float to get fractional results. Float 
       --lets really big or really small numbers to work 
       / CAST(DATEDIFF(ms, prev_dopc.time, dopc.time) AS FLOAT) ), 2)
                                                 AS cntr_value 
       --simply join on the names of the counters 
FROM @current AS dopc 
     JOIN @baseline AS prev_dopc ON prev_dopc. object_name = 
dopc. object_name 
                       AND prev_dopc.instance_name = dopc.instance_name
                       AND prev_dopc.counter_name = dopc.counter_name 
WHERE dopc.cntr_type = @PERF_COUNTER_BULK_COUNT 
      AND 1000 * ( ( dopc.cntr_value - prev_dopc.cntr_value ) 
                   /  CAST( DATEDIFF(ms, prev_dopc. time, dopc. time)  AS FLOAT) ) 
 /* default to only showing non-zero values */ <> 0 
 and ltrim(rtrim(dopc.counter_name)) in (
 'Connection Reset/sec',
'Logins/sec',
'Total Latch Wait Time (ms)',
'Lock Requests/sec',
'Lock Timeouts/sec',
'Lock Wait Time (ms)',
'Lock Waits/sec',
'Lock Requests/sec',
'Errors/sec',
'Batch Requests/sec',
'SQL Compilations/sec',
'Log Bytes Flushed/sec',
'Log Flush Waits/sec',
'Log Flushes/sec',
'Range Scans/sec',
'Index Searches/sec',
'Full Scans/sec'
 )
ORDER BY dopc.instance_name, dopc.counter_name --, dopc.object_name
   ";
        public SQLServerPerformance()
            : base()
        {
            base.Name = "Performance Counters";
            this.Title = "Performance Counters";
            this.UseGroupasItem = false;
            this.Live = true;
            MonitorSubData msd_performance = new MonitorSubData(this);
            Items.Add(msd_performance);
            msd_performance.Name = "Performance Counters";
            msd_performance.Title = "Performance Counters";
            msd_performance.UseResultTable = true;
            msd_performance.Live = true;
            msd_performance.AggregateResult = false;
            msd_performance.Function = "";
            msd_performance.ColumnName = "";
            msd_performance.DataQuery = "";
            // This sub-item runs no query of its own. UseParentData and the shared DataManager tie
            // it to this group's results, which is why Function, ColumnName and DataQuery are left
            // empty.
            msd_performance.UseParentData = true;
            msd_performance.DataManager = this.DataManager;
            msd_performance.AddSeriesFromColumns = false;
            // GetMonitorData copies a rate only where a series' YValueMembers equals both a
            // counter name from the query and a ResultTable column. For that reason these four
            // names are repeated exactly in the columns added below.
            ChartHelper.AddSerie("Batch Requests/sec", msd_performance, SeriesChartType.Line);
            ChartHelper.AddSerie("Full Scans/sec", msd_performance, SeriesChartType.Line);
            ChartHelper.AddSerie("SQL Compilations/sec", msd_performance, SeriesChartType.Line);
            ChartHelper.AddSerie("Total Latch Wait Time (ms)", msd_performance, SeriesChartType.Line);
            this.ResultTable.Columns.Add("Batch Requests/sec", typeof(double));
            this.ResultTable.Columns.Add("Full Scans/sec", typeof(double));
            this.ResultTable.Columns.Add("SQL Compilations/sec", typeof(double));
            this.ResultTable.Columns.Add("Total Latch Wait Time (ms)", typeof(double));

            // The second sub-item reuses the variable. It shows a table, sets UseOriginalResult,
            // and is given no Name and no series.
            msd_performance = new MonitorSubData(this);
            msd_performance.Title = "Performance Counters";
            msd_performance.Live = true;
            msd_performance.Visualize = MonitorSubData.VisualizeStyle.Table;
            msd_performance.UseResultTable = true;
            msd_performance.AggregateResult = false;
            msd_performance.Function = "";
            msd_performance.ColumnName = "";
            msd_performance.DataQuery = "";
            msd_performance.UseParentData = true;
            msd_performance.UseOriginalResult = true;
            msd_performance.DataManager = this.DataManager;
            msd_performance.AddSeriesFromColumns = false;
            Items.Add(msd_performance);
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            if (inUse)
                return ResultTable;

            // inUse is cleared in the finally block, so a failed query does not leave later calls
            // stuck returning the old table.
            try
            {
                inUse = true;

                // Clear drops the rows but keeps the four columns added in the constructor.
                ResultTable.Clear();
                OriginalResultTable = provider.ExecuteQuery(SelectCommand);
                // One row is added for each sub-item, even one whose series match nothing, so
                // ResultTable ends up with two rows here. For each series, every query row is
                // scanned, and a case-insensitive counter_name match writes cntr_value into that
                // series' column. A counter filtered out for a zero rate leaves its cell DBNull.
                // When several instances share a counter name, the last one in instance_name order
                // wins.
                foreach (MonitorSubData subdata in Items)
                {
                    DataRow rs = ResultTable.NewRow();
                    ResultTable.Rows.Add(rs);
                    foreach (Series ser in subdata.Series)
                    {
                        foreach (System.Data.DataRow r in this.OriginalResultTable.Rows)
                        {
                            string ms_tick_description = r["counter_name"].ToString();
                            if (ms_tick_description.Equals(ser.YValueMembers, System.StringComparison.OrdinalIgnoreCase))
                            {
                                rs[ser.YValueMembers] = r["cntr_value"];
                            }
                        }
                    }
                }
            }
            finally
            {
                inUse = false;
            }
            return ResultTable;
        }
    }
}
