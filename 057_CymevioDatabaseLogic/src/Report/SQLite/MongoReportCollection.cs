/*
 * Report collection whose constructor adds a MongoDbStatReport and a MongoServerStatusReport;
 * GetCollection returns the static col when it is set and otherwise constructs a new collection.
 */
namespace Cymevio.Database.Logic.Report.SQLite
{
    public class MongoReportCollection : ReportCollection
    {
        private static MongoReportCollection col;
        public MongoReportCollection()
        {
            InitReports();
        }

        public static MongoReportCollection GetCollection()
        {
            if (col == null)
            {
                return new MongoReportCollection();
            }
            else
            {
                return col;
            }
        }

        public void InitReports()
        {
            base.Add(new MongoDbStatReport());
            base.Add(new MongoServerStatusReport());
        }
    }
}
