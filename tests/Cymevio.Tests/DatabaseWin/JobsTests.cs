using System;
using System.Linq;
using Cymevio.Business.Framework;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataView;
using Xunit;

namespace Cymevio.Tests.DatabaseWin
{
    public class JobsTests
    {
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);

        private static DbTable Table(BaseModule module, ConnectionData cd, string name) =>
            (DbTable)module.GetItems(true, null, DbObjectType.TABLE).First(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

        [Fact]
        public void TableDataViewShowsTheRows()
        {
            var cd = TestDb.Sqlite();
            Assert.True(cd.Connect());
            var provider = cd.DbProvider;
            var name = Unique("t");
            provider.ExecuteCommand($"CREATE TABLE {name} (id INTEGER, label TEXT)");
            provider.ExecuteCommand($"INSERT INTO {name} VALUES (1, 'a'), (2, 'b')");
            var shell = new Shell();
            var module = new TableModule();
            var cmd = shell.Command(module, cd, "DbTableViewCmd");
            Assert.True(cmd.OnClick(shell, Table(module.Clone(cd, null), cd, name)));
            var view = Assert.IsType<TableDataView>(shell.Opened.Single());
            Assert.Equal(2, view.Grid.Rows.Count);
        }
    }
}
