namespace Cymevio.Database.Logic.Report.MySql
{
    using System.Data;
    using Database.Provider;

    /// <summary>
    /// Class that represents an open tables report.
    /// </summary>
    public class OpenTablesReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenTablesReport"/> class.
        /// </summary>
        public OpenTablesReport()
        {
            // The hint object is ignored, so this report always lists every open table rather than
            // those of one database.
            ReportName = "Open Tables Report";
            Description = "Reports the lists the non-temporary tables that are currently open in the table cache.";
        }

        /// <summary>
        /// Gets a report by executing a query.
        /// </summary>
        /// <param name="provider">The provider to execute the query in.</param>
        /// <param name="hintobj">Any hint object.</param>
        /// <returns>A dataset containing the requested report data.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // Unlike the Oracle reports, the provider table is added directly; if it already
            // belonged to another DataSet, Add would throw.
            var ds = new DataSet();
            // Temporary tables are left out because SHOW OPEN TABLES only lists the table cache.
            var table = provider.ExecuteSelect("SHOW OPEN TABLES");
            ds.Tables.Add(table);
            return ds;
        }
    }
}
