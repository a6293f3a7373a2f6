using System;
using System.Data;
using Cymevio.Business.Data.Base;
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
            // This table is never created, so the query fails in the engine.
            string t = "bizapp_missing_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var ips = DataSetTests.NewProject();
            ips.AddFile("DataSets", "Broken.dset", DataSetTests.Text("#DataSetName: Broken\n#Name:Orders\nSELECT * FROM " + t + ";"), null, null);
            var item = new ProjectItem { Name = "Broken.dset", ModuleName = "DataSets", DbProvider = provider };

            string err;
            DataSet ds = new DataSetManager(null, ips).GetDataSet(ips, item, null, false, out err);

            // A failed query gives an empty data set, not an exception, and the error text names
            // the table.
            Assert.Empty(ds.Tables);
            Assert.Contains(t, err);
        }
    }
}
