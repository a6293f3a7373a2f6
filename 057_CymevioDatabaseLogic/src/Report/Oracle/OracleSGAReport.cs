namespace Cymevio.Database.Logic.Report.Oracle
{
    using System.Data;
    using Database.Provider;

    /// <summary>
    /// Class that represents a SGA report.
    /// </summary>
    public class OracleSGAReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleSGAReport"/> class.
        /// </summary>
        public OracleSGAReport()
        {
            // The hint object is ignored; the report always reads the SGA of the connected
            // instance.
            ReportName = "SGA Report";
            Description = "Shows the information about the SGA parameters.";
        }

        /// <summary>
        /// Method that gets the dataset report from the provider.
        /// </summary>
        /// <param name="provider">Provider to get report from.</param>
        /// <param name="hintobj">Not used.</param>
        /// <returns>Dataset containing the requested report.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var ds = new DataSet();
            // V$SGA returns a few summary rows, one per memory area, with their sizes.
            var table = provider.ExecuteSelect(@"SELECT * FROM V$SGA");
            // Copying detaches the table from the provider before it is renamed and added to a new
            // DataSet.
            table = Cymevio.Common.Util.DataTableUtil.CopyDataTableAndData(table);
            table.TableName = "SGA";
            ds.Tables.Add(table);
            return ds;
        }
    }
}
