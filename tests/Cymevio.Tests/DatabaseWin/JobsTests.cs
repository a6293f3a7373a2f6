using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Search;
using Xunit;

namespace Cymevio.Tests.DatabaseWin
{
    /// <summary>Database Master's jobs, each through its module's command as the shell runs it.</summary>
    public class JobsTests
    {
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>A new SQLite file, connected as the program does, with a table t(id, label) of two rows; the file goes after.</summary>
        private static void WithSqliteTable(Action<ConnectionData, string> job)
        {
            var cd = TestDb.Sqlite();
            Assert.True(cd.Connect());
            var name = Unique("t");
            try
            {
                cd.DbProvider.ExecuteCommand($"CREATE TABLE {name} (id INTEGER, label TEXT)");
                cd.DbProvider.ExecuteCommand($"INSERT INTO {name} VALUES (1, 'a'), (2, 'b')");
                job(cd, name);
            }
            finally
            {
                cd.Disconnect();
                File.Delete(new System.Data.Common.DbConnectionStringBuilder { ConnectionString = cd.ConnectionString }["Data Source"].ToString());
            }
        }

        private static DbTable Table(BaseModule module, ConnectionData cd, string name) =>
            (DbTable)module.Clone(cd, null).GetItems(true, null, DbObjectType.TABLE).First(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Runs the WinForms message loop (the controls' workers report through it) until done is set.</summary>
        private static void Pump(ManualResetEventSlim done)
        {
            var until = DateTime.Now.AddSeconds(60);
            while (!done.IsSet && DateTime.Now < until)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done.IsSet);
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
                search.Definition.Conditions.Add(new SearchCondition { Id = 1, FieldName = "label", FieldType = typeof(string), SearchValueAsText = "b" });
                DataTable found = null;
                Exception error = null;
                var done = new ManualResetEventSlim();
                search.Searched += (t, e) => { found = t; error = e; done.Set(); };
                search.DoSearch();
                Pump(done);
                Assert.Null(error);
                Assert.Equal(2L, Convert.ToInt64(found.Rows.Cast<DataRow>().Single()["id"]));
            });
        }
    
        [Fact]
        public void ProcedureCallPassesTheParameter()
        {
            var cd = TestDb.MariaDb();
            Assert.True(cd.Connect());
            var name = Unique("p");
            cd.DbProvider.ExecuteCommand($"CREATE PROCEDURE {name}(IN n INT) SELECT n * 2 AS doubled");
            try
            {
                // A saved call opened from the project: the project service has loaded its executer and provider.
                var item = new ProjectItem { Name = name + ".spexec", ModuleName = "ProcedureExecuter", Data = new SProcedureExecuter { DbObjectName = name }, DbProvider = cd.DbProvider };
                var shell = new Shell();
                shell.Execute(shell.Command(new SProcedureExecuterModule(), cd, "OpenDbProcedureExecuteWithEditor"), item);
                var control = Assert.IsType<SPExecuteControl>(shell.Opened.Single());
                Assert.True(control.SetParameterValue("n", 21));
                Assert.Equal(42L, Convert.ToInt64(control.Execute().Rows[0]["doubled"]));
            }
            finally
            {
                cd.DbProvider.ExecuteCommand($"DROP PROCEDURE {name}");
                cd.Disconnect();
            }
        }
    }
}
