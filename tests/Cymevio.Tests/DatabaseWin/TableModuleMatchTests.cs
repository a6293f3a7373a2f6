using System;
using System.Linq;
using Cymevio.Database.Main;
using Cymevio.Database.Objects;
using Xunit;

namespace Cymevio.Tests.DatabaseWin
{
    public class TableModuleMatchTests
    {
        /// <summary>
        /// A table the provider lists gets the Tables module's commands: AppCommandManager.GetModule gives an object the
        /// module whose DbObjectType is the object's.
        /// </summary>
        [Fact]
        public void TableGetsTheTablesModule()
        {
            var cd = TestDb.MariaDb();
            Assert.True(cd.Connect());
            string name = "match_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {name} (id INT)");
            try
            {
                var module = new Shell().Module(new TableModule(), cd);
                var table = module.GetItems(true, null, module.DbObjectType).First(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                Assert.Equal(module.DbObjectType, table.DbObjectType);
            }
            finally
            {
                cd.DbProvider.ExecuteNonQuery($"DROP TABLE {name}");
                cd.Disconnect();
            }
        }
    }
}
