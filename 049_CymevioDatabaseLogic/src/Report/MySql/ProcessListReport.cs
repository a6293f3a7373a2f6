/*
 * Lists MySQL threads: GetReportDataSet runs SHOW FULL PROCESSLIST, passes the result through
 * DataTableUtil.ConvertDataTable, and returns that converted table, not the raw one, in a new
 * DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{

    public class ProcessListReport : ReportData
    {
        public ProcessListReport()
        {
            this.ReportName = "Process List Report";
            this.Description = "Reports which threads are running.";
        }

        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table =  provider.ExecuteQuery("SHOW FULL PROCESSLIST");
            // The table returned by the converter is the one added below; the raw query result is
            // not kept.
            DataTable  newTable = Cymevio.Common.Util.DataTableUtil.ConvertDataTable(table);
            dataset.Tables.Add(newTable);
            return dataset;
        }

    }
}
