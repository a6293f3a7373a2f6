/*
 * Reads Oracle's V$LOGFILE view, passes the result through DataTableUtil.CopyDataTableAndData, and
 * returns the copy as a table named LogFile in a new DataSet.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class LogFileReport : ReportData
    {
        public LogFileReport()
        {
            ReportName = "Log File Report";
            Description = "Shows the information about the log files.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$LOGFILE";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // The copy, not the provider's table, goes into the set.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "LogFile";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
