namespace Cymevio.Database.Logic.Report.FireBird
{
    using System.Data;
    using Database.Provider;
    using FireBird;

    /// <summary>
    /// Class that represetns a report about statistics from the FireBird database.
    /// </summary>
    public class IOReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IOReport"/> class.
        /// </summary>
        public IOReport()
        {
            ReportName = "I/O Statistics Report";
            Description = "Reports Input/Output statistics";
        }

        /// <summary>
        /// method that gets a report data set from the FireBird database.
        /// </summary>
        /// <param name="provider">The provider to get report data from.</param>
        /// <param name="hintobj">The hint object.</param>
        /// <returns>The requested dataset that contains the report data.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return FireBirdReportHelper.GetReportDataSet(provider, "select * from MON$IO_STATS");
        }
    }
}
