/*
 * Oracle report that returns every row of V$LOGFILE inside a new data set. The table is copied
 * with DataTableUtil.CopyDataTableAndData, and the copy is named LogFile.
 */
using System.Data;

using Cymevio.Common.Util;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class LogFileReport : ReportData
    {

        #region Constructors

        public LogFileReport()
        {
            ReportName = "Log File Report";
            Description = "Shows the information about the log files.";
        }
        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();
            DataTable table = provider.ExecuteSelect("SELECT * FROM V$LOGFILE");
            table = DataTableUtil.CopyDataTableAndData(table);
            // The name is set on the copy, which is the table that is added to the data set.
            table.TableName = "LogFile";
            ds.Tables.Add(table);
            return ds;
        }

        #endregion
    }
}
