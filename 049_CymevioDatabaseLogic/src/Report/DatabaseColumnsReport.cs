/*
 * Narrows the description report to tables and their columns by calling the base GetDataSet in
 * Columns mode, and renders it with the shared DatabaseDescription.mrt layout.
 */
using Cymevio.Database.Logic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report
{
    public class DatabaseColumnsReport : DatabaseDescReport
    {
        public DatabaseColumnsReport()
        {
            ReportName = "Database Columns Report";
            Description = "Reports database columns";
            ReportFileName = "DatabaseDescription.mrt";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // Every table still gets a Database row, with Print false, while only the Column table
            // gets child rows and the Relation table is not built.
            return GetDataSet(provider, ObjectsToReport.Columns);
        }
    }
}
