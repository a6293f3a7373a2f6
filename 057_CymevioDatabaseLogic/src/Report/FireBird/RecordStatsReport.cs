namespace Cymevio.Database.Logic.Report.FireBird
{
    using System.Data;
    using Database.Provider;
    using FireBird;

    /// <summary>
    /// Class that represents a record statistics report.
    /// </summary>
    public class RecordStatsReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordStatsReport"/> class.
        /// </summary>
        public RecordStatsReport()
        {
            // The hint object is not used; every call returns the full MON$RECORD_STATS snapshot.
            ReportName = "Record-Level Report";
            Description = "Reports record-level statistics";
        }

        /// <summary>
        /// method that gets a report data set from the FireBird database.
        /// </summary>
        /// <param name="provider">The provider to get report data from.</param>
        /// <param name="hintobj">The hint object.</param>
        /// <returns>The requested dataset that contains the report data.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // Monitoring data is fixed at the moment of the query, so the counters may change
            // between calls.
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$RECORD_STATS");
        }
    }
}
