namespace Cymevio.Database.Logic.Report.Oracle
{
    using System.Data;
    using Database.Provider;

    /// <summary>
    /// Class that represents a control file report.
    /// </summary>
    public class ControlFileReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlFileReport"/> class.
        /// </summary>
        public ControlFileReport()
        {
            // The description spans two string literals; keep the trailing space when editing so
            // the words do not run together.
            ReportName = "Control File Report";
            Description = "Shows the location of the controlfiles " +
                "and the status of it and information about the database controlfiles.";
        }

        /// <summary>
        /// Method that gets the report data set.
        /// </summary>
        /// <param name="provider">Provider to get the data from.</param>
        /// <param name="hintobj">Not used in this method.</param>
        /// <returns>The requested dataset containing the report.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var ds = new DataSet();
            // There is one row for each control file copy, holding its status and path.
            var table = provider.ExecuteSelect("SELECT * FROM V$CONTROLFILE");
            // The copy keeps the provider's table out of the returned DataSet.
            table = Cymevio.Common.Util.DataTableUtil.CopyDataTableAndData(table);
            // A fixed table name lets consumers look up this result by name.
            table.TableName = "ControlFile";
            ds.Tables.Add(table);
            return ds;
        }
    }
}
