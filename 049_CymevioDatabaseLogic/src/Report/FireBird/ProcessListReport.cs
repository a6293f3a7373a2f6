/*
 * Lists the Firebird attachments from the MON$ATTACHMENTS monitoring table as a one-table DataSet;
 * the hint object is not read.
 */
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Objects;
using System.Data;
using System.Data.Odbc;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.FireBird
{
    public class ProcessListReport : ReportData
    {
        public ProcessListReport()
        {
            ReportName = "Process List Report";
            Description = "Reports which threads are running";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "select * from MON$ATTACHMENTS";
            DataSet dataset = new DataSet();

            DataTable retTable = new DataTable();
            // The query result is copied through FireBirdReportHelper.CopyDataTable into the new,
            // empty retTable, and only that copy is put in the set.
            FireBirdReportHelper.CopyDataTable(provider, provider.ExecuteQuery(cmdtext), retTable);

            dataset.Tables.Add(retTable);
            return dataset;
        }
    }

}
