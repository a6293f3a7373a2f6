/*
 * Builds the set of Firebird monitoring views. The constructor sets the engine to the Firebird
 * ADO.NET provider and appends one MonitorData per topic to the inherited Items collection. Most
 * topics wrap a single live table query on one of Firebird's MON$ system tables, with MON$ passed
 * as the header text for the RemoveColumnHeader function. The process list adds a COUNT aggregate,
 * the detailed process view runs the joined query kept in a field, and memory usage comes from two
 * prebuilt FireBird classes. No query runs here: each MonitorSubData only carries its SQL and
 * display settings for whatever code consumes the container.
 */
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cymevio.Database.Monitoring.Container
{
    /// <summary>
    /// Inherits Items and DbEngine from MonitorDataContainer and fills both in its constructor. Its
    /// only other state is the process query string.
    /// </summary>
    public class FirebirdMonitor : MonitorDataContainer
    {
        /// <summary>
        /// Per-attachment query. mon$attachments is left-joined to memory, I/O and record
        /// statistics through mon$stat_id, so an attachment still appears, with null counters, when
        /// a statistics row is missing. The correlated subquery takes the newest mon$timestamp
        /// among that attachment's transactions, so an attachment with no transactions gets null in
        /// last_trans_dts, and rows are sorted on that column in descending order.
        /// current_connection repeats the monitoring connection's own attachment id on every row,
        /// so that row can be picked out by comparing it with attach_id. Only rows whose mon$state
        /// is 1 are kept.
        /// </summary>
        string process_Monitor = @"
select
   a.mon$remote_address  remote_ip
  ,current_connection my_attach
  ,a.mon$attachment_id attach_id
  ,a.mon$stat_id       stat_id
  ,a.mon$server_pid    server_pid
  ,a.mon$remote_pid    remote_pid
  ,u.mon$memory_used      used_memory -- memory allocations from fb pools
  ,u.mon$memory_allocated alloc_by_os -- bytes actually allocated by the os
  ,(select max(t.mon$timestamp) from mon$transactions t
    where t.mon$attachment_id=a.mon$attachment_id ) as last_trans_dts
  ,s.mon$page_reads reads
  ,s.mon$page_writes writes
  ,s.mon$page_fetches fetches
  ,s.mon$page_marks marks     -- number of pages with changes pending
  ,r.mon$record_seq_reads seq_reads -- (number of records read sequentially)
  ,r.mon$record_idx_reads idx_reads -- (number of records read via an index)
  ,r.mon$record_inserts ins_cnt --(number of inserted records)
  ,r.mon$record_updates upd_cnt --(number of updated records)
  ,r.mon$record_deletes del_cnt -- (number of deleted records)
  ,r.mon$record_backouts bk_outs
  ,a.mon$timestamp     dts
  ,a.mon$remote_process  remote_process
from mon$attachments a
left join mon$memory_usage u on a.mon$stat_id=u.mon$stat_id
left join mon$io_stats s on a.mon$stat_id=s.mon$stat_id
left join mon$record_stats r on a.mon$stat_id=r.mon$stat_id
where mon$state=1
order by last_trans_dts desc";
        /// <summary>
        /// Each Get call builds a fresh MonitorData, and the results are appended in this sequence,
        /// so reordering these lines reorders the entries in Items.
        /// </summary>
        public FirebirdMonitor()
        {
            DbEngine = ProviderType.FirebirdADO_NETProvider;
            Items.Add(GetProcessList());
            Items.Add(GetProcessListDetailed());
            Items.Add(GetTRANSACTIONS());
            Items.Add(GetSTATEMENTS());
            Items.Add(GetMEMORY_USAGE());
            Items.Add(GetIO_STATS());
            Items.Add(GetRECORD_STATS());
            Items.Add(GetCALL_STACK());
        }

        MonitorData GetProcessList()
        {
            MonitorData result = new MonitorData
            {
                Title = "Process List",
                Name = "Process List"
            };
            // First entry: a live aggregate that applies COUNT to MON$ATTACHMENT_NAME over the
            // rows of MON$ATTACHMENTS.
            MonitorSubData perfMonitor_ActiveSession_SINGLE = new MonitorSubData();
            perfMonitor_ActiveSession_SINGLE.Title = "Process List (Attachments)";
            perfMonitor_ActiveSession_SINGLE.Live = true;
            perfMonitor_ActiveSession_SINGLE.AggregateResult = true;
            perfMonitor_ActiveSession_SINGLE.Function = "COUNT";
            perfMonitor_ActiveSession_SINGLE.ColumnName = "MON$ATTACHMENT_NAME";
            perfMonitor_ActiveSession_SINGLE.DataQuery = "select * from MON$ATTACHMENTS";
            result.Items.Add(perfMonitor_ActiveSession_SINGLE);

            // The variable is pointed at a new instance rather than edited. The first object is
            // already in result.Items, and changing it would alter that entry as well. This second
            // entry shows the same query as a table.
            perfMonitor_ActiveSession_SINGLE = new MonitorSubData();
            perfMonitor_ActiveSession_SINGLE.Title = "Process List (Attachments)";
            perfMonitor_ActiveSession_SINGLE.Live = true;
            perfMonitor_ActiveSession_SINGLE.Visualize = MonitorSubData.VisualizeStyle.Table;
            perfMonitor_ActiveSession_SINGLE.AggregateResult = false;
            perfMonitor_ActiveSession_SINGLE.Function = "RemoveColumnHeader";
            perfMonitor_ActiveSession_SINGLE.ColumnName = "";
            // Pairs with the RemoveColumnHeader function. MON$ is the prefix that every column of
            // Firebird's monitoring tables carries.
            perfMonitor_ActiveSession_SINGLE.ColumnHeaderToRemove = "MON$";
            perfMonitor_ActiveSession_SINGLE.DataQuery = "select * from MON$ATTACHMENTS";
            result.Items.Add(perfMonitor_ActiveSession_SINGLE);

            return result;
        }

        MonitorData GetProcessListDetailed()
        {
            MonitorData result = new MonitorData
            {
                Title = "Process Monitor",
                Name = "Process Monitor"
            };
            MonitorSubData perfMonitor_ActiveSession_SINGLE = new MonitorSubData();
            perfMonitor_ActiveSession_SINGLE.Title = "Detailed Process Information";
            perfMonitor_ActiveSession_SINGLE.Live = true;
            perfMonitor_ActiveSession_SINGLE.AggregateResult = true;
            perfMonitor_ActiveSession_SINGLE.Visualize = MonitorSubData.VisualizeStyle.Table;
            perfMonitor_ActiveSession_SINGLE.Function = "";
            perfMonitor_ActiveSession_SINGLE.ColumnName = "";
            // Reads the process_Monitor field, so any edit to that query changes this view.
            // Function and ColumnName are left empty for this entry.
            perfMonitor_ActiveSession_SINGLE.DataQuery = process_Monitor;
            result.Items.Add(perfMonitor_ActiveSession_SINGLE);
            return result;
        }

        MonitorData GetTRANSACTIONS()
        {
            MonitorData result = new MonitorData { Name = "Transactions", Title = "Transactions" };
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Transactions";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.AggregateResult = false;
            subData.Function = "RemoveColumnHeader";
            subData.ColumnName = "";
            subData.ColumnHeaderToRemove = "MON$";
            // Selects every column, so the table's shape follows whatever columns the server's
            // MON$TRANSACTIONS has. The statements, I/O, record and call stack topics below follow
            // the same single-table pattern on their own MON$ tables.
            subData.DataQuery = @"select * from MON$TRANSACTIONS";
            result.Items.Add(subData);
            return result;
        }

        MonitorData GetSTATEMENTS()
        {
            MonitorData result = new MonitorData { Name = "Statements", Title = "Statements" };
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Statements";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.AggregateResult = false;
            subData.Function = "RemoveColumnHeader";
            subData.ColumnName = "";
            subData.ColumnHeaderToRemove = "MON$";
            subData.DataQuery = @"select * from MON$STATEMENTS";
            result.Items.Add(subData);
            return result;
        }

        MonitorData GetIO_STATS()
        {
            //Table MON$IO_STATS (I/O Statistics)
            MonitorData result = new MonitorData { Name = "IO_STATS", Title = "I/O Statistics" };
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "I/O Statistics";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.AggregateResult = false;
            subData.Function = "RemoveColumnHeader";
            subData.ColumnName = "";
            subData.ColumnHeaderToRemove = "MON$";
            subData.DataQuery = @"select * from MON$IO_STATS";
            result.Items.Add(subData);
            return result;
        }

        /// <summary>
        /// Builds no MonitorSubData of its own. Its items are FirebirdMemoryUsage and
        /// FirebirdMemoryUsageTable from the FireBird namespace, added through the collection
        /// initializer in that order.
        /// </summary>
        MonitorData GetMEMORY_USAGE()
        {
            //Table MON$MEMORY_USAGE (Memory Usage)
            return new MonitorData
            {
                Title = "Memory Usage",
                Name = "Memory Usage",
                Items =
                {
                    new Container.FireBird.FirebirdMemoryUsage(),
                    new Container.FireBird.FirebirdMemoryUsageTable()
                }
            };
        }

        MonitorData GetRECORD_STATS()
        {
            //Table  MON$RECORD_STATS(Record Statistics)
            MonitorData result = new MonitorData { Name = "Record Statistics", Title = "Record Statistics" };
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Record Statistics";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.AggregateResult = false;
            subData.Function = "RemoveColumnHeader";
            subData.ColumnName = "";
            subData.ColumnHeaderToRemove = "MON$";
            subData.DataQuery = @"select * from MON$RECORD_STATS";
            result.Items.Add(subData);
            return result;
        }

        MonitorData GetCALL_STACK()
        {
            //Table  MON$CALL_STACK(Call Stack)
            MonitorData result = new MonitorData { Name = "Call Stack", Title = "Call Stack" };
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "Call Stack";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.AggregateResult = false;
            subData.Function = "RemoveColumnHeader";
            subData.ColumnName = "";
            subData.ColumnHeaderToRemove = "MON$";
            subData.DataQuery = @"select * from MON$CALL_STACK";
            result.Items.Add(subData);

            return result;
        }

        MonitorData GetCONTEXT_VARIABLES()
        {
            //Table MON$CONTEXT_VARIABLES (CONTEXT VARIABLES)
            MonitorData result = new MonitorData { Title = "CONTEXT VARIABLES", Name = "CONTEXT VARIABLES" };
            MonitorSubData subData = new MonitorSubData();
            subData.Title = "CONTEXT_VARIABLES";
            subData.Live = true;
            subData.Visualize = MonitorSubData.VisualizeStyle.Table;
            subData.AggregateResult = false;
            subData.Function = "RemoveColumnHeader";
            subData.ColumnName = "";
            subData.ColumnHeaderToRemove = "MON$";
            subData.DataQuery = @"select * from MON$CONTEXT_VARIABLES";
            result.Items.Add(subData);

            return result;
        }
    }
}
