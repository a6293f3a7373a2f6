using System;
using System.Data;
using Cymevio.ChartEx.Core;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class ChartTests
    {
        /// <summary>
        /// The points a chart's series gets from its area's table (NetChart._AddData binds them to the MSChart
        /// series, which Mono's MSChart can't): X from the XValueMember column, Y as numbers from YValueMembers.
        /// </summary>
        [Fact]
        public void SeriesFromTable()
        {
            var t = new DataTable("Sales");
            t.Columns.Add("Region");
            t.Columns.Add("Amount", typeof(int));
            t.Columns.Add("Share");
            t.Rows.Add("North", 12, "0,25");
            t.Rows.Add("South", DBNull.Value, "x");
            var chart = new NetChart();

            Assert.Equal(new object[] { "North", "South" }, chart.GetDataAsObjectArray(t, "Region"));
            Assert.Equal(new[] { 12.0, 0 }, chart.GetDataAsDoubleArray(t, "Amount"));
            Assert.Equal(new[] { 0.25, 0 }, chart.GetDataAsDoubleArray(t, "Share"));
            Assert.Empty(chart.GetDataAsDoubleArray(t, "Missing"));
        }
    }
}
