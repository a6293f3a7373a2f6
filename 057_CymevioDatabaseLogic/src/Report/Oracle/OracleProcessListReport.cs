/*
 * Reads Oracle's v$process view and returns it as the single table of a DataSet. The table is
 * copied, named Process and run through DataTableUtil.ConvertDataTable with false as its flag;
 * hintobj is ignored.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleProcessListReport : ReportData
    {
        public OracleProcessListReport() :
            base()
        {
            ReportName = "Process List Report";
            Description = "Shows the database all background processes and server processes.";
        }

        public override System.Data.DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();

            DataTable table = provider.ExecuteSelect("select * from v$process");
            table = Common.Util.DataTableUtil.CopyDataTableAndData(table);
            // The name is set on the copy, not on the provider's table, before ConvertDataTable
            // receives it.
            table.TableName = "Process";
            DataTable dt = Common.Util.DataTableUtil.ConvertDataTable(table, false);
            
            ds.Tables.Add(dt);
            return ds;
        }

    }
}
