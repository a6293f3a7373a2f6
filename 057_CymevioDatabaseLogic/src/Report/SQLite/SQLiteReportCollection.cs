/*
 * Holds the SQLite reports, which here is only the database report, added in the constructor.
 * GetCollection creates one shared instance on its first call and returns it afterwards, while new
 * builds a separate one.
 */
namespace Cymevio.Database.Logic.Report.SQLite
{
    public class SQLiteReportCollection : ReportCollection
    {
        static SQLiteReportCollection col;
        public SQLiteReportCollection()
        {
            InitReports();
        }

        public static SQLiteReportCollection GetCollection()
        {
            if (col == null)
            {
                col = new SQLiteReportCollection();
                return col;
            }
            else
            {
                return col;
            }
        }

        public void InitReports()
        {
            this.Add(new SQLiteDatabaseReport());
        }
    }
}
