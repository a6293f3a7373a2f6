/*
 * Parses a semicolon-separated connection string into bucket, credentials and a Couchbase
 * ClientConfiguration, which each Init replaces.
 */
using System;
using System.Collections.Generic;
using Couchbase.Configuration.Client;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Servers=http://host:8091 (several separated by '|');Bucket=...;Username=...;Password=...
    /// </summary>
    public class CouchbaseConnectionInfo : DbConnectionString
    {
        public ClientConfiguration Configuration { get; private set; } = new ClientConfiguration();

        public override void Init(string conStr)
        {
            var items = SqlUtil.SplitToTokens(conStr);
            Database = SqlUtil.GetValue("Bucket", items);
            Username = SqlUtil.GetValue("Username", items);
            Password = SqlUtil.GetValue("Password", items);
            var servers = new List<Uri>();
            // Each '|'-separated entry must be an absolute URI or new Uri throws; empty entries
            // are dropped.
            foreach (var s in SqlUtil.GetValue("Servers", items).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                servers.Add(new Uri(s));
            // With no server listed, one on the local machine at port 8091 is used.
            if (servers.Count == 0)
                servers.Add(new Uri("http://127.0.0.1:8091"));
            Configuration = new ClientConfiguration { Servers = servers };
        }
    }
}
