/*
 * Sets up PostgreSQL monitoring. The constructor marks the engine as PostgreSQL and appends
 * process activity, then database, table and table I/O statistics, to Items in that order. The
 * process list queries pg_stat_activity twice: once counted by datname for a series, once shown as
 * a table. The statistics groups are built from prebuilt chart and table classes in the Postgre
 * namespace, each given a PercentForHeight.
 */
using Cymevio.Database.Monitoring.Container.Postgre;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Linq;

namespace Cymevio.Database.Monitoring.Container
{
    public class PostgreSQLMonitorData : MonitorDataContainer
    {
        public PostgreSQLMonitorData()
        {
            DbEngine = ProviderType.PostgreSQL;
            Items.Add(GetProcessList());
            Items.Add(GetDatabaseStat());
            Items.Add(GetTableStat());
            Items.Add(GetTableIOStat());
        }
        MonitorData GetProcessList()
        {
            MonitorData result = new MonitorData
            {
                Title = "Postgre Process List",
                Name = "Postgre Process List"
            };
            MonitorSubData subData = new MonitorSubData();

            subData.Name = "Process Activity";
            subData.Live = true;
            subData.AggregateResult = true;
            // COUNT over datname groups the pg_stat_activity rows by database name. postgres, the
            // name of the database PostgreSQL creates by default, is added as a named series.
            subData.Function = "COUNT";
            subData.ColumnName = "datname";
            subData.DataQuery = "select * from pg_stat_activity";
            result.Items.Add(subData);
            ChartHelper.AddSerie("postgres", subData);

            // A new instance leaves the counted entry already in result.Items unchanged. This one
            // shows the raw pg_stat_activity rows as a live table.
            subData = new MonitorSubData();
            subData.Name = "Postgre Process Activity";
            subData.Title = "Postgre Process Activity";
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Live = true;
            subData.AggregateResult = true;
            subData.DataQuery = "select * from pg_stat_activity";
            result.Items.Add(subData);

            return result;

        }
        MonitorData GetDatabaseStat()
        {

            // PercentForHeight is set on each item: 70 on the chart and 30 on the table here.
            return new MonitorData
            {
                Title = "Postgre Db Statistics",
                Name = "Postgre Db Statistics",
                Items =
                {
                    new PostgreDatabaseStatChart(){PercentForHeight=70},
                    new PostgreDatabaseStatTable(){PercentForHeight=30},
                }
            };
        }
        MonitorData GetTableStat()
        {
            return new MonitorData
            {
                Title = "Postgre Table Statistics",
                Name = "Postgre Table Statistics",
                Items =
                {
                    new PostgreTableStatChart(){PercentForHeight=100},
                    new PostgreTableStatTable(){PercentForHeight=50},
                }
            };

        }

        /// <summary>
        /// Table I/O statistics hold a single prebuilt chart with no table and no PercentForHeight
        /// set.
        /// </summary>
        MonitorData GetTableIOStat()
        {
            return new MonitorData
            {
                Title = "Postgre Table I/O Statistics",
                Name = "Postgre Table IO Statistics",
                Items =
                {
                    new PostgreTableIOStatChart()
                }
            };
        }
    }
}
