namespace Cymevio.Database.Logic.Report.Oracle
{
    using System.Data;
    using Database.Provider;

    /// <summary>
    /// Clsss that represents a option report.
    /// </summary>
    public class OptionReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionReport"/> class.
        /// </summary>
        public OptionReport()
        {
            // The description text is shown to users, so it should keep the licensing hint that
            // explains why the report exists.
            ReportName = "Option Report";
            Description = "shows the installation options " +
                "Use this view to make sure that you are not violating any option license agreement.";
        }

        /// <summary>
        /// Method that gets report dataset.
        /// </summary>
        /// <param name="provider">Provider to get the data from.</param>
        /// <param name="hintobj">Hint object that is not used.</param>
        /// <returns>The required dataset.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var ds = new DataSet();
            // Each V$OPTION row pairs an option name with whether it is installed; there is no
            // filter, so disabled options appear too.
            var table = provider.ExecuteSelect("SELECT * FROM V$OPTION");
            // The data is copied into a new table before it is renamed, leaving the provider's own
            // table untouched.
            table = Cymevio.Common.Util.DataTableUtil.CopyDataTableAndData(table);
            // Renaming gives the table a stable key within the DataSet.
            table.TableName = "Option";
            ds.Tables.Add(table);
            return ds;
        }
    }
}
