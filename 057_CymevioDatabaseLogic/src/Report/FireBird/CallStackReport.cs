namespace Cymevio.Database.Logic.Report.FireBird
{
    using System.Data;
    using Database.Provider;
    using FireBird;

    /// <summary>
    /// Class that represents a call stack report.
    /// </summary>
    public class CallStackReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallStackReport"/> class.
        /// </summary>
        public CallStackReport()
        {
            // Name and description are the only state this report sets; the query is fixed and the
            // hint object is ignored, so every call returns the same kind of snapshot.
            ReportName = "Call Stack Report";
            Description = "Reports call stack of active PSQL requests";
        }

        /// <summary>
        /// method that gets a report data set from the FireBird database.
        /// </summary>
        /// <param name="provider">The provider to get report data from.</param>
        /// <param name="hintobj">The hint object.</param>
        /// <returns>The requested dataset that contains the report data.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // MON$ tables are monitoring views, so each call shows the call stack as it is at
            // query time, with all columns passed through unchanged.
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$CALL_STACK");
        }
    }
}
