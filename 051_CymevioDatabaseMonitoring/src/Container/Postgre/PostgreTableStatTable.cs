/*
 * Shows every row of PostgreSQL's pg_stat_all_tables as a table, covering all tables at once with
 * no parameter.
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

namespace Cymevio.Database.Monitoring.Container.Postgre
{
    public class PostgreTableStatTable : MonitorSubData
    {

        public PostgreTableStatTable()
        {
            Name = "Table Statistics";
            Title = "Table Statistics";
            Live = true;
            Name = "Table Statistics";
            Live = true;
            AggregateResult = true;
            Visualize = VisualizeStyle.Table;
            Function = "";
            ColumnName = "";
            // ParameterQuery is empty and UseParameter is false, so this view takes no table name;
            // GetMonitorData ignores CurrentParameterValue.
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

            // Collects the first column of each ParameterQuery row as text.
            foreach (DataRow row in Provider.ExecuteQuery(ParameterQuery).Rows)
            {
                result.Add(row[0].ToString());
            }
            return result;
        }
        private bool inUse;
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {


            string statementSQL = @"
            select  * from pg_stat_all_tables";
            inUse = true;
            // The whole view comes back unfiltered and replaces ResultTable; unlike the chart
            // views, no pg_stat_reset() is sent here.
            ResultTable = provider.ExecuteQuery(statementSQL);
            return ResultTable;

        }
    }
}
