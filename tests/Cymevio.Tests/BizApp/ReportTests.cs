/*
 * Tests for the reporting pieces. The first test builds a Stimulsoft template in memory, adds it
 * to a new project and runs it through a ReportingModule with a fake data set provider, then
 * checks the exported file's lines. A theory checks that ReportUtility picks the export format
 * from a file name. The last test parses the report definition that DataSetReportTemplate writes
 * for a two-table data set and checks that each table reads only fields of its own data set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Reporting.Logic;
using Cymevio.Business.Reporting.Module;
using Cymevio.Database.Engine.Reporting;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class ReportTests
    {
        /// <summary>A .mrt item exported to a file by the reporting module, with the rows of its data source.</summary>
        [Fact]
        public void ReportToFile()
        {
            var template = new StiReport();
            // DataSourceName "Orders" must equal the table name added below, so the band repeats
            // once per row and the {Orders.Region} and {Orders.Amount} expressions resolve to its
            // columns.
            var band = new StiDataBand { Name = "Data", DataSourceName = "Orders", ClientRectangle = new RectangleD(0, 0, 19, 1) };
            band.Components.Add(new StiText(new RectangleD(0, 0, 5, 1)) { Name = "Region", Text = { Value = "{Orders.Region}" } });
            band.Components.Add(new StiText(new RectangleD(5, 0, 5, 1)) { Name = "Amount", Text = { Value = "{Orders.Amount}" } });
            template.Pages[0].Components.Add(band);
            var mrt = new MemoryStream();
            template.Save(mrt);
            var ips = DataSetTests.NewProject();
            // The saved bytes are copied into a fresh stream for the project file, while the
            // original stream is handed to the item as DataAsStream further down.
            ips.AddFile(ModuleHelper.ModuleName, "Sales.mrt", new MemoryStream(mrt.ToArray()), null, null);

            var ds = new DataSet("Sales");
            var t = ds.Tables.Add("Orders");
            t.Columns.Add("Region");
            t.Columns.Add("Amount", typeof(int));
            t.Rows.Add("North", 16);
            t.Rows.Add("South", 12);
            // The lambda ignores the method and its arguments and returns a list holding only ds,
            // so the report's data comes from this table.
            var module = new ReportingModule { ips = ips, DataSetProvider = Fake<IDataSetProvider>.Of((method, args) => new List<DataSet> { ds }) };
            var item = new ProjectItem { Name = "Sales.mrt", ModuleName = ModuleHelper.ModuleName, DataAsStream = mrt, DataSource = "DataSets.Sales.dset" };
            string file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                using (var output = File.Create(file))
                    Assert.True(module.ExecuteItemToStream(item, null, output));
                // One line per row in insertion order, region and amount joined by a tab, followed
                // by an empty last line.
                Assert.Equal(new[] { "North\t16", "South\t12", "" }, File.ReadAllLines(file));
            }
            finally
            {
                // Runs even when an assertion fails, so no temp file is left behind.
                File.Delete(file);
            }
        }

        /// <summary>The export format is read from the file name's extension.</summary>
        [Theory]
        [InlineData(@"out\Sales.PDF", StiExportFormat.Pdf)]
        [InlineData("sales.report.xlsx", StiExportFormat.Excel2007)]
        [InlineData("docx", StiExportFormat.Word2007)]
        [InlineData(".html5", StiExportFormat.Html5)]
        [InlineData("photo.jpg", StiExportFormat.ImageJpeg)]
        [InlineData("sheet.xls", StiExportFormat.Excel)]
        [InlineData("rows.csv", StiExportFormat.Csv)]
        [InlineData("scan.tif", StiExportFormat.ImageTiff)]
        public void ExportFormatFromFileName(string file, StiExportFormat format)
        {
            // The cases show that case is ignored (.PDF), the last extension wins
            // (sales.report.xlsx), and a bare extension works with or without its dot.
            Assert.Equal(format, ReportUtility.GetExportFormat(file));
        }

        /// <summary>A report definition built from a data set of two tables: each table item reads the fields of its own data set.</summary>
        [Fact]
        public void DataSetReportDeclaresTheFieldsOfEveryTable()
        {
            var ds = new DataSet("shop");
            ds.Tables.Add("items").Columns.Add("id");
            ds.Tables.Add("orders").Columns.Add("total");
            var rdl = XDocument.Parse(new DataSetReportTemplate(ds).GetReportString("Shop", false));
            var ns = rdl.Root.Name.Namespace;
            foreach (var table in rdl.Descendants(ns + "Table"))
            {
                // Single throws unless exactly one DataSet element carries the table's
                // DataSetName.
                var dataSet = rdl.Descendants(ns + "DataSet").Single(d => (string)d.Attribute("Name") == (string)table.Element(ns + "DataSetName"));
                var fields = dataSet.Descendants(ns + "Field").Select(f => "=Fields!" + (string)f.Attribute("Name") + ".Value");
                // Passes when every "=Fields!" value in the table is one of its data set's fields.
                // For example, the orders table may use =Fields!total.Value but not
                // =Fields!id.Value.
                Assert.Subset(new HashSet<string>(fields), new HashSet<string>(table.Descendants(ns + "Value").Select(v => v.Value).Where(v => v.StartsWith("=Fields!"))));
            }
        }
    }
}
