/*
 * Groups the SQLite reports; its constructor adds one SQLiteDatabaseReport to the collection.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Report;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class SQLiteReportCollection : ReportCollection
    {
        public SQLiteReportCollection()
        {
            this.Add(new SQLiteDatabaseReport());
        }
    }
}
