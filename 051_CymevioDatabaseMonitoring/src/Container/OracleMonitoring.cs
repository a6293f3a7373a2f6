/*
 * Assembles Oracle monitoring views. The constructor sets the engine to Oracle and appends to
 * Items, in order: CPU usage, the process list, all sessions, an MGOraclePerformance instance,
 * waits/blocks/locks/scans, and two history groups. Only the process list carries its SQL inline.
 * The other MonitorSubData entries fetch their SQL from resources by key through
 * ResHelper.GetResource, and several entries are prebuilt classes from the Oracle namespace. Every
 * MonitorSubData built here is live, and every one except the process list is shown as a table.
 */
using Cymevio.Database.Logic;
using Cymevio.Database.Monitoring.Container.Oracle;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;

namespace Cymevio.Database.Monitoring.Container
{
    public class OracleMonitoring : MonitorDataContainer
    {
        public OracleMonitoring()
        {
            DbEngine = ProviderType.Oracle;
            Items.Add(GetCPUStatus());
            Items.Add(GetProcessList());
            Items.Add(GetSessions());
            // Added straight to Items rather than wrapped in a MonitorData built by a method of
            // this class, unlike its neighbours.
            Items.Add(new MGOraclePerformance());
            Items.Add(GetWaitsLocksBlocks());
            Items.Add(GetHistory());
            Items.Add(GetHistory2());
        }

        MonitorData GetProcessList()
        {
            MonitorData result = new MonitorData
            {
                Title = "Process List",
                Name = "Process List"
            };

            // Oracle's (+) marks v$sql as the optional side of an outer join, so a session with no
            // current statement still returns a row with null sql_text. Both sql_id and
            // child_number must match, which picks one cursor among a statement's child cursors.
            // sess.type = 'USER' leaves out background sessions.
            string dataQuery = "SELECT sess.process, sess.status, sess.username, sess.schemaname as schemaname, sql.sql_text " +
            "FROM v$session sess, " +
            "v$sql sql " +
            " WHERE sql.sql_id(+) = sess.sql_id " +
            " AND sql.child_number(+) = sess.sql_child_number " +
            " AND sess.type = 'USER' ";

            MonitorSubData perfMonitor_ActiveSession_SINGLE = new MonitorSubData();
            perfMonitor_ActiveSession_SINGLE.Title = "Process List";
            perfMonitor_ActiveSession_SINGLE.Live = true;
            // These rows feed a live COUNT over schemaname rather than a table. One series named
            // SYSTEM is registered for the entry through ChartHelper.AddSerie.
            perfMonitor_ActiveSession_SINGLE.AggregateResult = true;
            perfMonitor_ActiveSession_SINGLE.Function = "COUNT";
            perfMonitor_ActiveSession_SINGLE.ColumnName = "schemaname";
            perfMonitor_ActiveSession_SINGLE.DataQuery = dataQuery;
            result.Items.Add(perfMonitor_ActiveSession_SINGLE);
            Logic.ChartHelper.AddSerie("SYSTEM", perfMonitor_ActiveSession_SINGLE);
            return result;
        }

        MonitorData GetCPUStatus()
        {
            // CPU usage is made up only of the prebuilt CPUSessions and
            // OracleIndividualCPUSessions entries, in that order.
            MonitorData result = new MonitorData
            {
                Title = "CPU Usage",
                Name = "CPU Usage",
                Items =
                    {
                        new CPUSessions(),
                        new OracleIndividualCPUSessions()
                }
            };
            return result;
        }

        MonitorData GetSessions()
        {
            MonitorData result = new MonitorData
            {
                Title = "All Sessions",
                Name = "All Sessions"
            };

            // The SQL lives in resources under this key. Renaming the resource means changing this
            // key string too, because nothing in this class checks that the key exists.
            string dataQuery = ResHelper.GetResource("Oracle_All_Sessions");

            MonitorSubData perfMonitor_ActiveSession_SINGLE = new MonitorSubData();
            perfMonitor_ActiveSession_SINGLE.Title = "All Sessions";
            perfMonitor_ActiveSession_SINGLE.Live = true;
            perfMonitor_ActiveSession_SINGLE.Visualize = MonitorSubData.VisualizeStyle.Table;
            perfMonitor_ActiveSession_SINGLE.Function = "";
            perfMonitor_ActiveSession_SINGLE.ColumnName = "";
            perfMonitor_ActiveSession_SINGLE.DataQuery = dataQuery;
            result.Items.Add(perfMonitor_ActiveSession_SINGLE);

            return result;
        }

        MonitorData GetWaitsLocksBlocks()
        {
            MonitorData result = new MonitorData
            {
                Title = "Waits-Blocks-Locks-Scans",
                Name = "Waits-Blocks-Locks-Scans"
            };

            // Four table entries follow, one per resource query. subData is pointed at a new
            // instance before each one, because the previous object is already in result.Items and
            // editing it would change that entry.
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Waits";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Waits");
            result.Items.Add(subData);

            subData = new MonitorSubData();
            subData.Title = "Blocks";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Blocks");
            result.Items.Add(subData);

            subData = new MonitorSubData();
            subData.Title = "Locks";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Locks");
            result.Items.Add(subData);

            subData = new MonitorSubData();
            subData.Title = "Long Scans";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Long_Scans");
            result.Items.Add(subData);

            return result;
        }

        /// <summary>
        /// History1 and History2 hold further resource-backed tables. Like the current-state views
        /// above, they are all marked live.
        /// </summary>
        MonitorData GetHistory()
        {
            MonitorData result = new MonitorData
            {
                Title = "History1",
                Name = "History1"
            };

            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Most CPU Intensive Queries";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Most_CPU_intensive_Queries");
            result.Items.Add(subData);

            subData = new MonitorSubData();
            subData.Title = "Top Buffer Gets";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Top_Buffer_Gets");
            result.Items.Add(subData);

            subData = new MonitorSubData();
            subData.Title = "Table Changes";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Table_changes");
            result.Items.Add(subData);

            subData = new MonitorSubData();
            subData.Title = "SGA Resize";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_SGA_Resize");
            result.Items.Add(subData);

            return result;
        }

        MonitorData GetHistory2()
        {
            MonitorData result = new MonitorData
            {
                Title = "History2",
                Name = "History2"
            };

            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Input-Output Usage";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_IO_Usage");
            result.Items.Add(subData);

            // Prebuilt entries are placed between the resource queries, so the order of these Add
            // calls gives the item order: I/O usage, tablespace usage, stale stats, index status.
            result.Items.Add(new OracleTablespaceUsage());

            subData = new MonitorSubData();
            subData.Title = "Stale Stats";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.Function = "";
            subData.ColumnName = "";
            subData.DataQuery = ResHelper.GetResource("Oracle_Stale_Stats");
            result.Items.Add(subData);

            result.Items.Add(new OracleIndexStatus());

            return result;
        }
    }
}
