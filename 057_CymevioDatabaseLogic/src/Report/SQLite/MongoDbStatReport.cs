/*
 * Runs Mongo's dbstats command through a MongoProvider. Its result comes back as a table named
 * DatabaseStats inside a DataSet named DatabaseStatsReport; hintobj is ignored.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo;
using System.Data;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class MongoDbStatReport : ReportData
    {
        public MongoDbStatReport() :
            base()
        {
            ReportName = "Mongo Database Stats Report";
            Description = "Reports stats on the database.";
        }
        
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // The provider must be a MongoProvider. Any other yields null here, and the
            // ExecuteResult call then throws.
            MongoProvider mdb = provider as MongoProvider;
            DataSet ds = new DataSet("DatabaseStatsReport");
            
            DataTable dt = mdb.ExecuteResult("dbstats");
            dt.TableName = "DatabaseStats";
            ds.Tables.Add(dt);

            return ds;
        }
    }
}
