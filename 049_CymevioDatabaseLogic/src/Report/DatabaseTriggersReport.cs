/*
 * Narrows the description report to triggers by calling the base GetDataSet in Triggers mode,
 * which gives Trigger rows linked to every table row.
 */
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report
{
    public class DatabaseTriggersReport : DatabaseDescReport
    {
        public DatabaseTriggersReport()
        {
            ReportName = "Database Triggers Report";
            Description = "Reports database triggers";
            ReportFileName = "DatabaseDescription.mrt";
        }
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return GetDataSet(provider, ObjectsToReport.Triggers);
        }
    }
}
