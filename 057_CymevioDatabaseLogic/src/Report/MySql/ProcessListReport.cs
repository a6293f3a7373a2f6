/*
 * Returns the result of MySQL's SHOW FULL PROCESSLIST, passed through
 * DataTableUtil.ConvertDataTable, as the only table of a new DataSet; hintobj is ignored.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class ProcessListReport : ReportData
    {
        public ProcessListReport() :
            base()
        {
            ReportName = "Process List Report";
            Description = "Reports which threads are running.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {        
            DataSet ds = new DataSet();

            // FULL returns the complete statement text in the Info column instead of a truncated
            // one.
            DataTable dt = provider.ExecuteSelect("SHOW FULL PROCESSLIST");

            DataTable table = Common.Util.DataTableUtil.ConvertDataTable(dt);

            ds.Tables.Add(table);

            return ds;
        }

    }
}
