using System;
using System.Data;
using System.IO;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework.Project;
using Cymevio.Business.Logic;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class DataSetErrorTests
    {
        /// <summary>A .dset whose query names a table that doesn't exist reports the engine's error.</summary>
        [Fact]
        public void DataSetReportsTheQuerysError()
        {
            var provider = TestDb.Connect(TestDb.PostgreSql());
            string t = "bizapp_missing_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var ips = DataSetTests.NewProject();
            ips.AddFile("DataSets", "Broken.dset", DataSetTests.Text("#DataSetName: Broken\n#Name:Orders\nSELECT * FROM " + t + ";"), null, null);
            var item = new ProjectItem { Name = "Broken.dset", ModuleName = "DataSets", DbProvider = provider };

            string err;
            DataSet ds = new DataSetManager(null, ips).GetDataSet(ips, item, null, false, out err);

            Assert.Empty(ds.Tables);
            Assert.Contains(t, err);
        }

        /// <summary>The same .dset asked for by name (as dashboards and data set lists ask) fails with the engine's error.</summary>
        [Fact]
        public void DataSetByNameReportsTheQuerysError()
        {
            var provider = TestDb.Connect(TestDb.PostgreSql());
            string t = "bizapp_missing_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var ips = DataSetTests.NewProject();
            ips.AddFile("DataSets", "Broken.dset", DataSetTests.Text("#DataSetName: Broken\n#Name:Orders\nSELECT * FROM " + t + ";"), null, null);
            ips.Items.Add(new ProjectItem { Name = "Broken.dset", ModuleName = "DataSets", DataSource = provider.ConnectionData.ConnectionName, DbProvider = provider });

            var ex = Assert.Throws<InvalidOperationException>(() => new DataSetManager(null, ips).GetDataSet("DataSets", "Broken.dset", null));
            Assert.Contains(t, ex.Message);
        }

        /// <summary>A .dsetlist naming an item that can't run fails with that item's error.</summary>
        [Fact]
        public void DataSetListReportsTheFailingItem()
        {
            var ps = new ProjectService(new AppInfo(), null);
            ps.NewProject(Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".bizapp"), string.Empty);
            ps.SaveFile("DataSets", "All.dsetlist", DataSetTests.Text("Nowhere.report.r"), null, null);
            var item = new ProjectItem { Name = "All.dsetlist", ModuleName = "DataSets" };

            // The shell's error (no module "Nowhere"; under Mono, its WPF container failing to load), not a null reference.
            Assert.Throws<InvalidOperationException>(() => new DataSetManager(null, ps).GetDataSetList(ps, item, null, false));
        }
    }
}
