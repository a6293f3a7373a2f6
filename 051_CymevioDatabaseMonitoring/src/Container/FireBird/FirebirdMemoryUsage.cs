/*
 * Polls Firebird's MON$MEMORY_USAGE table and returns one row holding the total memory used and
 * allocated, in megabytes, for a live chart. The constructor registers two chart series named like
 * the aggregate query's column aliases, so each poll's row supplies their values. GetMonitorData
 * stores the provider's table in ResultTable and returns it. GetParametersData exists for the base
 * class, but its query is empty here and UseParameter is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Monitoring.Container.FireBird
{
    /// <summary>
    /// SELECT 
    /// 	mmu.MON$MEMORY_USED, 
    /// 	mmu.MON$MEMORY_ALLOCATED, 
    /// 	mmu.MON$MAX_MEMORY_USED, 
    /// 	mmu.MON$MAX_MEMORY_ALLOCATED, 
    /// 	mmu.MON$STAT_ID
    /// FROM MON$MEMORY_USAGE mmu
    /// 
    /// SELECT
    /// Total memory acquired from OS: SUM(mon$memory_used + mon$memory_allocated)/1024
    /// Memory not used by any DB attachment: SUM(mon$memory_allocated - mon$memory_used)/1024
    /// Memory used by database server itself: SUM(mon$memory_used)/1024
    /// Memory used by DB attachments: SUM (mon$memory_used+mon$memory_usedpp)/1024
    /// 
    /// </summary>
    public class FirebirdMemoryUsage : MonitorSubData
    {

        public FirebirdMemoryUsage()
        {
            Name = "FirebirdMemoryUsage";
            Title = "Firebird MemoryUsage";
            Live = true;
            Name = "Table Input&Ouput Statistics";
            Live = true;
            AggregateResult = true;
            Function = "";
            ColumnName = "";
            QueryCommand = "";
            ParameterQuery = @"";
            ParameterName = "Table";
            UseParameter = false;
            AddSeriesFromColumns = false;
            UseOriginalResult = false;
            // The series names must equal the MEMORY_USED and MEMORY_ALLOCATED aliases of the
            // aggregate query so that their values can be found by column name.
            ChartHelper.AddSerie("MEMORY_USED", this);
            ChartHelper.AddSerie("MEMORY_ALLOCATED", this);

        }
        public override List<string> GetParametersData()
        {
            List<string> result = new List<string>();
            
            // Collects the first column of each ParameterQuery row as text, in query order;
            // ParameterQuery is set to an empty string in the constructor.
            foreach (DataRow row in Provider.ExecuteQuery(ParameterQuery).Rows)
            {
                result.Add(row[0].ToString());
            }            
            return result;
        }
        private bool inUse;
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {

            string statementSQL = @"select 
MON$MEMORY_USED as MEMORY_USED,
MON$MEMORY_ALLOCATED as MEMORY_ALLOCATED,
MON$MAX_MEMORY_USED as MAX_MEMORY_USED,
MON$MAX_MEMORY_ALLOCATED as MAX_MEMORY_ALLOCATED
 from MON$MEMORY_USAGE";
              // This assignment replaces the per-row query above, so only the aggregate runs. It
              // sums over all rows and divides by 1048576 (1024*1024) to report megabytes, e.g.
              // 5,242,880 bytes used becomes 5.
              statementSQL = @"select sum(mmu.mon$memory_used)/1048576 as MEMORY_USED, sum(mmu.mon$memory_allocated)/1048576 as MEMORY_ALLOCATED from MON$MEMORY_USAGE mmu";

            inUse = true;
            // ResultTable is replaced by the provider's new table on every call, and that same
            // instance is returned.
            ResultTable = provider.ExecuteQuery(statementSQL);
            return ResultTable;

        }
    }
}
