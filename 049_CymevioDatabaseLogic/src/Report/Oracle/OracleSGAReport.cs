/*
 * Reads Oracle's V$SGA view, which gives the sizes of the System Global Area components, into a
 * copied table named SGA in a new DataSet.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleSGAReport : ReportData
    {
        public OracleSGAReport()
        {
            ReportName = "SGA Report";
            Description = "Shows the information about the SGA parameters.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$SGA";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // The copy returned here replaces dt before it is named and added.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "SGA";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
