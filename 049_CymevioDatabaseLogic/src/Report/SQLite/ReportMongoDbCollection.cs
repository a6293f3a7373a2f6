/*
 * Defines the MongoDB report list and the MongoDB reports it uses. Each report casts the provider
 * to MongoProvider, runs a server command or settings query through it, names the resulting table,
 * and, except for the build report, reshapes it with DataTableUtil.TransformTableToKeyValueTable
 * before putting it in a new DataSet.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Cymevio.Database.Logic.Report.SQLite;

namespace Cymevio.Database.Logic.Report.SQLite
{
    public class MongoReportCollection : ReportCollection
    {
        public MongoReportCollection()
            : base()
        {
            // Must run after base(), which has already added the generic Database* reports;
            // without it those reports would sit alongside the MongoDB ones.
            this.Clear();
            this.Add(new MongoDbDatabaseReport());
            this.Add(new MongoDbStatReport());
            this.Add(new MongoServerStatusReport());
            this.Add(new MongoServerSettingsReport());
        }   
    }

    public class MongoDbStatReport : ReportData
    {
        public MongoDbStatReport()
            : base()
        {
            this.ReportName = "Database Stats Report";
            this.Description = "Reports stats on the database.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // The provider must be a MongoProvider; for any other type the as cast gives null and
            // the next line throws.
            MongoProvider mongodbprovider = provider as MongoProvider;
            DataTable dtRet = mongodbprovider.ExecuteResult("dbstats");
            // The table is named before the transform; dtRet then points at the transformed table,
            // which is what the set receives.
            dtRet.TableName = "DatabaseStats";
            dtRet = DataTableUtil.TransformTableToKeyValueTable(dtRet);
            DataSet dsRet = new DataSet();
            dsRet.Tables.Add(dtRet);
            return dsRet;
        }
    }
    public class MongoServerStatusReport : ReportData
    {
        public MongoServerStatusReport()
            : base()
        {
            this.ReportName = "Server Status Report";
            this.Description = "Reports server status information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            MongoProvider mongodbprovider = provider as MongoProvider;
            // Same flow as the database stats report, using the serverStatus command.
            DataTable dtRet = mongodbprovider.ExecuteResult("serverStatus");
            dtRet.TableName = "ServerStatus";
            dtRet = DataTableUtil.TransformTableToKeyValueTable(dtRet);
            DataSet dsRet = new DataSet();
            dsRet.Tables.Add(dtRet);
            return dsRet;
        }
    }

    public class MongoServerSettingsReport : ReportData
    {
        public MongoServerSettingsReport()
            : base()
        {
            this.ReportName = "Server Settings Report";
            this.Description = "Reports MongoDB Server settings";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            MongoProvider mongodbprovider = provider as MongoProvider;
            // Settings come from their own provider method instead of a named command, then go
            // through the same key/value transform.
            DataTable dtRet = mongodbprovider.GetServerSettings();
            dtRet.TableName = "ServerSettings";
            dtRet = DataTableUtil.TransformTableToKeyValueTable(dtRet);
            DataSet dsRet = new DataSet();
            dsRet.Tables.Add(dtRet);
            return dsRet;
        }
    }

    public class MongoServerBuildReport : ReportData
    {
        public MongoServerBuildReport()
            : base()
        {
            this.ReportName = "Server Build Report";
            this.Description = "Reports MongoDB Build Info";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            MongoProvider mongodbprovider = provider as MongoProvider;
            DataSet dsRet = new DataSet("ServerSettingsReport");
            // Build info is added as returned, with no key/value transform, unlike the other
            // MongoDB reports here.
            DataTable dt = mongodbprovider.GetServerBuildInfo();
            dt.TableName = "ServerSettings";
            dsRet.Tables.Add(dt);
            return dsRet;
        }
    }

}
