/*
 * Connects to a Couchbase cluster from a connection string, lists its buckets as databases, and
 * runs N1QL queries against buckets, turning the results into DataTables or DataTrees.
 * InternConnect sets the cluster, the manager and the connection info, and every other member
 * relies on them. Each data call opens a bucket, named by CurrentDatabaseName or by the table
 * name, and disposes it when the call ends. Inserts store documents under a new GUID key, while
 * updates upsert under the document's "id". N1QL "select *" nests each row under the keyspace
 * name, and the query readers unwrap rows by that name.
 */
using System;
using System.Collections.Generic;
using Couchbase;
using Couchbase.IO;
using Cymevio.Database.Objects;
using Cymevio.Database.Data;
using Newtonsoft.Json;
using Cymevio.Database.Provider.Util;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Objects.Connection;
using Couchbase.Management;
using Newtonsoft.Json.Linq;
using Couchbase.Configuration.Server.Serialization;
using Couchbase.Core;

namespace Cymevio.Database.Provider
{
    public class CouchbaseProvider : NoSqlProvider
    {
        /// <summary>
        /// Stays null until InternConnect runs, and every bucket operation is opened through it.
        /// </summary>
        Cluster cluster;
        IClusterManager clusterManager;
        CouchbaseConnectionInfo cbci;

        /// <summary>
        /// One parser instance is shared by all ExecuteJQLInsert calls, and each call
        /// re-initialises it.
        /// </summary>
        JqlInsert jqlInsert = new JqlInsert();
        public CouchbaseProvider()
        {
            SupportDataEdit = false;
            ProviderType = ProviderType.Couchbase;
            DataFormat = DataFormat.JObject;
            QueryLanguage = Query.NQueryLanguage.Jql;
            // Backticks are the N1QL identifier quotes, so quoted names such as `travel-sample`
            // can hold characters that would otherwise break the query.
            QuotePrefix = "`";
            QuoteSuffix = "`";
        }

        internal override void InternConnect(string connstr)
        {
            cbci = new CouchbaseConnectionInfo();
            cbci.Init(connstr);
            CurrentDatabaseName = cbci.Database;
            cluster = new Cluster(cbci.Configuration);
            // The PasswordAuthenticator is attached only for a non-empty password, but the manager
            // below is created with the same credentials either way.
            if ((cbci.Password) != string.Empty)
            {
                var passwdauth = new Couchbase.Authentication.PasswordAuthenticator(cbci.Username, cbci.Password);
                cluster.Authenticate(passwdauth);
            }
            clusterManager = cluster.CreateManager(cbci.Username, cbci.Password);
        }
        public override void Disconnect()
        {
            // Disposal does not null the fields, so after Disconnect any bucket call needs a new
            // InternConnect first.
            base.Disconnect();
            if (cluster != null)
            {
                cluster.Dispose();
            }
            if (clusterManager != null)
            {
                clusterManager.Dispose();
            }

        }
        public override void LoadDatabaseList()
        {
            // Each bucket the manager lists becomes a DBase, and its BucketConfig is kept as the
            // property data.
            IList<BucketConfig> buckets = clusterManager.ListBuckets().Value;

            int n = 0;
            foreach (var bucket in buckets)
            {
                DBase dbo = new DBase(bucket.Name, this);
                dbo.PropertiesData = bucket;
                Host[DbObjectType.Database].Add(dbo);
                n++;
            }
        }
        internal override System.Data.DataSet _GetSchema()
        {
            DataSetEx ds = new DataSetEx();
            ds.EnforceConstraints = false;
            ds.BeginInit();
            int n = 0;
            List<DbObject> docs = new List<DbObject>();
            foreach (var doc in CurrentDatabase[DbObjectType.Document])
            {
                docs.Add(doc);
            }
            // Every loaded table comes from a live query through GetTableSchema, so the number of
            // queries grows with NumberOfTablesToLoad. A value of 0 breaks before any table is
            // added.
            foreach (var doc in docs)
            {
                //We just reveal the first documents based on requested NumberOfTablesToLoad
                if (n == NumberOfTablesToLoad) break;
                n++;
                // Clone copies only the columns of the sampled table, not its rows.
                DataTable newTable = GetTableSchema(doc.Schema, doc.Name).Clone();
                ds.Tables.Add(newTable);
            }
            ds.EndInit();
            return ds;
        }

        /// <summary>
        /// The JQL body must parse as a JSON object, and it is inserted into the current database's
        /// bucket under a new GUID key. The returned text is the insert result.
        /// </summary>
        public override string ExecuteJQLInsert(string name, string jqlstr)
        {
            string TableName = name;
            jqlInsert.Init(jqlstr);
            if (TableName == string.Empty)
            {
                TableName = jqlInsert.ObjectName;
            }
            using (var bucket = cluster.OpenBucket(CurrentDatabaseName))
            {
                JObject jobj = JObject.Parse(jqlInsert.Body);
                return bucket.Insert<JObject>(Guid.NewGuid().ToString(), jobj).ToString();
            }
        }
        /// <summary>
        /// Each call inserts one document and increments exactly one counter. For example, three
        /// calls with one failure add 2 to success and 1 to error for the caller's running totals.
        /// </summary>
        public override string InsertJsonData(string json, string targetTable, ref long success, ref long error, int errorLimit)
        {
            using (var bucket = cluster.OpenBucket(CurrentDatabaseName))
            {
                dynamic jobj = JObject.Parse(json);
                dynamic result = bucket.Insert(Guid.NewGuid().ToString(), jobj);
                if (result.Success)
                {
                    success++;
                }
                else
                {
                    error++;
                }
                return result.ToString();
            }
        }

        public override System.Data.DataTable GetTableSchema(string schema, string tableName)
        {
            // The columns are inferred from sampled rows. GetSelectCmd(cmd, 1, 100) yields "select
            // * from `t` limit 100 offset 1 ", so the first document is skipped and up to 100
            // follow.
            string cmd = "select * from `" + tableName + "`";
            string selCmd = GetSelectCmd(cmd, 1, 100);
            DataTableEx s = new DataTableEx(tableName);
            return ExecuteQuery(s, tableName, selCmd, null);
        }

        public override DataTable GetSchema(string collName, string[] restrictions)
        {
            // The name taken from restrictions[2] is used as the bucket name to sample. Only the
            // Columns collection is answered; any other name returns null.
            string DbName = restrictions[2];
            if (collName.Equals(CollectionNames.Columns, StringComparison.OrdinalIgnoreCase))
            {
                DataTableEx dtc = new DataTableEx("Columns");
                dtc.Columns.Add("COLUMN_NAME");
                DataTable dt = GetTableSchema("", DbName);
                foreach (DataColumn c in dt.Columns)
                {
                    DataRow row = dtc.NewRowAndAdd();
                    row["COLUMN_NAME"] = c.ColumnName;
                }
                return dtc;
            }
            return null;
        }

        /// <summary>
        /// Replaces everything in the current database's Bucket collection with one DbBucket named
        /// after dbdata.
        /// </summary>
        internal void LoadBuckets(DBase dbdata)
        {
            DbObjectCollection<DbObject> buckets = CurrentDatabase[DbObjectType.Bucket];
            buckets.Clear();
            var bucket = new DbBucket(dbdata.Name, this);
            buckets.Add(bucket);

        }

        public override string ExecuteInsert(string tableName, string json)
        {
            using (var bucket = cluster.OpenBucket(CurrentDatabaseName))
            {
                dynamic jobj = JObject.Parse(json);
                // The document goes into the current database's bucket under a new GUID, whatever
                // tableName holds.
                var result = bucket.Insert(Guid.NewGuid().ToString(), jobj);
                return result.ToString();
            }
        }

        public override string ExecuteUpdate(string tableName, string json)
        {

            using (var bucket = cluster.OpenBucket(CurrentDatabaseName))
            {
                dynamic jobj = JObject.Parse(json);
                // The document is written under the key in its "id" field, the field the tree
                // keys items by.
                var result = bucket.Upsert(new Dictionary<string, dynamic> { { (string)jobj["id"], jobj } });
                // The overall result text comes first, then each item's result is appended on its
                // own line.
                string r = result.ToString();
                foreach (var item in result)
                {
                    r += item.ToString() + Environment.NewLine;
                }
                return r;
            }
        }
        public override long GetRowCountAsLong(string tableName)
        {
            // The name is quoted through FullQualifiedName, and COUNT(*) is aliased "size" so the
            // first row can be read by that key.
            tableName = FullQualifiedName(string.Empty, tableName);
            var countQuery = string.Format("SELECT COUNT(*) AS size FROM {0}", tableName);
            using (var bucket = cluster.OpenBucket(CurrentDatabaseName))
            {
                var request = new Couchbase.N1QL.QueryRequest(countQuery);
                var resp = bucket.Query<dynamic>(request);
                return resp.Rows[0]["size"];
            }
        }
        public override DataTree ExecuteQueryAsDataTree(DbObject dbo, int start, int count)
        {
            string tableName = dbo.Name;
            DataTree dt = new DataTree(this);
            dt.TableName = tableName;
            // Backticks are stripped because the bare name is needed both to open the bucket and
            // to unwrap each row, which N1QL nests under the keyspace name.
            tableName = tableName.Replace("`", string.Empty);
            tableName = tableName.Replace("`", string.Empty);
            string selCmd;

            using (var bucket = cluster.OpenBucket(tableName))
            {
                var cmd = "select * from " + FullQualifiedName(string.Empty, tableName);
                // Paging is done through GetSelectCmd, with start as the offset and count as the
                // limit.
                selCmd = GetSelectCmd(cmd, start, count);
                var request = new Couchbase.N1QL.QueryRequest(selCmd);
                var result = bucket.Query<dynamic>(request);
                if (!result.Success)
                {
                    // A failed query throws with the result text as its message, instead of
                    // returning an empty tree.
                    throw new Exception(result.ToString());
                }
                // Items are keyed by their "id" field, the same field ExecuteUpdate upserts under.
                dt.KeyField = "id";
                foreach (var item in result)
                {
                    if (item != null)
                    {
                        var k = item[tableName];
                        dt.Items.Add(k);
                    }
                }
                if (result.Metrics != null)
                {
                    // Query metrics are kept as JSON text in Info.
                    string s1 = JsonConvert.SerializeObject(result.Metrics);
                    dt.Info = s1;
                }
            }

            return dt;
        }

        public override DataTable ExecuteQuery(
                            List<BaseQueryInfo> queryList,
                            DataTable resultdt,
                            string tabName,
                            string cmd,
                            DbParameter[] parameters)
        {
            // Delegates to the four-argument overload.
            return ExecuteQuery(resultdt, tabName, cmd, parameters);
        }
        public override DataTable ExecuteQuery(DataTable resultdt, string tabName, string cmd, DbParameter[] parameters)
        {
            // The result table's name wins; only when it is empty is the name parsed from the
            // command text. The passed tabName is always overwritten, and the bucket opened is the
            // one with that name.
            string tn = resultdt != null ? resultdt.TableName : string.Empty;
            tn = tn != string.Empty ? tn : SqlUtil.GetTableNameFromSqlCmd(cmd);
            tabName = tn;
            {
                using (var bucket = cluster.OpenBucket(tabName))
                {
                    var request = new Couchbase.N1QL.QueryRequest(cmd);
                    var result = bucket.Query<dynamic>(request);

                    return GetQueryResult(result, resultdt, tabName);
                }
            }
        }
        private DataTable GetQueryResult(Couchbase.N1QL.IQueryResult<dynamic> result, DataTable resultdt, string tableName)
        {
            // Failures throw with the result text, so callers never receive a partial table.
            if (!result.Success)
            {
                throw new Exception(result.ToString());
            }
            List<dynamic> list = new List<dynamic>();
            foreach (var item in result.Rows)
            {
                if (item != null)
                {
                    // Each non-null row is unwrapped by the table name. A row without that key
                    // yields null for that entry.
                    dynamic k = item[tableName];
                    list.Add(k);
                }
            }
            // The unwrapped objects are converted into resultdt or a new table, and the serialized
            // metrics are attached under the "Metrics" extended property.
            DataTable t = DbUtil.JObjectToDataTable(list, resultdt, tableName);
            string metrics = JsonConvert.SerializeObject(result.Metrics);
            t.ExtendedProperties.Add("Metrics", metrics);
            return t;
        }
        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            // Placeholders {2} and {1} put count in LIMIT and start in OFFSET. For example,
            // ("select * from `b`", 20, 10) gives "select * from `b` limit 10 offset 20 ".
            return
               string.Format("{0} limit {2} offset {1} ", sqlCmd, start, count);
        }

        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            // Buckets are listed under the Database object type, matching LoadDatabaseList.
            return new List<DbObjectCategory>(new DbObjectCategory[] { new DbObjectCategory(
                                                             "Buckets",
                                                             DbObjectType.Database,
                                                             (System.Drawing.Image)ImageLib.DatasourceList16)
                                                             });
        }
        public override List<DbObjectCategory> GetServerObjects()
        {
            return new List<DbObjectCategory>(new DbObjectCategory[] { 

                                                         new DbObjectCategory(
                                                             "Buckets",
                                                             DbObjectType.Database,
                                                             (System.Drawing.Image)ImageLib.DatasourceList16)
                                                         });
        }

        public override List<DbObjectType> GetDataSchemaObjects()
        {
            // Bucket is the only object type offered for data schemas.
            return new List<DbObjectType>(new DbObjectType[] {
                                                   DbObjectType.Bucket });
        }

        public override DbObjectType GetDataObjectType()
        {
            return DbObjectType.Bucket;
        }

        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer parentdbo)
        {

            // Any object type other than Bucket loads nothing here.
            if (dboType == DbObjectType.Bucket)
            {
                LoadBuckets(parentdbo as DBase);
            }
        }
        public override string GetJQLSampleQuery()
        {
            // The sample query uses the scope and collection path form
            // default:`bucket`.scope.collection.
            return
@"--Sample N1QL Query" + Environment.NewLine +
"SELECT a.country FROM default:`travel - sample`.inventory.airline a WHERE a.name = \"Excel Airways\"";
        }
    }

}
