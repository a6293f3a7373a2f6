/*
 * Reads Oracle's V$OPTION view, which lists installed options and whether each is enabled, into a
 * copied table named Option; the hint object is not read.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OptionReport : ReportData
    {
        public OptionReport()
        {
            ReportName = "Options Report";
            Description = "Shows the installation options. Use this view to make sure that you are not violating any option license agreement.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$OPTION";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // The returned copy replaces dt, so the name set next applies to the copy that is
            // added.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "Option";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
