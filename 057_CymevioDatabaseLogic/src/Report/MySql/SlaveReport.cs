/*
 * MySQL report listing the replication slaves registered with the master, obtained by passing SHOW
 * SLAVE HOSTS to the base helper GetReportDataSetBySql; the hint argument is not used.
 */
using System.Data;
using System.Data.Common;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class SlaveReport : ReportData
    {
        public SlaveReport()
            : base()
        {
            ReportName = "Slave Host Report";
            Description = "Displays a list of replication slaves currently registered with the master.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return GetReportDataSetBySql(provider, @"SHOW SLAVE HOSTS");
        }
    }
}
