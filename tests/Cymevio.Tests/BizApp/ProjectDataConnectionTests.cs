using System;
using System.Data;
using System.IO;
using System.Linq;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Data.Project;
using Cymevio.Business.DataSet;
using Cymevio.Business.Logic;
using Cymevio.Database.Base;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Tests.DatabaseWin;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class ProjectDataConnectionTests
    {
        /// <summary>
        /// A new BizApp project's default data connection, and a data page added to the connections by the Project
        /// Data module's "Add to Connections" command: each connects as the explorer connects it and lists and shows
        /// the project's data file (the data view reads a table as DbTableViewCmd does).
        /// </summary>
        [Fact]
        public void ProjectDataConnectionsOpenTheProjectsDataFiles()
        {
            string file = Path.Combine(Path.GetTempPath(), "bizapp_" + Guid.NewGuid().ToString("N") + ".bizapp");
            var project = new ProjectService(new AppInfo { AddDefaultDataConnection = true }, null);
            project.NewProject(file, string.Empty);
            try
            {
                var page = new DataSetProvider();
                page.NewDataSet("", "Sales");
                var orders = new DataTable("Orders");
                orders.Columns.Add("region");
                orders.Rows.Add("North");
                orders.Rows.Add("South");
                page.AddTable(orders);
                project.SaveFile("Data", "Sales.xml", page.SaveToStream(), null, null);
                var cmd = new Shell().Command(new ProjectDataModule(), null, "Connect");
                cmd.ips = project;
                cmd.OnClick(this, new ProjectItem { Name = "Sales.xml", ModuleName = "Data" });

                var connections = project.Project.ConnectionContainer.Connections;
                var defaultData = connections.Single(c => c.ConnectionName == "Project.Data.Default.xml");
                Assert.True(defaultData.Connect());
                Assert.Empty(defaultData.Provider.GetDbObjects(DbObjectType.Table, defaultData.Provider.CurrentDatabase, true));

                var sales = connections.Single(c => c.ConnectionName == "Project.Data.Sales.xml");
                Assert.True(sales.Connect());
                var table = sales.Provider.GetDbObjects(DbObjectType.Table, sales.Provider.CurrentDatabase, true).Single();
                Assert.Equal("Orders", table.Name);
                DataTable rows = ((DbTable)table).SelectData(1000).DataTable;
                Assert.Equal(new object[] { "North", "South" }, rows.Rows.Cast<DataRow>().Select(r => r["region"]));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>A connection the server refuses: the project's Connect reports false and keeps no provider.</summary>
        [Fact]
        public void FailedConnectionReturnsFalse()
        {
            var cd = TestDb.MariaDb();
            cd.ConnectionString = cd.ConnectionString.Replace("Port=3306", "Port=1");
            Assert.False(DataSetTests.NewProject().Connect(cd));
            Assert.False(cd.IsConnected);
            Assert.Null(cd.DbProvider);
        }

        /// <summary>
        /// A viewer app whose source does not compile is not built, and BuildApp tells its caller so.
        /// </summary>
        [Fact]
        public void BuildAppReportsACompileError()
        {
            var builder = new AppBuilder { mainCode2 = "not C#" };
            Assert.ThrowsAny<Exception>(() => builder.BuildApp(null, "BrokenApp"));
        }

        /// <summary>
        /// The viewer app is written beside the assemblies it references, whatever drives the machine has.
        /// </summary>
        [Fact]
        public void BuildAppWritesTheAppBesideItsAssemblies()
        {
            var builder = new AppBuilder { mainCode2 = "namespace Cymevio.App.Browser { static class Program { static void Main() { } } }" };
            builder.BuildApp(null, "EmptyApp");
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(AppBuilder).Assembly.Location), "EmptyApp.exe")));
        }
    }
}
