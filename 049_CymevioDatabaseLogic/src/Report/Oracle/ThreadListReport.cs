/*
 * Reads Oracle's V$THREAD view, which describes the redo threads, copies the result with
 * DataTableUtil.CopyDataTableAndData, and returns the copy as a table named Thread.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class ThreadListReport : ReportData
    {
        public ThreadListReport()
        {
            ReportName = "Thread Report";
            Description = "Reports the status of parallel servers.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$THREAD";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // Only the returned copy is named and added to the set.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "Thread";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
