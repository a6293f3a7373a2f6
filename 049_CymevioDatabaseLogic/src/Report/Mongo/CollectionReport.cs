/*
 * Builds a statistics report for one MongoDB collection, named by the hint object, by sending a
 * collstats command through the provider.
 */
using System;
using System.Collections.Generic;
using Cymevio.Database.Objects;
using System.Data;
using System.Data.Odbc;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Mongo
{
    public class CollectionReport : ReportData
    {
        public CollectionReport()
        {
            ReportName = "Collection Report";
            Description = "Reports collection information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string tableName = hintobj.ToString();
            // Each call overwrites this instance's ReportName, so it shows the last collection
            // reported, e.g. "Collection Report:orders".
            this.ReportName = "Collection Report:" + tableName;

            // The provider must be a MongoProvider; for any other type the as cast gives null and
            // the call below throws.
            MongoProvider mprovider = provider as MongoProvider;
            DataSet ds = new DataSet("CollectionReport");

            Dictionary<string, string> dict = new Dictionary<string, string>(1);
            dict.Add("collstats", tableName);
            DataTable dt = mprovider.ExecuteResult(dict);
            // Dots become underscores in the table name, e.g. "db.users" becomes "db_users".
            dt.TableName = tableName.Replace(".", "_");
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
