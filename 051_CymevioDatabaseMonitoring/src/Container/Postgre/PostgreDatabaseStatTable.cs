/*
 * Shows the whole pg_stat_database view as a table, one row per database, with no parameter. The
 * query text is stored in DataQuery on every call before it runs. The returned table then serves
 * as both ResultTable and OriginalResultTable.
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
    public class PostgreDatabaseStatTable : MonitorSubData
    {

        public PostgreDatabaseStatTable()
        {
            Name = "Database Statistics";
            Title = "Database Statistics";
            Live = true;
            Name = "Database Statistics";
            Live = true;
            Visualize = VisualizeStyle.Table;
            AggregateResult = true;
            Function = "";
            ColumnName = "";
            AddSeriesFromColumns = false;
            ParameterQuery = @"select * from pg_stat_database";

        }
        public override List<string> GetParametersData()
        {
            List<string> result = new List<string>();
            
            // Returns the first column of each pg_stat_database row as text.
            foreach (DataRow row in Provider.ExecuteQuery(ParameterQuery).Rows)
            {
                result.Add(row[0].ToString());
            }            
            return result;
        }
        private bool inUse;
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {


            DataQuery = @"select * from pg_stat_database";

            try
            {
                inUse = true;
                // Clear empties the previous table. ResultTable is then pointed at the new query
                // result, so ResultTable and OriginalResultTable refer to the same DataTable
                // afterwards.
                ResultTable.Clear();
                OriginalResultTable = provider.ExecuteQuery(DataQuery);
                ResultTable = OriginalResultTable;
                
            }
            finally { inUse = false; }
            return ResultTable;

        }
    }
}
