/*
 * Reads Oracle's V$CONTROLFILE view into a single DataSet table named ControlFile; the hint object
 * is not read.
 */
using Cymevio.Database.Objects;
using System.Data;
using System.Data.Odbc;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class ControlFileReport : ReportData
    {
        public ControlFileReport()
        {
            ReportName = "Control File Report";
            Description = "Shows the location of the controlfiles and the status of it and information about the database controlfiles.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$CONTROLFILE";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // The query result is replaced by the copy that DataTableUtil.CopyDataTableAndData
            // returns, and only that copy is named and added.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "ControlFile";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
