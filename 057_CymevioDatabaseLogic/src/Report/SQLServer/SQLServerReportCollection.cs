/*
 * Holds the SQL Server reports: database, monitor and process, added in that order when an
 * instance is built. GetCollection lazily creates one shared instance, while the public
 * constructor still allows separate ones.
 */
namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerReportCollection : ReportCollection
    {
        static SQLServerReportCollection col;
        public SQLServerReportCollection()
        {
            InitReports();
        }

        public static SQLServerReportCollection GetCollection()
        {
            // The first call creates and caches the instance; later calls return that same object.
            if (col == null)
            {
                col = new SQLServerReportCollection();
                return col;
            }
            else
            {
                return col;
            }
        }

        public void InitReports()
        {
            this.Add(new SQLServerDatabaseReport());
            this.Add(new SQLServerMonitorReport());
            this.Add(new SQLServerProcessReport());

        }

    }
}
