using System;
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;

namespace Cymevio.Database.Client.Google.Data
{
    public class GoogleAnalyticsConnectionString : GoogleServicesConnectionString
    {
        public GoogleAnalyticsConnectionString(string connstr) : base(connstr)
        {
        }
    }

    /// <summary>
    /// A report request: dimensions and metrics over a date range, at most Count rows.
    /// </summary>
    public class GoogleAnalyticsQuery
    {
        public int Count { get; set; } = 1000;
        public string Dimensions { get; set; } = "ga:date";
        public string Metrics { get; set; } = "ga:sessions";
        public string StartDate { get; set; } = DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd");
        public string EndDate { get; set; } = DateTime.Today.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// The Google Analytics Reporting service, which needs Google's client library and the
    /// internet: neither is available to this build, so requests fail as with an unreachable
    /// server.
    /// </summary>
    public class GoogleAnalyticsDataClient
    {
        public DataTable GetDataTable(DataTableEx result, GoogleAnalyticsQuery query, string tableName)
        {
            throw new InvalidOperationException("Unable to reach the Google Analytics Reporting service: no Google client is installed.");
        }
    }
}
