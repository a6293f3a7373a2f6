using System;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class StatusReport : ReportData
    {
        public StatusReport()
        {
            this.ReportName = "Status Report";
            this.Description = "Reports MySQL server status information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            // The versioned comment makes servers from 5.0.2 on return global rather than session
            // counters; older servers ignore it.
            return GetReportDataSetBySql(provider, "SHOW /*!50002 GLOBAL */ STATUS");
        }
    }
}
