/*
 * Charts PostgreSQL load counters for one database chosen from pg_stat_database. GetParametersData
 * offers the database names to choose from. GetMonitorData reads the chosen database's row, whose
 * column aliases match the ten series, turns Buffer into a cache hit percentage, and then sends
 * pg_stat_reset().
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
namespace Cymevio.Database.Monitoring.Container.Postgre
{
    public class PostgreDatabaseStatChart : MonitorSubData
    {

        public PostgreDatabaseStatChart()
        {
            Name = "Database Load Statistics";
            Title = "Database Load Statistics";
            Live = true;
            Name = "Database Load Statistics";
            Live = true;
            AggregateResult = true;
            Function = "";
            ColumnName = "";
            QueryCommand = "";
            // The first column of this query, datname, is what GetParametersData returns as the
            // list of choices.
            ParameterQuery = @"select datname from pg_stat_database";
            ParameterName = "Database";
            UseParameter = true;
            AddSeriesFromColumns = false;
            UseOriginalResult = false;
            ChartHelper.AddSerie("Connections", this);
            ChartHelper.AddSerie("TX_Commit", this);
            ChartHelper.AddSerie("TX_Rollback", this);
            ChartHelper.AddSerie("Read_Total", this);
            ChartHelper.AddSerie("Buffer", this);
            ChartHelper.AddSerie("Rows_Returned", this);
            ChartHelper.AddSerie("Rows_Fetched", this);
            ChartHelper.AddSerie("Rows_Inserted", this);          
            ChartHelper.AddSerie("Rows_Updated", this);
            ChartHelper.AddSerie("Rows_Deleted", this);
          

        }
        public override List<string> GetParametersData()
        {
            List<string> result = new List<string>();
            
            foreach (DataRow row in Provider.ExecuteQuery(ParameterQuery).Rows)
            {
                result.Add(row[0].ToString());
            }            
            return result;
        }
        private bool inUse;
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {

            // Single quotes in the selected name are doubled so the value stays inside the SQL
            // string literal; a null selection is compared as an empty name.
            string statementSQL = @"
select tup_returned as Rows_Returned, 
tup_fetched as Rows_Fetched, 
tup_inserted as Rows_Inserted, 
tup_updated as Rows_Updated, 
tup_deleted as Rows_deleted,
numbackends as Connections, 
xact_Commit as TX_Commit, 
xact_rollback as TX_Rollback, 
blks_read + blks_hit as Read_Total,
blks_read, 
blks_hit, 
blks_hit as Buffer
from pg_stat_database where datname='" + (CurrentParameterValue ?? "").Replace("'", "''") + "'";
            inUse = true;
            ResultTable = provider.ExecuteQuery(statementSQL);
            // When no database matches, the table is empty and is returned before the row-zero
            // reads below.
            if (ResultTable.Rows.Count == 0)
                return ResultTable;
            // The unboxing casts need both counters to arrive as Int64; blks_read and blks_hit
            // stay in the result alongside the series columns.
            long blocksHit = (long)ResultTable.Rows[0]["blks_hit"];
            long blocksRead = (long)ResultTable.Rows[0]["blks_read"];
            // Buffer becomes hit * 100 / (hit + read) in integer arithmetic, e.g. 950 hits and 50
            // reads give 95. When hits are 0, the raw value 0 is kept and no division takes place.
            if (blocksHit > 0)
            {
                long hit = blocksHit * 100 / (blocksHit + blocksRead);
                ResultTable.Rows[0]["Buffer"] = hit;
            }
            // Sent after the values are already in ResultTable, so nothing it resets changes this
            // poll's figures.
            provider.ExecuteQuery("pg_stat_reset()", QueryCommandType.Text);
            return ResultTable;

        }
    }
}
