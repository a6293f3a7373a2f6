using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework.Project;
using Cymevio.Business.Logic;
using Cymevio.Business.NDataSet;
using Cymevio.Tests.DatabaseWin;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class DataSetTests
    {
        /// <summary>A new project archive in the temp folder, behind the project service of 032.</summary>
        public static ProjectManager NewProject()
        {
            var files = new ZipFileManager("test");
            files.NewProject(Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".bizapp"));
            return new ProjectManager(files.Project, files, null, null, null);
        }

        public static Stream Text(string s) => new MemoryStream(Encoding.UTF8.GetBytes(s));

        /// <summary>A .dset of the DataSets module run as the shell's data set provider runs it (DataSetManager), with a parameter value.</summary>
        [Fact]
        public void DataSetFromQuery()
        {
            var provider = TestDb.Connect(TestDb.MariaDb());
            string t = "ds_" + Guid.NewGuid().ToString("N");
            provider.ExecuteNonQuery("CREATE TABLE " + t + " (id INT, region VARCHAR(20))");
            try
            {
                provider.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1, 'North'), (2, 'South')");
                var ips = NewProject();
                ips.AddFile("DataSets", "Sales.dset", Text("#DataSetName: Sales\n#Name:Orders\nSELECT * FROM " + t + " ORDER BY id;\n#Name:South\nSELECT * FROM " + t + " WHERE region = @region;"), null, null);
                var item = new ProjectItem { Name = "Sales.dset", ModuleName = "DataSets", DbProvider = provider };

                string err;
                DataSet ds = new DataSetManager(null, ips).GetDataSet(ips, item, new System.Collections.Generic.Dictionary<string, string> { { "region", "South" } }, false, out err);

                Assert.Equal("", err);
                Assert.Equal(new object[] { "North", "South" }, new[] { ds.Tables["Orders"].Rows[0]["region"], ds.Tables["Orders"].Rows[1]["region"] });
                // A value passed for @name reaches its query as that value.
                Assert.Equal(new object[] { 2 }, ds.Tables["South"].Rows.Cast<DataRow>().Select(r => r["id"]));
            }
            finally
            {
                provider.ExecuteNonQuery("DROP TABLE " + t);
            }
        }

        /// <summary>Files added by the Resources module's New command show in its list; the same file again is refused.</summary>
        [Fact]
        public void AddedResourcesShowAndAreNotAddedTwice()
        {
            string dir = Path.Combine(Path.GetTempPath(), "resources_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");
            var ps = new ProjectService(new AppInfo(), null);
            ps.NewProject(Path.Combine(dir, "resources.bizapp"), string.Empty);
            var cmd = new Shell().Command(new ResourceModule(), null, "NewResource");
            cmd.ips = ps;

            Shell.FileDialogs(() => cmd.OnClick(null, (object)null), "\"" + a + "\" \"" + b + "\"");
            // Under Mono no IMessageService can exist: the refusal's message then fails.
            Assert.Throws<NullReferenceException>(() => Shell.FileDialogs(() => cmd.OnClick(null, (object)null), a));

            Assert.Equal(new[] { "a.txt", "b.txt" }, cmd.ParentModule.Items.Cast<ProjectItem>().Select(i => i.Name));
            Directory.Delete(dir, true);
        }

        /// <summary>A relation line commented out in a data set script makes no relation.</summary>
        [Fact]
        public void CommentedRelationIsNotParsed()
        {
            var engine = new DataSetScriptEngine();
            engine.Parse("#DataSetName: Sales\n-- Relation: ParentTable=Orders, ChildTable=Lines, ParentColumn=id, ChildColumn=order_id\nSELECT 1;");
            Assert.Empty(engine.Relations);
        }

        /// <summary>How a data source names its module, connection and item.</summary>
        [Theory]
        [InlineData("{Tables.[Local].[Orders]}", "Tables", "Local", "Orders")]
        [InlineData("Sales.dset", "DataSets", "", "Sales.dset")]
        [InlineData("DataSets.[Sales].[dset]", "DataSets", "", "Sales.dset")]
        [InlineData("Scripts.report.r", "Scripts", "", "report.r")]
        public void ParsesDataSource(string source, string module, string connection, string item)
        {
            var path = DataSourceHelper.ParseDataSource(source);
            Assert.Equal(new[] { module, connection, item }, new[] { path.moduleName, path.connectionName, path.itemName });
        }
    }
}
