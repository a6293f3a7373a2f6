/*
 * Charts PostgreSQL block I/O for one table: heap and index blocks read from disk versus those
 * found in the buffer cache. The figures come from pg_statio_all_tables for the relname chosen
 * from the list GetParametersData builds. Each poll stores the query result in ResultTable and
 * then sends pg_stat_reset().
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
    public class PostgreTableIOStatChart : MonitorSubData
    {

        public PostgreTableIOStatChart()
        {
            Name = "Table Input&Ouput Statistics";
            Title = "Table Input&Ouput Statistics";
            Live = true;
            Name = "Table Input&Ouput Statistics";
            Live = true;
            AggregateResult = true;
            Function = "";
            ColumnName = "";
            QueryCommand = "";
            // The choices come from pg_stat_all_tables while the data comes from
            // pg_statio_all_tables; here both are matched only by relname.
            ParameterQuery = @"select relname from pg_stat_all_tables ";
            ParameterName = "Table";
            UseParameter = true;
            AddSeriesFromColumns = false;
            UseOriginalResult = false;
            ChartHelper.AddSerie("Disk_Blocks_Read", this);
            ChartHelper.AddSerie("Buffer_Hits", this);
            ChartHelper.AddSerie("AllIndex_Blocks_Read", this);
            ChartHelper.AddSerie("AllIndex_Buffer_Hit", this);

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

            // The aliases equal the four series names. Quotes in the chosen name are doubled to
            // keep it inside the literal, and a name that exists in several schemas returns one
            // row per schema.
            string statementSQL = @"
select 
heap_blks_read As Disk_Blocks_Read,
heap_blks_hit as Buffer_Hits,
idx_blks_read as AllIndex_Blocks_Read,
idx_blks_hit as AllIndex_Buffer_Hit
from pg_statio_all_tables where relname='" + (CurrentParameterValue ?? "").Replace("'", "''") + "'";


            inUse = true;
            ResultTable = provider.ExecuteQuery(statementSQL);
            // Runs after the result is stored, so a reset cannot alter the values this poll
            // returns.
            provider.ExecuteQuery("pg_stat_reset()", QueryCommandType.Text);
            return ResultTable;

        }
    }
}
