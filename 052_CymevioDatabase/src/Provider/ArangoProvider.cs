/*
 * Adapts an ArangoDB server to the NoSqlProvider model through the ArangoDB.Client library: it
 * lists databases, collections and graphs into the object tree, runs AQL text, and turns cursor
 * results into DataTables or DataTrees. InternConnect must run first, because every method that
 * talks to the server uses the adb handle it creates. Paging is done by inserting a LIMIT clause
 * before RETURN in the query text with GetSelectCmd, which GetTableSchema and
 * ExecuteQueryAsDataTree rely on. Inserts and updates parse JSON into a JObject and send it to a
 * collection looked up by name. InsertJsonData also tries to create the target collection, using
 * lastCollame to skip that attempt while the target name stays the same.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net;

using ArangoDB.Client;
using ArangoDB.Client.Data;

using MongoDB.Bson;

using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Provider.Query;
using Cymevio.Database.Provider.Util;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Provider
{
    public class ArangoProvider : NoSqlProvider
    {
        /// <summary>
        /// Parsed from the connection string in InternConnect; supplies the database name, URL,
        /// user name, password and identifier type.
        /// </summary>
        private ArrangoConnectionInfo cbci;

        /// <summary>
        /// Stays null until InternConnect runs, which is why Disconnect checks it before disposing.
        /// </summary>
        private IArangoDatabase adb = null;

        /// <summary>
        /// Settings handed to the ArangoDatabase constructor; it holds the URL, the database name
        /// and both credentials.
        /// </summary>
        private DatabaseSharedSetting sharedSetting;

        private NetworkCredential credential;

        /// <summary>
        /// One parser reused across ExecuteJQLInsert calls; Init must be called with each statement
        /// before Body and ObjectName are read.
        /// </summary>
        private Cymevio.Database.Objects.JqlInsert jqlInsert = new Cymevio.Database.Objects.JqlInsert();
        /// <summary>
        /// Name of the last collection InsertJsonData tried to create, so repeated inserts into the
        /// same target skip the create call.
        /// </summary>
        private string lastCollame = "";
        /// <summary>
        /// Turns off data editing, selects the Jql query language and sets backticks as quote
        /// characters for QuoteObjectName.
        /// </summary>
        public ArangoProvider()
            : base()
        {
            SupportDataEdit = false;
            ProviderType = ProviderType.ArangoDb;
            QueryLanguage = NQueryLanguage.Jql;
            QuotePrefix = "`";
            QuoteSuffix = "`";
        }

        /// <summary>
        /// Reads the connection string, sets the current database name, and builds the shared
        /// settings before opening the database handle.
        /// </summary>
        internal override void InternConnect(string connstr)
        {
            cbci = new ArrangoConnectionInfo();
            cbci.Init(connstr);

            CurrentDatabaseName = cbci.Database;
            sharedSetting = new DatabaseSharedSetting
            {
                Database = cbci.Database,
                Url = cbci.Url
            };

            NetworkCredential credential = new NetworkCredential(cbci.Username, cbci.Password);
            // The same user name and password are used both for the system database and for the
            // target database, each in its own NetworkCredential.
            sharedSetting.SystemDatabaseCredential = new NetworkCredential(credential.UserName, credential.Password);
            sharedSetting.Credential = new NetworkCredential(credential.UserName, credential.Password);

            // Sets the default identifier name Key for the identifier type given in the connection
            // info.
            sharedSetting.Collection.ChangeIdentifierDefaultName(cbci.IdentifierType, "Key");
            adb = new ArangoDatabase(sharedSetting);
        }

        public override void Disconnect()
        {
            base.Disconnect();

            if (adb != null)
                adb.Dispose();
        }

        /// <summary>
        /// Each database name returned by the server becomes a DBase added to the Host's database
        /// list.
        /// </summary>
        public override void LoadDatabaseList()
        {
            var dbs = adb.ListDatabases();
            foreach (var db in dbs)
            {
                var dbx = new DBase(db, this);
                Host[DbObjectType.Database].Add(dbx);
            }
        }

        /// <summary>
        /// Builds a DataSet of inferred collection schemas, up to NumberOfTablesToLoad tables, with
        /// constraints off so tables with sampled columns can be added freely.
        /// </summary>
        internal override DataSet _GetSchema()
        {
            DataSetEx ds = new DataSetEx();

            ds.EnforceConstraints = false;

            ds.BeginInit();

            int i = 0;

            // Copies the collection list first, so the loop below iterates over a separate list
            // rather than the live collection.
            List<DbObject> colls = new List<DbObject>();

            foreach (var coll in CurrentDatabase[DbObjectType.Collection])
            {
                colls.Add(coll);
            }
            foreach (var coll in colls)
            {

                // The counter is raised before the try block, so failures count toward the limit:
                // with NumberOfTablesToLoad 5, at most 5 collections are attempted even if some
                // fail.
                if (i == NumberOfTablesToLoad)
                    break;

                i++;
                try
                {
                    // Clone keeps only the column structure of the sampled table, not its rows.
                    var dt = GetTableSchema(coll.Schema, coll.Name).Clone();
                    ds.Tables.Add(dt);
                }
                catch (Exception)
                {
                    // A collection whose sample query fails is left out of the DataSet.
                    continue;
                }

            }
            ds.EndInit();
            return ds;
        }

        /// <summary>
        /// A name that already starts with a backtick is returned unchanged; City becomes `City`.
        /// </summary>
        public override string QuoteObjectName(string name)
        {
            if (name.StartsWith(QuotePrefix))
                return name;
            return (QuotePrefix + name + QuoteSuffix);
        }
        /// <summary>
        /// Collections have no fixed schema, so the columns are inferred from up to 100 documents:
        /// "FOR doc IN X RETURN doc" becomes "FOR doc IN X LIMIT 0,100 RETURN doc".
        /// </summary>
        public override DataTable GetTableSchema(string schema, string tableName)
        {
            string fullName = FullQualifiedName("", tableName);
            string cmd = "FOR doc IN " + fullName + " RETURN doc";
            string cmd2 = GetSelectCmd(cmd, 0, 100);

            DataTableEx dtSchema = new DataTableEx(tableName);
            return ExecuteQuery(dtSchema, tableName, cmd2, null);

        }

        /// <summary>
        /// Only the Columns collection is answered, with one COLUMN_NAME row per inferred column;
        /// any other name returns null. restrictions needs at least three entries, and index 2
        /// holds the table name.
        /// </summary>
        public override DataTable GetSchema(string collName, string[] restrictions)
        {
            string tname = restrictions[2];
            if (collName.Equals(CollectionNames.Columns, StringComparison.OrdinalIgnoreCase))
            {
                DataTableEx dt = new DataTableEx("Columns");
                dt.Columns.Add("COLUMN_NAME");
                DataTable schemaDt = GetTableSchema("", tname);
                foreach (DataColumn column in schemaDt.Columns)
                {
                    var drc = dt.NewRowAndAdd();
                    drc["COLUMN_NAME"] = column.ColumnName;
                }
                return dt;
            }

            return null;
        }

        /// <summary>
        /// Clears the current database's collection list and refills it from the server, keeping
        /// each raw result as PropertiesData.
        /// </summary>
        internal void LoadCollections(DBase dbdata)
        {
            DbObjectCollection<DbObject> colls = CurrentDatabase[DbObjectType.Collection];
            colls.Clear();
            IEnumerable<CreateCollectionResult> r = adb.ListCollections(true);
            foreach (var coll in r)
            {
               DbCollection c  = new DbCollection(coll.Name, this);
                c.PropertiesData = coll;
                colls.Add(c);
            }
        }
        /// <summary>
        /// The target comes from name, or from the object name in the JQL statement when
        /// FullQualifiedName gives an empty string; the insert result is returned as JSON.
        /// </summary>
        public override string ExecuteJQLInsert(string name, string jqlstr)
        {
            string fullName = FullQualifiedName("", name);
            jqlInsert.Init(jqlstr);
            JObject jo = JObject.Parse(jqlInsert.Body);
            if (fullName == "")
            {
                fullName = jqlInsert.ObjectName;
            }
            var ir = adb.Collection(fullName).Insert(jo);
            return ir.ToJson();
        }

        public override string ExecuteInsert(string tableName, string json)
        {
            string fullName = FullQualifiedName("", tableName);
            // The JObject is held as dynamic, so the Insert overload is chosen at run time.
            dynamic d = JObject.Parse(json);

            IDocumentCollection cln = adb.Collection(fullName);
            var irx = cln.Insert(d);
            return irx.ToJson();
        }

        public override string ExecuteUpdate(string tableName, string json)
        {
            string fullName = FullQualifiedName("", tableName);
            IDocumentCollection cln = adb.Collection(fullName);

            dynamic d = JObject.Parse(json);
            // Both the update call and ToJson on its result are resolved at run time through
            // dynamic.
            dynamic ir =  cln.Update(d);

            return ir.ToJson();
        }

        /// <summary>
        /// Returns one page of documents from the collection as raw JObjects, keyed by the _key
        /// field.
        /// </summary>
        public override DataTree ExecuteQueryAsDataTree(DbObject dbo, int start, int count)
        {
            var dataTreeResult = new DataTree(this);
            dataTreeResult.TableName = dbo.Name;
            dataTreeResult.KeyField = "_key";

            string fullName = FullQualifiedName("", dbo.Name);
            string cmd = string.Format("FOR u IN {0} RETURN u", fullName);

            string cmd2 = GetSelectCmd(cmd, GetOffset(start), count);
            IEnumerable<JObject> result = adb.CreateStatement<JObject>(cmd2, null).AsEnumerable();

            foreach (JObject jo in result)
            {
                dataTreeResult.Items.Add(jo);
            }

            return dataTreeResult;
        }

        /// <summary>
        /// Spaces in the target name become hyphens, so "My Table" becomes "My-Table".
        /// </summary>
        public override string InsertJsonData(string json, string targetTable, ref long success, ref long error, int errorLimit)
        {
            try
            {

                targetTable = targetTable.Replace(" ", "-");
                // Errors from CreateCollection are swallowed, so an existing collection does not
                // stop the insert that follows.
                if (lastCollame != targetTable)
                    adb.CreateCollection(targetTable);
            }
            catch (Exception)
            {
            }

            // Set even if creation failed, so the next call with the same name does not try again.
            lastCollame = targetTable;
            string fullName = targetTable;
            var cln = adb.Collection(fullName);
            dynamic d = JObject.Parse(json);

            dynamic ir = cln.Insert(d);
            return ir.ToString();
        }

        /// <summary>
        /// Forwards to the four-argument overload.
        /// </summary>
        public override DataTable ExecuteQuery(List<BaseQueryInfo> queryList, DataTable resultdt, string tabName, string cmd, DbParameter[] parameters)
        {
            return ExecuteQuery(resultdt, tabName, cmd, parameters);
        }
        public override DataTable ExecuteQuery(DataTable resultdt, string tabName, string cmd, DbParameter[] parameters)
        {
            // The statement is created with null in place of bind variables.
            ICursor<dynamic> result = adb.CreateStatement<dynamic>(cmd, null);
            return GetQueryResultAsDatTable(result, resultdt, tabName);
        }

        public override DataTree ExecuteQueryAsDataTree(JsonQueryData jqd)
        {
            ICursor<dynamic> result = adb.CreateStatement<dynamic>(jqd.FullQuery, null);
            return GetQueryResultAsDataTree(result, jqd.CollName);
        }

        #region Utility methods
        /// <summary>
        /// Drops null results; an empty result gives a new empty DataTableEx rather than resultdt.
        /// </summary>
        private DataTable GetQueryResultAsDatTable(ICursor<dynamic> result, DataTable resultdt, string tableName)
        {
            var jlist = new List<dynamic>();

            foreach (var jo in result.AsEnumerable())
            {
                if (jo != null)
                {
                    jlist.Add(jo);
                }
            }

            if (jlist.Count == 0)
            {
                return new DataTableEx();
            }

            // The first item decides the conversion: a scalar result such as a count is a boxed
            // value type and goes to ValueTypeToDataTable, while documents go to
            // JObjectToDataTable.
            if (jlist[0].GetType().IsValueType)
                return DbUtil.ValueTypeToDataTable(jlist, resultdt, tableName);
            return DbUtil.JObjectToDataTable(jlist, resultdt, tableName);
        }

        /// <summary>
        /// Collects the non-null results as tree items under the given table name.
        /// </summary>
        private DataTree GetQueryResultAsDataTree(ICursor<dynamic> result, string tableName)
        {
            var qar = new DataTree();

            foreach (var jo in result.AsEnumerable())
            {
                if (jo != null)
                {
                    qar.Items.Add(jo);
                }
            }

            qar.TableName = tableName;
            return qar;
        }
        #endregion
        #region Schema Search

        /// <summary>
        /// COLLECT WITH COUNT yields a single number, so the first item is parsed and returned; an
        /// empty result gives 0.
        /// </summary>
        public override long GetRowCountAsLong(string tableName)
        {
            tableName = FullQualifiedName("", tableName);
            string sq = "FOR doc IN " + tableName + " COLLECT WITH COUNT INTO length RETURN length";
            IEnumerable<dynamic> result = adb.CreateStatement<dynamic>(sq, null).AsEnumerable();
            foreach (dynamic v in result)
            {
                return long.Parse(v.ToString());

            }
            return 0;
        }



        #endregion


        #region Cmd and API

        /// <summary>
        /// Builds the query from tableName alone; schema, dbo and useCheckedColumns do not change
        /// the text.
        /// </summary>
        public override string GetSelectCmd(string schema, string tableName, DbObject dbo, bool useCheckedColumns)
        {
            return "FOR doc IN " + tableName + " RETURN doc";
        }

        /// <summary>
        /// A case-sensitive text replace: with offset 20 and count 10, "FOR u IN c RETURN u"
        /// becomes "FOR u IN c LIMIT 20,10 RETURN u".
        /// </summary>
        public override string GetSelectCmd(string sqlCmd, int offset, int count)
        {
            string limit = string.Format("LIMIT {0},{1}", offset, count);
            return sqlCmd.Replace("RETURN", limit + " RETURN");
        }

        /// <summary>
        /// Graphs are listed from the server and added as DbGraph objects; collections are reloaded
        /// through LoadCollections; other object types add nothing.
        /// </summary>
        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer parentdbo)
        {
            var dbobjs = CurrentDatabase[dboType];
            if (dboType == DbObjectType.Graph)
            {
                var graphs = adb.ListGraphs();
                foreach (GraphIdentifierResult graph in graphs)
                {
                    var dbocoll = new DbGraph(graph.Key, this);
                    dbobjs.Add(dbocoll);
                    dbocoll.PropertiesData = graph;
                }
            }
            else if (dboType == DbObjectType.Collection)
            {
                LoadCollections(parentdbo as DBase);
            }
        }
        /// <summary>
        /// Categories shown at server level: databases and graphs.
        /// </summary>
        public override List<DbObjectCategory> GetServerObjects()
        {
            List<DbObjectCategory> dboList = new List<DbObjectCategory>() {
            new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16),
            new DbObjectCategory("Graphs", DbObjectType.Graph, ImageLib.DatasourceList16)};
            return dboList;
        }

        /// <summary>
        /// Collections are the only category offered for backup.
        /// </summary>
        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            List<DbObjectCategory> dboList = new List<DbObjectCategory>() {
            new DbObjectCategory("Collections", DbObjectType.Collection, ImageLib.DatasourceList16)
            };
            return dboList;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            List<DbObjectCategory> dboList = new List<DbObjectCategory>() {
            new DbObjectCategory("Collections", DbObjectType.Collection, ImageLib.DatasourceList16)
            };
            return dboList;
        }

        public override DbObjectType GetDataObjectType()
        {
            return DbObjectType.Collection;
        }

        public override List<DbObjectType> GetDataSchemaObjects()
        {
            return new List<DbObjectType>() { DbObjectType.Collection };
        }

        /// <summary>
        /// The sample quotes the collection name with backticks, matching QuoteObjectName.
        /// </summary>
        public override string GetSampleQuery()
        {
            string sample = "--Sample AQL Query" + Environment.NewLine +
                   "FOR col IN `City` FILTER col.Name =='Afyon' " + Environment.NewLine +
                   "RETURN col";

            return sample;
        }

        public override string GetJQLSampleQuery()
        {
            string sample = "--Sample AQL Query" + Environment.NewLine +
                   "FOR ccc IN `City` FILTER ccc.Name =='Afyon' " + Environment.NewLine +
                   "RETURN ccc";

            return sample;
        }
        #endregion
    }
}
