/*
 * Reads Oracle's v$process view, copies the result, names the copy Process, and adds to the
 * DataSet the table DataTableUtil.ConvertDataTable returns for it, with false as the second
 * argument.
 */
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleProcessListReport : ReportData
    {
        public OracleProcessListReport()
        {
            ReportName = "Process List Report";
            Description = "Shows the database all background processes and server processes.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "select * from v$process";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "Process";
            // The table is named before conversion; the converted table, not the Process copy, is
            // what the set holds.
            DataTable converted = DataTableUtil.ConvertDataTable(dt, false);
            dataset.Tables.Add(converted);
            return dataset;
        }
    }

}
