/*
 * Runs Database Master's data viewing, search, procedure calls, maintenance, monitoring and schema
 * comparison, mostly by asking a Shell for a module or command and checking the control it opens.
 * WithSqliteTable gives most tests a fresh SQLite file holding a two-row table and deletes the
 * file afterward. The MariaDB and PostgreSQL tests create and drop their own objects. Background
 * work runs under a plain SynchronizationContext and is awaited through events or direct calls.
 * Controls that need a window are hosted in a throwaway Form for button clicks.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Database.Main;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Main.Logic.Win.Db;
using Cymevio.Database.Main.Controls.Maintenance;
using Cymevio.Database.Monitoring.Controls;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;
using Xunit;
using Forms = System.Windows.Forms;

namespace Cymevio.Tests.DatabaseWin
{
    /// <summary>Database Master's jobs, each through its module's command as the shell runs it.</summary>
    public class JobsTests
    {
        /// <summary>
        /// Same scheme as elsewhere but with 12 hex digits after the prefix.
        /// </summary>
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>A new SQLite file, connected as the program does, with a table t(id, label) of two rows; the file goes after.</summary>
        private static void WithSqliteTable(Action<ConnectionData, string> job)
        {
            var cd = TestDb.Sqlite();
            Assert.True(cd.Connect());
            var name = Unique("t");
            try
            {
                // Rows (1, 'a') and (2, 'b') are what the tests count and search.
                cd.DbProvider.ExecuteCommand($"CREATE TABLE {name} (id INTEGER, label TEXT)");
                cd.DbProvider.ExecuteCommand($"INSERT INTO {name} VALUES (1, 'a'), (2, 'b')");
                job(cd, name);
            }
            finally
            {
                // Disconnect first, then delete the file named by the connection string's "Data
                // Source".
                cd.Disconnect();
                File.Delete(new System.Data.Common.DbConnectionStringBuilder { ConnectionString = cd.ConnectionString }["Data Source"].ToString());
            }
        }

        /// <summary>
        /// Clone binds the module to this connection before listing tables; names match
        /// case-insensitively.
        /// </summary>
        private static DbTable Table(BaseModule module, ConnectionData cd, string name) =>
            (DbTable)module.Clone(cd, null).GetItems(true, null, DbObjectType.TABLE).First(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Runs the WinForms message loop (the controls' workers report through it) until done is set.</summary>
        /// <summary>Clicks a button of a control shown in a window, as the user does.</summary>
        private static void Click(Forms.Control control, string button)
        {
            // The control is hosted in a shown form so it has a window when its button is clicked.
            using (var form = new Forms.Form())
            {
                form.Controls.Add(control);
                form.Show();
                try
                {
                    ((Forms.Button)control.Controls.Find(button, true).Single()).PerformClick();
                }
                finally
                {
                    // Removing the control before the form is disposed keeps it from being
                    // disposed with the form, so the test can still read its grid.
                    form.Controls.Remove(control);
                }
            }
        }

        [Fact]
        public void TableDataViewShowsTheRows()
        {
            WithSqliteTable((cd, name) =>
            {
                var shell = new Shell();
                var module = new TableModule();
                Assert.True(shell.Command(module, cd, "DbTableViewCmd").OnClick(shell, Table(module, cd, name)));
                var view = Assert.IsType<TableDataView>(shell.Opened.Single());
                // The two rows inserted by WithSqliteTable.
                Assert.Equal(2, view.Grid.Rows.Count);
            });
        }

        /// <summary>A topic opened as an item (the module's Execute) shows its records; a SQLite table stands in for the CymevioMongo topic.</summary>
        [Fact]
        public void TopicItemShowsItsRecords()
        {
            WithSqliteTable((cd, name) =>
            {
                var shell = new Shell();
                // Execute opens the item named after the table, as opening a saved topic would.
                shell.Module(new TopicsModule(), cd).Execute(new ProjectItem { Name = name });
                var view = Assert.IsType<TableDataView>(shell.Opened.Single());
                Assert.Equal(2, view.Grid.Rows.Count);
            });
        }

        [Fact]
        public void SearchFindsTheMatchingRow()
        {
            WithSqliteTable((cd, name) =>
            {
                var shell = new Shell();
                var module = new TableModule();
                Assert.True(shell.Command(module, cd, "DbDataSearch").OnClick(shell, Table(module, cd, name)));
                var search = Assert.IsType<SearchControl>(shell.Opened.Single());
                // One condition, label equal to "b", which only the row with id 2 meets.
                search.Definition.Conditions.Add(new SearchCondition { Id = 1, FieldName = "label", FieldType = typeof(string), SearchValueAsText = "b" });
                DataTable found = null;
                Exception error = null;
                var done = new ManualResetEventSlim();
                // The handler records the result or error and releases the wait below.
                search.Searched += (t, e) => { found = t; error = e; done.Set(); };
                // Mono posts a WinForms context's completions to the thread that first made one, which in a
                // full run is another test's: the worker here reports through a plain context instead.
                var previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                try { search.DoSearch(); }
                finally { SynchronizationContext.SetSynchronizationContext(previous); }
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)));
                Assert.Null(error);
                // Single fails if the search returns anything but the one matching row.
                Assert.Equal(2L, Convert.ToInt64(found.Rows.Cast<DataRow>().Single()["id"]));
            });
        }
    
        [Fact]
        public void ProcedureCallPassesTheParameter()
        {
            var cd = TestDb.MariaDb();
            Assert.True(cd.Connect());
            var name = Unique("p");
            // MariaDB returns the doubled value as a result set with a column named doubled.
            cd.DbProvider.ExecuteCommand($"CREATE PROCEDURE {name}(IN n INT) SELECT n * 2 AS doubled");
            try
            {
                // A saved call opened from the project: the project service has loaded its executer and provider.
                var item = new ProjectItem { Name = name + ".spexec", ModuleName = "ProcedureExecuter", Data = new SProcedureExecuter { DbObjectName = name }, DbProvider = cd.DbProvider };
                var shell = new Shell();
                shell.Execute(shell.Command(new SProcedureExecuterModule(), cd, "OpenDbProcedureExecuteWithEditor"), item);
                var control = Assert.IsType<SPExecuteControl>(shell.Opened.Single());
                Assert.True(control.SetParameterValue("n", 21));
                // 21 × 2 = 42, read as a long.
                Assert.Equal(42L, Convert.ToInt64(control.Execute().Rows[0]["doubled"]));
            }
            finally
            {
                cd.DbProvider.ExecuteCommand($"DROP PROCEDURE {name}");
                cd.Disconnect();
            }
        }
    
        [Theory]
        [InlineData("_optimizeButton", "optimize")]
        [InlineData("_analyzeButton", "analyze")]
        [InlineData("_checkButton1", "check")]
        public void MaintenanceRunsTheButtonsStatementOnTheCheckedTable(string button, string op)
        {
            var cd = TestDb.MariaDb();
            cd.ProviderType = ProviderType.MySQL; // the MySQL provider on the MariaDB server: the module lists MySQL
            Assert.True(cd.Connect());
            var name = Unique("t");
            cd.DbProvider.ExecuteCommand($"CREATE TABLE {name} (id INT)");
            try
            {
                var shell = new Shell { ActiveConnection = cd };
                // The maintenance module is opened directly; on the MySQL provider it shows
                // MySqlControl.
                Assert.True(shell.Module(new MaintenanceModule(), cd).OnClick(shell.As<IFrameworkServiceProvider>(), null));
                var control = Assert.IsType<MySqlControl>(shell.Opened.Single());
                // Only the test's table stays checked, so the results belong to it alone.
                foreach (Forms.ListViewItem item in ((Forms.ListView)control.Controls.Find("_tableListView", true).Single()).Items)
                    item.Checked = item.Name == name;
                Click(control, button);
                var result = (DataTable)((Forms.DataGridView)control.Controls.Find("_maintenanceResultsDataGridView", true).Single()).DataSource;
                // Every result row's Op must name the button's operation, and one row's Table must
                // end in "." plus the table name.
                Assert.All(result.Rows.Cast<DataRow>(), r => Assert.Equal(op, r["Op"]));
                Assert.Contains(result.Rows.Cast<DataRow>(), r => r["Table"].ToString().EndsWith("." + name));
            }
            finally
            {
                cd.DbProvider.ExecuteCommand($"DROP TABLE {name}");
                cd.Disconnect();
            }
        }

        [Fact]
        public void MaintenanceVacuumsTheSqliteFile()
        {
            WithSqliteTable((cd, name) =>
            {
                // Each row gets 4000 hex characters from 2000 random bytes, filling pages that the
                // DELETE then frees.
                cd.DbProvider.ExecuteCommand($"INSERT INTO {name} SELECT id, hex(randomblob(2000)) FROM {name}");
                cd.DbProvider.ExecuteCommand($"DELETE FROM {name}");
                // freelist_count counts free pages, so a nonzero value shows there is something
                // for vacuum to reclaim.
                Assert.NotEqual(0L, Convert.ToInt64(cd.DbProvider.ExecuteQuery("PRAGMA freelist_count").Rows[0][0]));
                var shell = new Shell { ActiveConnection = cd };
                Assert.True(shell.Module(new MaintenanceModule(), cd).OnClick(shell.As<IFrameworkServiceProvider>(), null));
                var control = Assert.IsType<SQLiteControl>(shell.Opened.Single());
                // Under Mono no IMessageService can exist (a WPF type in its signatures): the success message then fails.
                Assert.Throws<NullReferenceException>(() => Click(control, "butVacuum"));
                // Vacuum has run if no free pages remain, even though its success message threw.
                Assert.Equal(0L, Convert.ToInt64(cd.DbProvider.ExecuteQuery("PRAGMA freelist_count").Rows[0][0]));
            });
        }
    
        [Fact]
        public void MonitorShowsTheServerProcesses()
        {
            var cd = TestDb.PostgreSql();
            Assert.True(cd.Connect());
            try
            {
                var shell = new Shell { ActiveConnection = cd };
                var module = shell.Module(new MonitorModule(), cd);
                var monitor = (MonitorData)module.GetItems(true, null, string.Empty).Single(m => m.Name == "Postgre Process List");
                // Under Mono the workbench can't be made: Mono's Chart (the process chart beside the table) is not implemented.
                Assert.Throws<NotImplementedException>(() => shell.Command(new MonitorModule(), cd, "MonitorView").OnClick(shell, monitor));
                // The table beside it, as MonitorWorkbench makes and starts each item.
                var table = monitor.Items.Cast<MonitorSubData>().Single(i => i.Visualize == MonitorSubData.VisualizeStyle.Table);
                var item = new MonitorItemControl();
                // The item is initialised with the provider, then its provider is cleared and the
                // connection data set before Start.
                item.InitMonitor(cd.DbProvider, table);
                table.Provider = null;
                table.Connection = cd;
                item.Start();
                var grid = (Forms.DataGridView)item.Controls.Find("dataGridViewX1", true).Single();
                Assert.Contains(((DataTable)grid.DataSource).Rows.Cast<DataRow>(), r => r["usename"].ToString() == "cymevio");
            }
            finally
            {
                cd.Disconnect();
            }
        }
    
        [Fact]
        public void MonitorLoadChartsPoll()
        {
            var cd = TestDb.PostgreSql();
            Assert.True(cd.Connect());
            try
            {
                // MonitorItemControl's polls: before a database is chosen, then with one.
                var chart = new Cymevio.Database.Monitoring.Container.Postgre.PostgreDatabaseStatChart();
                // With no database chosen the chart's query returns no rows; naming "cymevio_test"
                // gives exactly one.
                Assert.Empty(chart.GetMonitorData(cd.DbProvider).Rows);
                chart.CurrentParameterValue = "cymevio_test";
                Assert.Single(chart.GetMonitorData(cd.DbProvider).Rows);
            }
            finally
            {
                cd.Disconnect();
            }
        }
    
        [Fact]
        public void MonitorItemConnectsOnceTheServerAnswers()
        {
            var cd = TestDb.PostgreSql();
            var reachable = cd.ConnectionString;
            // Swapping the port makes the first connect attempt fail, so it returns null.
            cd.ConnectionString = reachable.Replace("Port=5432", "Port=1");
            var item = new MonitorSubData { Connection = cd };
            Assert.Null(item.Connect());
            // The same item is retried on the reachable string, showing a failed attempt does not
            // stop a later one.
            cd.ConnectionString = reachable;
            var provider = item.Connect();
            try
            {
                // On failure the item's message becomes the assertion's text.
                Assert.True(item.Connected, item.ConnectionFailedMsg);
                Assert.Equal(1, Convert.ToInt32(provider.ExecuteQuery("SELECT 1").Rows[0][0]));
            }
            finally
            {
                // The null-conditional covers a connect that returned null.
                provider?.Disconnect();
            }
        }

        [Fact]
        public void MonitorItemKeepsItsOwnDataManagerWithoutParentData()
        {
            var group = new MonitorData();
            var item = new MonitorSubData(group) { UseParentData = false };
            // With UseParentData false the item must not share its group's DataManager.
            Assert.NotSame(group.DataManager, item.DataManager);
        }

        [Fact]
        public void MonitorTableRefreshesAfterAFailedFetch()
        {
            WithSqliteTable((cd, name) =>
            {
                // A table panel whose query fails on one tick (its table isn't there yet) shows the rows on the next.
                var later = "later_" + name;
                var table = new MonitorSubData { Visualize = MonitorSubData.VisualizeStyle.Table, DataQuery = "SELECT * FROM " + later, Provider = cd.DbProvider };
                var item = new MonitorItemControl();
                item.InitMonitor(cd.DbProvider, table);
                // The query names a table that does not exist yet, so this tick fails.
                Assert.ThrowsAny<Exception>(() => item.DoWork());
                cd.DbProvider.ExecuteCommand($"CREATE TABLE {later} AS SELECT * FROM {name}");
                item.DoWork();
                var grid = (Forms.DataGridView)item.Controls.Find("dataGridViewX1", true).Single();
                // The next tick fills the grid with the two rows copied into the new table.
                Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
            });
        }

        [Fact]
        public void SchemaCompareListsTheDifferences()
        {
            // Source has name(id, label) and only_name(id); target has other(id, label) and
            // name(id), which gives three differences and none for name.id.
            WithSqliteTable((source, name) =>
                WithSqliteTable((target, other) =>
                {
                    source.DbProvider.ExecuteCommand($"CREATE TABLE only_{name} (id INTEGER)");
                    target.DbProvider.ExecuteCommand($"CREATE TABLE {name} (id INTEGER)");
                    var shell = new Shell();
                    shell.As<IMainService>().AddWorkbenchControl(source, shell.Module(new SchemaCompareModule(), source));
                    var diff = Assert.IsType<SchemaDiffControl>(shell.Opened.Single());
                    var rows = diff.Compare(source, target).Rows.Cast<DataRow>().Select(r => $"{r["ObjectType"]} {r["Name"]}: {r["Difference"]}").ToList();
                    Assert.Contains($"Table only_{name}: Missing in target", rows);
                    Assert.Contains($"Table {other}: Missing in source", rows);
                    Assert.Contains($"Column {name}.label: Missing in target", rows);
                    Assert.DoesNotContain(rows, r => r.StartsWith($"Column {name}.id"));
                }));
        }
    }
}
