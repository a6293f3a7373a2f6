/*
 * Reads Oracle's v$instance view, copies the result with DataTableUtil.CopyDataTableAndData, and
 * returns the copy as a table named Instance; the hint object is not read.
 */
using System.Linq;
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleInstanceReport : ReportData
    {
        public OracleInstanceReport()
        {
            ReportName = "Instance Report";
            Description = "Shows the instance information";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "select * from v$instance";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // The name set next applies to this returned copy.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "Instance";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
