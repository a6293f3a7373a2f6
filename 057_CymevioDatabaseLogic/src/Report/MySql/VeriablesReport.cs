namespace Cymevio.Database.Logic.Report.MySql
{
    using System.Data;
    using Database.Provider;

    /// <summary>
    /// Class the represents the veriables report.
    /// </summary>
    public class VeriablesReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VeriablesReport"/> class.
        /// </summary>
        public VeriablesReport()
        {
            // The display name is spelled correctly here even though the class name is not, so
            // renaming the class does not change what users see.
            ReportName = "Variables Report";
            Description = "Reports the values of MySQL system variables.";
        }

        /// <summary>
        /// Method that gets the report from the provider.
        /// </summary>
        /// <param name="provider">Database provider.</param>
        /// <param name="hintobj">Any hint object.</param>
        /// <returns>The requested data set.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // The table comes straight from the provider with no copy or rename, so it keeps
            // whatever name the provider gives it.
            var ds = new DataSet();
            // Every system variable is returned with no filter, as Variable_name and Value rows.
            var table = provider.ExecuteSelect("SHOW VARIABLES");
            ds.Tables.Add(table);
            return ds;
        }
    }
}
