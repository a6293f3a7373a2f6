/*
 * Reads every row of Firebird's MON$MEMORY_USAGE table and adds up current and peak memory, both
 * used and allocated. It then replaces those rows with one summary row in megabytes, shown as a
 * table. The SQL only renames the columns; the summing is done in C# over the returned DataTable.
 * That table is cleared and reused to hold the single result row, and it is also what ResultTable
 * holds afterwards.
 */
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
    /// SELECT *
    /// FROM MON$MEMORY_USAGE
    /// where  MON$ATTACHMENT_ID = current_connection OR MON$STAT_GROUP = 1;
    /// --- MON$STAT_GROUP record describes memory used by the internal engine resource
    /// </summary>
    public class FirebirdMemoryUsageTable : MonitorSubData
    {
        //MON$MEMORY_USAGE

        public FirebirdMemoryUsageTable()
        {
            Name = "FirebirdMemoryUsage";
            Title = "Firebird MemoryUsage";
            Live = true;
            Name = "MemoryUsage Statistics";
            Live = true;
            AggregateResult = true;
            Function = "";
            ColumnName = "";
            Visualize = VisualizeStyle.Table;
            QueryCommand = "";
            ParameterQuery = "";       
            ParameterName = "Table";
            UseParameter = false;
            AddSeriesFromColumns = false;
            UseOriginalResult = false;

        }
        public override List<string> GetParametersData()
        {
            List<string> result = new List<string>();
            
            // Collects the first column of each ParameterQuery row as a string; ParameterQuery is
            // empty here and UseParameter is false.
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


            inUse = true;
            ResultTable = provider.ExecuteQuery(statementSQL);
            long memoryUsed = 0;
            long memoryAllocated = 0;
            long maxMemoryUsed = 0;
            long maxMemoryAllocated = 0;

            foreach (DataRow row in ResultTable.Rows)
            {
                // Each unboxing cast needs the value to be a boxed Int64; a DBNull or a value of
                // another numeric type throws InvalidCastException.
                memoryUsed += (long)row["MEMORY_USED"];
                memoryAllocated += (long)row["MEMORY_ALLOCATED"];
                maxMemoryUsed += (long)row["MAX_MEMORY_USED"];
                maxMemoryAllocated += (long)row["MAX_MEMORY_ALLOCATED"];
            }
            // Clear drops the rows but keeps the four columns, so the new row below has the same
            // schema as the query result.
            ResultTable.Clear();
            DataRow globalRow = ResultTable.NewRow();
            ResultTable.Rows.Add(globalRow);
            // A total of zero leaves that cell DBNull rather than 0. Otherwise long division
            // truncates to whole megabytes, e.g. rows of 3,000,000 and 2,500,000 bytes sum to
            // 5,500,000 and give 5.
            if (memoryUsed > 0)
            {
                globalRow["MEMORY_USED"] = memoryUsed/(1024*1024);
            }
            if (memoryAllocated > 0)
            {
                globalRow["MEMORY_ALLOCATED"] = memoryAllocated / (1024 * 1024);
            }
            if (maxMemoryUsed > 0)
            {
                globalRow["MAX_MEMORY_USED"] = maxMemoryUsed / (1024 * 1024);
            }
            if (maxMemoryAllocated > 0)
            {
                globalRow["MAX_MEMORY_ALLOCATED"] = maxMemoryAllocated / (1024 * 1024);
            }
            return ResultTable;

        }
    }
}
