using Cymevio.Database.Logic.Win.Host;
using Cymevio.Database.Main;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.DatabaseWin
{
    public class DatasourceInfoTests
    {
        /// <summary>
        /// Datasource Info on a connection, as its module shows it: the provider is shown under its own name, not under
        /// another name the enum gives the same value (MariaDb, POSTGRESQL).
        /// </summary>
        [Theory]
        [InlineData("maria", "MariaDB")]
        [InlineData("pg", "PostgreSQL")]
        public void ShowsTheProvidersName(string server, string name)
        {
            var cd = server == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql();
            Assert.True(cd.Connect());
            try
            {
                var shell = new Shell { ActiveConnection = cd };
                var module = (DatasourceInfoModule)shell.Module(new DatasourceInfoModule(), cd);
                using (var ui = (HostInfoPagesControl)module.ShowHostInfo(cd, shell.As<Cymevio.Framework.Services.IMainService>()))
                    Assert.Equal(name, ui.Pages["Server"].Select("Property = 'Provider'")[0]["Value"]);
            }
            finally
            {
                cd.Disconnect();
            }
        }

        /// <summary>Datasource Info clicked while no connection is active (the module needs none) opens nothing.</summary>
        [Fact]
        public void OpensNothingWithoutAConnection()
        {
            var shell = new Shell();
            Assert.False(new DatasourceInfoModule().OnClick(shell.As<Cymevio.Common.Framework.Services.IFrameworkServiceProvider>(), null));
        }
    }
}
