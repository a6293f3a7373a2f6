/*
 * Returns the rows of Oracle's v$parameter view as the only table of a new DataSet, without the
 * copy or rename step the neighbouring Oracle reports use, so the table keeps the name the
 * provider gave it.
 */
using System.Linq;
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleParameterReport : ReportData
    {
        public OracleParameterReport()
        {
            ReportName = "Parameter Report";
            Description = "Reports the Oracle database parameters.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "select * from v$parameter";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
