/*
 * Lists the replicas registered with a MySQL source server by running SHOW SLAVE HOSTS through the
 * inherited GetReportDataSetBySql helper. The hint is ignored.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class SlaveReport : ReportData
    {
        public SlaveReport()
        {
            this.ReportName = "Slave Host Report";
            this.Description = "Displays a list of replication slaves currently registered with the master.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            string sql = "SHOW SLAVE HOSTS";
            return GetReportDataSetBySql(provider, sql);
        }

    }
}
