/*
 * Assembles the SQL Server monitor set. The constructor tags the container with the SQL Server
 * provider type and fills Items with six monitor groups, in this order: CPU usage, read/write I/O,
 * performance counters, sessions, processes and history. Each group builds its own sub-items and
 * their query settings in its own constructor, so creating this container builds the whole tree of
 * groups and sub-items at once.
 */
using Cymevio.Database.Monitoring.Container.SQLServer;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Provider;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Database.Monitoring.Container
{
    public class SQLServerMonitorContainer : MonitorDataContainer
    {
        public SQLServerMonitorContainer()
            : base()
        {
            DbEngine = ProviderType.SQLServer;
            // Items keeps the groups in the order they are added here. Each group class sets its
            // own Name and Title, so nothing about the groups is configured at this level.
            Items.Add(new SQLServerCPUUsage());
            Items.Add(new MonitorGroupIO());
            Items.Add(new SQLServerPerformance());
            Items.Add(new SQLServerSessions());
            Items.Add(new MGProcesses());
            Items.Add(new SQLServerHistory());
        }
        private MonitorData GetProcessList()
        {
            MonitorData mg = new MonitorData();
            Items.Add(mg);
            mg.Title = "Process List";
            mg.Name = "Process List";

            MonitorSubData msd_processList = new MonitorSubData();
            msd_processList.Title = "Process List";
            msd_processList.Live = true;
            msd_processList.AggregateResult = true;
            msd_processList.Function = "COUNT";
            msd_processList.ColumnName = "dbname";
            msd_processList.DataQuery = "exec sp_who 'active'";
            mg.Items.Add(msd_processList);

            Series series_CPUUsage = new Series();
            series_CPUUsage.YValueMembers = "admin";
            series_CPUUsage.XValueType = ChartValueType.DateTime;
            series_CPUUsage.IsValueShownAsLabel = false;
            series_CPUUsage.ChartType = SeriesChartType.FastLine;
            msd_processList.Series.Add(series_CPUUsage);

            msd_processList = new MonitorSubData();
            msd_processList.Visualize = MonitorSubData.VisualizeStyle.Table;
            msd_processList.Title = "Process List";
            msd_processList.Live = true;
            msd_processList.TimeInterval = 5000;
            msd_processList.AggregateResult = true;
            msd_processList.Function = "";
            msd_processList.ColumnName = "";
            msd_processList.DataQuery = "exec sp_who 'active'";
            mg.Items.Add(msd_processList);

            return mg;
        }
        private MonitorData MOnitorIOForDatabases()
        {
            MonitorData mg = new MonitorData();
            Items.Add(mg);
            mg.Name = "Read&Write Monitor";
            mg.Title = "Total I/O for each database";
            MonitorSubData msd_numberOfReads = new MonitorSubData();
            msd_numberOfReads.Title = "Number Of Reads";
            msd_numberOfReads.Live = true;
            msd_numberOfReads.AggregateResult = true;
            msd_numberOfReads.Function = "SUM";
            msd_numberOfReads.ColumnName = "dbname";
            msd_numberOfReads.ValueColumnName = "NumberOfReads";
            msd_numberOfReads.DataQuery = @" SELECT name AS 'dbname',  " +
                                    @" SUM(num_of_reads) AS 'NumberOfReads' " +
                                    @" FROM sys.dm_io_virtual_file_stats(NULL, NULL) I   " +
                                    @" INNER JOIN sys.databases D         " +
                                    @" ON I.database_id = d.database_id " +
                                    @" GROUP BY name ORDER BY 'NumberOfReads' DESC ";
            mg.Items.Add(msd_numberOfReads);

            MonitorSubData msd_numberOfWrites = new MonitorSubData();
            msd_numberOfWrites.Title = "Number Of Writes";
            msd_numberOfWrites.Live = true;
            msd_numberOfWrites.AggregateResult = true;
            msd_numberOfWrites.Function = "SUM";
            msd_numberOfWrites.ColumnName = "dbname";
            msd_numberOfWrites.ValueColumnName = "NumberOfWrites";
            msd_numberOfWrites.DataQuery =
                                    @" SELECT name AS 'dbname', " +
                                    @" SUM(num_of_writes) AS 'NumberOfWrites' " +
                                    @" FROM sys.dm_io_virtual_file_stats(NULL, NULL) I   " +
                                    @" INNER JOIN sys.databases D         " +
                                    @" ON I.database_id = d.database_id " +
                                    @" GROUP BY name ORDER BY 'NumberOfWrites' DESC ";
            mg.Items.Add(msd_numberOfWrites);

            return mg;
        }
        private MonitorData MOnitorCPUUsage()
        {
            MonitorData mg = new MonitorData();
            Items.Add(mg);
            mg.Name = "CPU&&Memory Status";
            mg.Title = "CPU and Memory Usage";
            MonitorSubData msd_CPUUsage = new MonitorSubData();
            msd_CPUUsage.Title = "CPU Ticks";
            msd_CPUUsage.Live = true;
            msd_CPUUsage.AggregateResult = true;
            msd_CPUUsage.Function = "SUM";
            msd_CPUUsage.ColumnName = "dbname";
            msd_CPUUsage.ValueColumnName = "CPU";
            msd_CPUUsage.DataQuery = @" SELECT db.name AS dbname, SUM(sys.cpu) AS CPU " +
                                  @" FROM sysprocesses sys " +
                                  @" INNER JOIN sys.databases db " +
                                  @" ON sys.dbid = db.database_id " +
                                  @" GROUP BY db.name ";
            mg.Items.Add(msd_CPUUsage);

            MonitorSubData msd_Memory = new MonitorSubData();
            msd_Memory.Title = "Memory Ticks";
            msd_Memory.Live = true;
            msd_Memory.AggregateResult = true;
            msd_Memory.Function = "SUM";
            msd_Memory.ColumnName = "dbname";
            msd_Memory.ValueColumnName = "MEMO";
            msd_Memory.DataQuery = @" SELECT db.name AS dbname, SUM(sys.memusage) AS MEMO " +
                                  @" FROM sysprocesses sys " +
                                  @" INNER JOIN sys.databases db " +
                                  @" ON sys.dbid = db.database_id " +
                                  @" GROUP BY db.name; ";
            mg.Items.Add(msd_Memory);
            return mg;
        }
    }
}
