/*
 * A constraints report whose data set is always empty, with no tables and no provider query,
 * keeping the inherited DatabaseDescription.mrt layout file.
 */
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;
using System.Data.Common;

namespace Cymevio.Database.Logic.Report
{
    public class DatabaseConstraintsReport : DatabaseDescReport
    {
        public DatabaseConstraintsReport()
        {
            ReportName = "Database Constraints Report";
            Description = "Reports database constraints";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // The provider and hint are not read.
            return new DataSet("DatabaseConstrains");
        }
    }
}
