/*
 * Uses Relations mode of the base GetDataSet with the RelationsReport.mrt layout, giving table
 * rows with Print false plus a Relation table of parent and child keys.
 */
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;
namespace Cymevio.Database.Logic.Report
{
    public class DatabaseRelationsReport : DatabaseDescReport
    {
        public DatabaseRelationsReport()
        {
            ReportName = "Database Relations Report";
            Description = "Reports database relations";
            ReportFileName = "RelationsReport.mrt";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return GetDataSet(provider, ObjectsToReport.Relations);
        }
    }
}
