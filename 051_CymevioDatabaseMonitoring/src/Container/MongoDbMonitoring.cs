/*
 * Describes MongoDB monitoring charts. The constructor sets the engine to MongoDB and calls four
 * builders, each of which appends its own MonitorData to the inherited Items; their return values
 * go unused. Every chart is a live MonitorSubData whose DataQuery is a shell-style serverStatus
 * call. Each one has its own TableName and omits the _id and _parentid fields. Its series are
 * named one by one through ChartHelper.AddSerie rather than taken from columns.
 */
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Provider;
using System;

namespace Cymevio.Database.Monitoring.Container
{
    public class MongoDbMonitoring : MonitorDataContainer
    {
        /// <summary>
        /// The builders' return values are discarded. Each builder adds to Items itself, so the
        /// call order alone sets the order of the entries.
        /// </summary>
        public MongoDbMonitoring()
        {
            DbEngine = ProviderType.MongoDB;
            GetMemNetworkStatus();
            GeNetworkStatus();
            GetOpCountersStatus();
            GetConnectionIndexStatus();
        }

        MonitorData GetMemNetworkStatus()
        {
            MonitorData result = new MonitorData();
            // result goes into Items before its properties are set. This works because the
            // collection holds the reference, so the Name assigned afterwards and the subData
            // added below are seen through that entry.
            Items.Add(result);
            result.Name = "Memory";
            var subData = new MonitorSubData();
            subData.Name = "Memory Status";
            subData.Title = "Memory Status";
            result.Items.Add(subData);
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Chart;
            // The TableName values differ between all the charts in this class: serverStatus_mem
            // here, and runCommand_ plus the section name for the others.
            subData.TableName = "serverStatus_mem";
            subData.DataQuery = "db.serverStatus({mem:1})";
            subData.OmitFields = "_id,_parentid";
            // With AddSeriesFromColumns off, the AddSerie calls below supply the series names.
            // resident, virtual and mapped are fields of the mem section of serverStatus.
            subData.AddSeriesFromColumns = false;
            Logic.ChartHelper.AddSerie("resident", subData);
            Logic.ChartHelper.AddSerie("virtual", subData);
            Logic.ChartHelper.AddSerie("mapped", subData);
            return result;
        }

        MonitorData GeNetworkStatus()
        {
            MonitorData result = new MonitorData();
            Items.Add(result);
            result.Name = "Network";
            var subData = new MonitorSubData();
            subData.Name = "Network Status";
            subData.Title = "Network Status";
            result.Items.Add(subData);
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Chart;
            subData.TableName = "runCommand_network";
            // In serverStatus, a section given 0 is excluded and a section given 1 is included.
            // Here network is the section asked for, and its bytesIn and bytesOut become the two
            // series.
            subData.DataQuery = "db.runCommand( {serverStatus: 1, mem:0, network:1, repl: 0, opcounters:0, indexCounters:0, locks: 0, globalLock:0, metrics:0, workingSet:0 } )";
            subData.OmitFields = "_id,_parentid";
            subData.AddSeriesFromColumns = false;
            Logic.ChartHelper.AddSerie("bytesIn", subData);
            Logic.ChartHelper.AddSerie("bytesOut", subData);
            return result;
        }

        MonitorData GetOpCountersStatus()
        {
            MonitorData result = new MonitorData();
            Items.Add(result);
            result.Name = "Operation";
            var subData = new MonitorSubData();
            subData.Name = "opcounters";
            subData.Title = "Operation Status";
            result.Items.Add(subData);
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Chart;
            subData.TableName = "runCommand_opcounters";
            // opcounters is not listed, so it stays in the default serverStatus output while the
            // named sections are switched off. insert, update, query and delete are counters of
            // that section.
            subData.DataQuery = "db.runCommand( { serverStatus: 1, mem:0, network:0, repl:0, indexCounters:0, locks: 0, globalLock:0, metrics:0, workingSet:0 } )";
            subData.OmitFields = "_id,_parentid";
            subData.AddSeriesFromColumns = false;
            Logic.ChartHelper.AddSerie("insert", subData);
            Logic.ChartHelper.AddSerie("update", subData);
            Logic.ChartHelper.AddSerie("query", subData);
            Logic.ChartHelper.AddSerie("delete", subData);

            // A new instance is needed because the first one already sits in result.Items. This
            // chart reruns serverStatus with repl set to 1 and registers the same four series
            // names under its own TableName.
            subData = new MonitorSubData();
            subData.Name = "opcountersRepl";
            subData.Title = "Operation Replica Status";
            result.Items.Add(subData);
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Chart;
            subData.TableName = "runCommand_opcountersRepl";
            subData.DataQuery = "db.runCommand( { serverStatus: 1, mem:0, network:0, repl:1, indexCounters:0, locks: 0, globalLock:0, metrics:0, workingSet:0 } )";
            subData.OmitFields = "_id,_parentid";
            subData.AddSeriesFromColumns = false;
            Logic.ChartHelper.AddSerie("insert", subData);
            Logic.ChartHelper.AddSerie("update", subData);
            Logic.ChartHelper.AddSerie("query", subData);
            Logic.ChartHelper.AddSerie("delete", subData);

            return result;
        }

        MonitorData GetConnectionIndexStatus()
        {
            MonitorData result = new MonitorData();
            Items.Add(result);
            result.Name = "Connections&&Index Status";
            var subData = new MonitorSubData();
            subData.Name = "Connections Status";
            subData.Title = "Connections Status";
            result.Items.Add(subData);
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Chart;
            subData.TableName = "runCommand_connections";
            // Asks for the connections section. Its current, available and totalCreated counters
            // become three series on one chart.
            subData.DataQuery = "db.runCommand( { serverStatus: 1, repl: 0, connections: 1, locks: 0, mem:0 } )";
            subData.OmitFields = "_id,_parentid";
            subData.AddSeriesFromColumns = false;
            Logic.ChartHelper.AddSerie("current", subData);
            Logic.ChartHelper.AddSerie("available", subData);
            Logic.ChartHelper.AddSerie("totalCreated", subData);

            // Again a fresh instance, added to result.Items before it is filled. It shows
            // accesses, hits and misses from the indexCounters section requested in its query.
            subData = new MonitorSubData();
            result.Items.Add(subData);
            subData.Name = "Index Status";
            subData.Title = "Index Status";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Chart;
            subData.TableName = "runCommand_indexCounters";
            subData.DataQuery = "db.runCommand( { serverStatus: 1, mem:0, repl: 0, indexCounters: 1, locks: 0, globalLock:0, metrics:0, workingSet:0 } )";
            subData.OmitFields = "_id,_parentid";
            subData.AddSeriesFromColumns = false;
            Logic.ChartHelper.AddSerie("accesses", subData);
            Logic.ChartHelper.AddSerie("hits", subData);
            Logic.ChartHelper.AddSerie("misses", subData);

            return result;
        }
    }
}
