namespace Cymevio.Database.Logic.Report.Oracle
{
    using System.Data;
    using Database.Provider;

    /// <summary>
    /// Class that represents a Oracle Intance report.
    /// </summary>
    public class OracleInstanceReport : ReportData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleInstanceReport"/> class.
        /// </summary>
        public OracleInstanceReport()
        {
            // The hint object is not read; the report always covers the instance the provider is
            // connected to.
            ReportName = "Instance Report";
            Description = "Shows the instance information";
        }

        /// <summary>
        /// Method that gets report dataset from the provide.
        /// </summary>
        /// <param name="provider">A instance of a DatabaseProvider class.</param>
        /// <param name="hintobj">Not used.</param>
        /// <returns>Returns a requested dataset.</returns>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            var ds = new DataSet();
            // The v$instance view usually holds one row for the current instance.
            var table = provider.ExecuteSelect("select * from v$instance");
            // The table is copied before it is named and added, so the DataSet owns a separate
            // table rather than the one the provider returned.
            table = Cymevio.Common.Util.DataTableUtil.CopyDataTableAndData(table);
            // The fixed name lets consumers find the table in the DataSet by name.
            table.TableName = "Instance";
            ds.Tables.Add(table);
            return ds;
        }
    }
}
