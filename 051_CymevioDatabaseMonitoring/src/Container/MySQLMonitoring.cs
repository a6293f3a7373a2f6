/*
 * Sets up MySQL monitoring. The constructor marks the container for the MySQL provider and adds
 * two live groups: a process list first and command statistics second. Each group is built by a
 * private helper. The helper fills in one MonitorSubData with its query and its aggregation or
 * rotation settings, which other code reads when it runs the query and draws the result.
 */
namespace Cymevio.Database.Monitoring.Container
{
    using Data;
    using System.Drawing;
    using System.Windows.Forms.DataVisualization.Charting;
    using Cymevio.Database.Provider;

    public class MySQLMonitoring : MonitorDataContainer
    {
        public MySQLMonitoring()
            : base()
        {
            this.DbEngine = ProviderType.MySql;
            this.Items.Add(GetProcessList());
            this.Items.Add(GetCommandsStatus());
        }
        private MonitorData GetCommandsStatus()
        {
            MonitorData result = new MonitorData()
            {
                Title = "Command Status"
                ,
                Name = "Command Status"
            };

            MonitorSubData serie = new MonitorSubData();
            serie.Title = "Command Status";
            serie.Name = "Command Status";
            result.Items.Add(serie);
            serie.Live = true;
            serie.AddSeriesFromColumns = true;
            // The SHOW STATUS query returns one row per counter with Variable_name and Value
            // columns, which is why RotateColumns names exactly those two.
            serie.Function = "RotateRowsToColumn";
            serie.ColumnHeaderToRemove = "Com_";
            serie.RotateColumns = "Variable_name,Value";
            serie.OmitFields = "Com_change_db,Com_show_options,Com_show_status,Com_show_variables,Com_set_options";
            serie.Enable3D = false;
            serie.Visualize = MonitorSubData.VisualizeStyle.ChartAndTable;
            // The versioned comment applies GLOBAL only on servers from 5.0.2 on. In this verbatim
            // string the doubled backslash reaches MySQL as an escaped underscore, so LIKE matches
            // a literal Com_ prefix rather than Com followed by any character. Value>0 drops
            // counters that were never used.
            serie.DataQuery = @"SHOW /*!50002 GLOBAL */ STATUS WHERE Value>0 AND Variable_name LIKE 'Com\\_%'";


            Series series = new Series();
            series.XValueMember = "Variable_name";
            series.YValueMembers = "Value";
            series.Palette = ChartColorPalette.BrightPastel;
            series.Color = Color.FromArgb(220, 224, 64, 10);
            series.ChartType = SeriesChartType.Line;
            return result;

        }
        private MonitorData GetProcessList()
        {
            MonitorData result = new MonitorData()
            {
                Title = "Process List"
                ,
                Name = "Process List"
            };

            MonitorSubData msd_cpuUsage = new MonitorSubData();
            result.Items.Add(msd_cpuUsage);
            msd_cpuUsage.Name = "Process List";
            msd_cpuUsage.Live = true;
            msd_cpuUsage.Live = true;
            msd_cpuUsage.AggregateResult = true;
            msd_cpuUsage.Function = "COUNT";
            // With Function COUNT and ColumnName db, the process list rows are set up to be
            // counted by the db column that SHOW FULL PROCESSLIST returns.
            msd_cpuUsage.ColumnName = "db";
            msd_cpuUsage.DataQuery = "SHOW FULL PROCESSLIST";


            return result;
        }
    }
}
