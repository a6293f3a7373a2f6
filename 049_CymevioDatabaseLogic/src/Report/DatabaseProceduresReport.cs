/*
 * Lists stored procedures with the ProceduresReport.mrt layout by passing Procedures mode to the
 * base GetDataSet. Procedure rows follow a row for every table and are numbered after them.
 */
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report
{
    public class DatabaseProceduresReport : DatabaseDescReport
    {
        public DatabaseProceduresReport()
        {
            ReportName = "Database Procedures Report";
            Description = "Reports database procedures";
            ReportFileName = "ProceduresReport.mrt";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return GetDataSet(provider, ObjectsToReport.Procedures);
        }
    }
}
