/*
 * Narrows the description report to indexes by passing Indexes mode to the base GetDataSet, which
 * still lists every table with Print false and leaves Column rows empty.
 */
using System;
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report
{
    public class DatabaseIndexReport : DatabaseDescReport
    {
        public DatabaseIndexReport()
        {
            ReportName = "Database Index Report";
            Description = "Reports database indexes";
            ReportFileName = "DatabaseDescription.mrt";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return GetDataSet(provider, ObjectsToReport.Indexes);
        }
    }
}
