/*
 * Oracle report that selects all rows of v$parameter and adds the provider's table, under whatever
 * name it already has, to a new data set. It does not use the hint object.
 */
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleParameterReport : ReportData
    {

        #region Constructors

        public OracleParameterReport()
        {
            ReportName = "Parameter Report";
            Description = "Reports the Oracle database parameters.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();
            DataTable table = provider.ExecuteSelect("select * from v$parameter");
            ds.Tables.Add(table);
            return ds;
        }

        #endregion
    }
}
