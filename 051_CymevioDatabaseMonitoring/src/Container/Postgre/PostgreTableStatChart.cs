/*
 * Charts scan and row-change counters for one PostgreSQL table picked from pg_stat_all_tables. The
 * constructor declares seven series and GetParametersData lists the table names. GetMonitorData
 * reads the chosen table's row, with aliases matching the series, into ResultTable before sending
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
    public class PostgreTableStatChart : MonitorSubData
    {

        public PostgreTableStatChart()
        {
            Name = "Table Load Statistics";
            Title = "Table Load Statistics";
            Live = true;
            Name = "Table Load Statistics";
            Live = true;
            AggregateResult = true;
            Function = "";
            ColumnName = "";
            QueryCommand = "";
            ParameterQuery = @"select relname from pg_stat_all_tables ";
            ParameterName = "Table";
            UseParameter = true;
            AddSeriesFromColumns = false;
            UseOriginalResult = false;
            // Each series name equals one column alias in the query below, e.g. seq_scan is
            // returned as Seq_Scan.
            ChartHelper.AddSerie("Seq_Scan", this);
            ChartHelper.AddSerie("Rows_Fetched_BySeqScan", this);
            ChartHelper.AddSerie("Index_Scan", this);
            ChartHelper.AddSerie("Rows_Fetched_ByIndexScan", this);
            ChartHelper.AddSerie("Rows_Inserted", this);          
            ChartHelper.AddSerie("Rows_Updated", this);
            ChartHelper.AddSerie("Rows_Deleted", this);
          

        }
        public override List<string> GetParametersData()
        {
            List<string> result = new List<string>();
            
            // Collects relname from the first column of each row, in query order, as the table
            // choices.
            foreach (DataRow row in Provider.ExecuteQuery(ParameterQuery).Rows)
            {
                result.Add(row[0].ToString());
            }            
            return result;
        }
        private bool inUse;
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {

            // The chosen relname is matched without a schema, so tables sharing a name in
            // different schemas each add a row. Doubling single quotes keeps the name inside the
            // literal, and a null choice is compared as an empty name.
            string statementSQL = @"
select 
seq_scan as Seq_Scan,
seq_tup_read as Rows_Fetched_BySeqScan,
idx_scan as Index_Scan, 
idx_tup_fetch as Rows_Fetched_ByIndexScan, 
n_tup_ins as Rows_Inserted, 
n_tup_upd as Rows_Updated, 
n_tup_del as Rows_Deleted
from pg_stat_all_tables where relname='" + (CurrentParameterValue ?? "").Replace("'", "''") + "'";


            inUse = true;
            ResultTable = provider.ExecuteQuery(statementSQL);
            // The reset is issued only after the row has been read into ResultTable, so this
            // poll's values are unaffected by it.
            provider.ExecuteQuery("pg_stat_reset()", QueryCommandType.Text);
            return ResultTable;

        }
    }
}
