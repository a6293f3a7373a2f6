/*
 * Reports MySQL server status counters by passing a single SHOW STATUS statement to the inherited
 * GetReportDataSetBySql helper. The hint is ignored.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class StatusReport : ReportData
    {
        public StatusReport()
        {
            this.ReportName = "Status Report";
            this.Description = "Reports MySQL server status information.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            string sql = "SHOW /*!50002 GLOBAL */ STATUS";
            return GetReportDataSetBySql(provider, sql);
        }




    }
}
