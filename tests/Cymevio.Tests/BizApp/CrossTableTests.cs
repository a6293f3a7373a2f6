/*
 * Checks cross-table output built from a four-row Orders table. Two tests run project items
 * through CrossTableModule and PowerViewModule, whose main service is faked to hand out the Orders
 * data set. The other tests call PivotTableQuery.GetPivotData directly. Cells flattens a result
 * table to strings, with "-" for DBNull, so whole rows can be compared as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cymevio.Business.Data.Base;
using Cymevio.Business.OLAP;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Framework.Services;
using Cymevio.Table.Core.Data;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class CrossTableTests
    {
        static DataTable Orders()
        {
            var t = new DataTable("Orders");
            t.Columns.Add("Region");
            t.Columns.Add("City");
            t.Columns.Add("Year", typeof(int));
            t.Columns.Add("Amount", typeof(decimal));
            t.Rows.Add("North", "Oslo", 2023, 10m);
            t.Rows.Add("North", "Bergen", 2024, 6m);
            t.Rows.Add("South", "Rome", 2023, 8m);
            t.Rows.Add("South", "Rome", 2023, 4m);
            // The table goes into a DataSet named Sales so tests can reach it as t.DataSet.
            // Amounts: North 10 (2023) and 6 (2024); South 8 and 4, both Rome in 2023.
            new DataSet("Sales").Tables.Add(t);
            return t;
        }

        /// <summary>
        /// The cast expects every non-null result cell to be a string; a numeric cell would throw
        /// InvalidCastException.
        /// </summary>
        static string[][] Cells(DataTable t) => t.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v == DBNull.Value ? "-" : (string)v).ToArray()).ToArray();

        /// <summary>A .pitable item run by the cross table module on the rows of its data source.</summary>
        [Fact]
        public void CrossTableFromRows()
        {
            var def = new PivotTableDefinition { SourceTable = "Orders", DataField = new DataField("Amount"), Aggregate = Aggregate.Sum, Total = true };
            def.Rows.Add(new RowHeaderField("Region"));
            def.Columns.Add(new ColumnHeaderField("Year"));
            var ds = Orders().DataSet;
            // The handler answers GetDataSetList with the Orders data set and returns null for any
            // other call.
            var module = new CrossTableModule { MainService = Fake<IMainService>.Of((method, args) => method == "GetDataSetList" ? new List<DataSet> { ds } : null) };

            DataTable cross = module.ExecuteItem(new ProjectItem { Name = "Sales.pitable", Data = def, DataSource = "DataSets.Sales.dset" }, null)[0].Tables[0];

            Assert.Equal(new[] { "Region", "2023", "2024", "Total" }, cross.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // South's two 2023 rows sum to 12 and it has no 2024 row, so that cell is DBNull,
            // shown as "-". The Total row is 10+12=22, 6 and 28.
            Assert.Equal(new[] { new[] { "North", "10", "6", "16" }, new[] { "South", "12", "-", "12" }, new[] { "Total", "22", "6", "28" } }, Cells(cross));
        }

        /// <summary>A .pview item run by the power view module and shown as its viewer renders it: cell text stays text.</summary>
        [Fact]
        public void PowerViewPageShowsCellText()
        {
            var view = new PowerView { SourceTable = "Orders" };
            view.Columns.Add(new ColumnInfo("City"));
            var ds = Orders().DataSet;
            // The angle brackets make the assertion check that the HTML output escapes cell text.
            ds.Tables[0].Rows[0]["City"] = "<none>";
            var module = new PowerViewModule { MainService = Fake<IMainService>.Of((method, args) => method == "GetDataSetList" ? new List<DataSet> { ds } : null) };

            DataTable shown = module.ExecuteItem(new ProjectItem { Name = "Sales.pview", Data = view, DataSource = "DataSets.Sales.dset" }, null)[0].Tables["Orders"];

            Assert.Contains(">&lt;none&gt;</td>", view.ToDesktopHtml(shown));
        }

        /// <summary>The totals aggregate the source rows, not the cells (an average of averages would differ).</summary>
        [Theory]
        [InlineData(Aggregate.Count, "2", "2", "4")]
        [InlineData(Aggregate.Average, "8", "6", "7")]
        [InlineData(Aggregate.Max, "10", "8", "10")]
        public void TotalsAggregateTheRows(Aggregate aggregate, string north, string south, string all)
        {
            DataTable cross = new PivotTableQuery().GetPivotData(Orders(), "Amount", aggregate, true, false, new[] { "Region" }, new[] { "Year" }, false);
            // For Average: North (10+6)/2=8, South (8+4)/2=6, and all four rows 28/4=7. Averaging
            // the Total row's year cells instead (about 7.33 and 6) would give about 6.67.
            Assert.Equal(new[] { north, south, all }, Cells(cross).Select(r => r.Last()));
        }

        /// <summary>A subtotal row follows each value of the first row field.</summary>
        [Fact]
        public void SubTotalsPerFirstRowField()
        {
            DataTable cross = new PivotTableQuery().GetPivotData(Orders(), "Amount", Aggregate.Sum, true, true, new[] { "Region", "City" }, new string[0], false);
            // With no column fields, each row's last cell is its sum. Rows are sorted by Region,
            // then City (Bergen before Oslo), South's two Rome rows merge into 12, and the grand
            // total row leaves City as an empty string rather than DBNull.
            Assert.Equal(new[] { "North|Bergen|6", "North|Oslo|10", "North|Total|16", "South|Rome|12", "South|Total|12", "Total||28" },
                Cells(cross).Select(r => string.Join("|", r.Take(2)) + "|" + r.Last()));
        }
    }
}
