/*
 * Builds an Oracle performance monitor with two child views that share one query: a line chart of
 * four ratios and a table of every returned statistic with a warning flag. GetMonitorData runs the
 * statistics resource query into OriginalResultTable. It copies values whose NAME matches a chart
 * series into ResultTable, then marks statistics whose value crosses a fixed threshold. Both
 * children have UseParentData set, and the table child also has UseOriginalResult set.
 */
using System;
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;


namespace Cymevio.Database.Monitoring.Container.Oracle
{
    public class MGOraclePerformance : MonitorData
    {
        /// <summary>
        /// Guards against overlapping polls: a call arriving while another is in progress gets the
        /// previous ResultTable instead of querying again.
        /// </summary>
        private bool inUse;
        public MGOraclePerformance()
            : base()
        {
            Name = "PerformanceCounters";
            Title = "Performance Counters";
            UseGroupasItem = false;
            Live = true;

            // The chart child is added to Items first, so in GetMonitorData its row is the first
            // one added to ResultTable.
            MonitorSubData subMonitor = new MonitorSubData(this);
            Items.Add(subMonitor);
            subMonitor.Name = "PerformanceCounters";
            subMonitor.Title = "Performance Counters";
            subMonitor.UseResultTable = true;
            subMonitor.Live = true;
            subMonitor.AggregateResult = false;
            subMonitor.Function = "";
            subMonitor.ColumnName = "";
            subMonitor.DataQuery = "";
            subMonitor.UseParentData = true;
            subMonitor.DataManager = DataManager;
            subMonitor.AddSeriesFromColumns = false;

            // Each series name is the exact NAME text looked up, ignoring case, in the query
            // result; it is also the ResultTable column the value is copied into.
            ChartHelper.AddSerie("Buffer cache hit ratio (95+)", subMonitor, SeriesChartType.Line);
            ChartHelper.AddSerie("Parse to execute ratio (<0.3)", subMonitor, SeriesChartType.Line);
            ChartHelper.AddSerie("Parse CPU to total CPU ratio (<30)", subMonitor, SeriesChartType.Line);
            ChartHelper.AddSerie("Shared pool free (~0)", subMonitor, SeriesChartType.Line);
            // The copy loop writes subRow[series.YValueMembers], so every series of a child must
            // name one of these columns or the write throws.
            ResultTable.Columns.Add("Buffer cache hit ratio (95+)", typeof(double));
            ResultTable.Columns.Add("Parse to execute ratio (<0.3)", typeof(double));
            ResultTable.Columns.Add("Parse CPU to total CPU ratio (<30)", typeof(double));
            ResultTable.Columns.Add("Shared pool free (~0)", typeof(double));

            subMonitor = new MonitorSubData(this);
            subMonitor.Title = "Performance Counters";
            subMonitor.Live = true;
            subMonitor.Visualize = MonitorSubData.VisualizeStyle.Table;
            subMonitor.UseResultTable = true;
            subMonitor.AggregateResult = false;
            subMonitor.Function = "";
            subMonitor.ColumnName = "";
            subMonitor.DataQuery = "";
            subMonitor.UseParentData = true;
            subMonitor.UseOriginalResult = true;
            subMonitor.DataManager = DataManager;
            subMonitor.AddSeriesFromColumns = false;

            Items.Add(subMonitor);

        }
        public override DataTable GetMonitorData(DatabaseProvider provider)
        {

            if (inUse) return ResultTable;
            string statementSQL = ResHelper.GetResource("Oracle_System_Statistics");
            try
            {
                inUse = true;
                // Clear The Tables
                ResultTable.Clear();
                OriginalResultTable = provider.ExecuteQuery(statementSQL);

                // One row is added per child in Items. A row gets values only for series whose
                // name appears in the NAME column, and a later matching row overwrites an earlier
                // one.
                foreach (MonitorSubData item in Items)
                {
                    DataRow subRow = ResultTable.NewRow();
                    ResultTable.Rows.Add(subRow);
                    foreach (Series series in item.Series)
                    {
                        foreach (DataRow row in OriginalResultTable.Rows)
                        {
                            if (row["NAME"].ToString().Equals(series.YValueMembers, StringComparison.OrdinalIgnoreCase))
                            {
                                subRow[series.YValueMembers] = row["VALUE"];
                            }
                        }
                    }
                }
                // Warning is placed at ordinal 0, ahead of the query's own columns; it stays empty
                // for statistics that have no rule below.
                OriginalResultTable.Columns.Add("Warning").SetOrdinal(0);
                DataRow info = GetInfoValue(OriginalResultTable, "Buffer cache hit ratio (95+)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) < 95 ? "Low" : "";
                info = GetInfoValue(OriginalResultTable, "CPU Parse Overhead (~0)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) > 0.2 ? "High" : "";
                info = GetInfoValue(OriginalResultTable, "Parse CPU to total CPU ratio (<30)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) > 30 ? "High" : "";
                info = GetInfoValue(OriginalResultTable, "Parse to execute ratio (<0.3)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) > 0.3 ? "High" : "";
                info = GetInfoValue(OriginalResultTable, "Short/Total Table Scans (99+)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) < 95 ? "Low" : "";
                info = GetInfoValue(OriginalResultTable, "Shared pool free (~0)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) < 20 ? "Low" : "";
                info = GetInfoValue(OriginalResultTable, "Immediate Latch Gets (95+)");
                if (info != null)
                    info["Warning"] = double.Parse(info["VALUE"].ToString()) < 95 ? "Low" : "";
            }
            finally { inUse = false; }
            return ResultTable;
        }
        /// <summary>
        /// Returns the first row whose NAME equals name, ignoring case. It returns null when there
        /// is no such row or when that row's VALUE is DBNull, which makes the caller skip that
        /// warning rule.
        /// </summary>
        private DataRow GetInfoValue(DataTable table, string name)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row["NAME"].ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    if (row["VALUE"] == DBNull.Value)
                        return null;
                    return row;
                }
            }
            return null;
        }
    }
}
