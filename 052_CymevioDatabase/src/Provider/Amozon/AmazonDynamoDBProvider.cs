/*
 * Connects to Amazon DynamoDB through the shared provider base and turns DynamoDB items into
 * DataTable rows, while advertising that table editing, data editing and dropping are not offered.
 * InternConnect must run first, because it builds the client field that every table listing, scan,
 * query and insert uses. Reads come in three ways: LoadData runs one Scan, ExecuteQuery turns a
 * parsed select command into paged Query calls, and the JQL methods deserialize a QueryRequest
 * from JSON. Apart from the tree result, every read path funnels items through GetQueryResult,
 * which builds columns from the union of attribute names. Writes go through PutItem, with values
 * converted from BSON or from comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Query;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Cymevio.Database.Provider.Util;
using MongoDB.Bson.Serialization;
using MongoDB.Bson;
using Newtonsoft.Json;

/**
* Amazon .NET SDK https://aws.amazon.com/sdk-for-net/net/
**/
namespace Cymevio.Database.Provider.Amozon
{
    public class AmazonDynamoDBProvider : NoSqlProvider
    {

        /// <summary>
        /// Created by InternConnect and null until then, so any read or write before connecting
        /// fails.
        /// </summary>
        IAmazonDynamoDB client;

        /// <summary>
        /// Parsed connection settings; InternConnect takes the database name, credentials and
        /// region config from it.
        /// </summary>
        DynamoDBConnectionInfo rsci;

        /// <summary>
        /// One parser instance kept across calls; ExecuteJQLInsert re-initializes it on each call
        /// before reading Body and ObjectName.
        /// </summary>
        JqlInsert jqlInsert = new JqlInsert();

        public AmazonDynamoDBProvider()
            : base()
        {
            this.ProviderType = ProviderType.AmazonDynamoDB;
            this.SupportEditTable = false;
            this.DataFormat = DataFormat.DataTable;
            this.SupportDataEdit = false;
            this.SupportDropTable = false;
            this.QueryLanguage = Cymevio.Database.Provider.Query.NQueryLanguage.Jql;
        }

        /// <summary>
        /// Init applies the region before the client is constructed, so the config passed here
        /// already carries the chosen endpoint.
        /// </summary>
        internal override void InternConnect(string connectionString)
        {
            rsci = new DynamoDBConnectionInfo();
            rsci.Init(connectionString);
            this.CurrentDatabaseName = rsci.Database;
            client = new AmazonDynamoDBClient(rsci.AccessKeyId, rsci.SecretAccessKey, rsci.ConnStrBuilder);
        }

        /// <summary>
        /// DynamoDB has no database level, so a single node named "DynamoDB" is added and made
        /// current; the finally block closes the connection even if adding fails.
        /// </summary>
        public override void LoadDatabaseList()
        {
            DbObjectCollection<DbObject> lst = this.Host[DbObjectType.Database];
            try
            {
                this.OpenConnection();
                DBase serverdb = new DBase("DynamoDB", this);
                lst.Add(serverdb);
                this.CurrentDatabase = serverdb;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Fills the table collection of CurrentDatabase, not of the dbdata argument, and clears it
        /// first so that reloading does not duplicate entries.
        /// </summary>
        internal override void LoadTableList(DBase dbdata)
        {
            DbObjectCollection<DbObject> lstTables = this.CurrentDatabase[DbObjectType.Table];
            lstTables.Clear();
            foreach (string tableName in client.ListTables().TableNames)
            {
                DbTable tableData = new DbTable(tableName, this);
                lstTables.Add(tableData);
                // The table is added before it is described, so a failing DescribeTable still
                // leaves it listed, only without Tag and Properties, and the exception is
                // swallowed.
                try
                {
                    var rs = client.DescribeTable(new DescribeTableRequest() { TableName = tableName });
                    tableData.Tag = rs.Table;
                    // Flattens the single TableDescription into a one-row table so that row 0 can
                    // back the dynamic property object.
                    var dt = DbUtil.CreateDataTable<TableDescription>(new List<TableDescription>() { rs.Table });
                    tableData.Properties = new DynamicDataRowObject(dt.Rows[0]);

                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        ///  Load Table Data
        /// </summary>
        public override DataDocument LoadData(DbObject dbo, DataViewStyle dataViewStyle, String schema, String tableName, String sqlCmd, int start, int count)
        {
            DataDocument rt = new DataDocument();
            rt.SupportsPaging = this.SupportPaging;
            rt.Query = sqlCmd;
            rt.Start = start;
            rt.Count = count;
            rt.Name = tableName;
            rt.SupportsPaging = this.SupportPaging;
            // Without paging, the Scan limit becomes int.MaxValue; for example, a requested count
            // of 100 turns into no practical cap, though still within one Scan call.
            count = this.SupportPaging ? count : int.MaxValue;
            rt.Query = sqlCmd;
            DataTableEx resultdt = new DataTableEx();
            // The scan always starts at the beginning of the table; start is only recorded on the
            // document, and schema and sqlCmd do not shape the request.
            List<Dictionary<string, AttributeValue>> dct = client.Scan(new ScanRequest()
            {
                TableName = tableName,
                Limit = count
            }).Items;
            GetQueryResult(dct, resultdt, tableName);
            rt.DataTable = resultdt;
            // Replaced with the number of rows actually returned; for example, asking for 100 from
            // a 40-item table gives 40.
            rt.Count = resultdt.Rows.Count;
            return rt;
        }

        /// <summary>
        /// The incoming resultdt, queryList and parameters are not used; a fresh table named
        /// "Result" is filled, and the table name comes from the parsed command.
        /// </summary>
        public override DataTable ExecuteQuery(List<BaseQueryInfo> queryList, DataTable resultdt, string tabName, string cmd, DbParameter[] parameters)
        {
            DynamoDBSelectCommandParser parser = new DynamoDBSelectCommandParser();
            parser.Parse(cmd);
            resultdt = new DataTableEx("Result");


            Dictionary<string, AttributeValue> exstart2 = null;
            tabName = parser.TableName;
            // Pages through the results by feeding each LastEvaluatedKey back as ExclusiveStartKey
            // until it comes back null or empty, and appends every page to the same table.
            do
            {
                // A new request for each page keeps the ExpressionAttributeValues Add calls from
                // hitting keys already added on an earlier page.
                QueryRequest queryRequest = new QueryRequest(tabName);
                if (exstart2 != null)
                {
                    queryRequest.ExclusiveStartKey = exstart2;
                }
                int cntKey = 0;
                // Joins key conditions with AND, and each key name becomes its own placeholder.
                // For example, Id (Number "5") then Sort (String "a") gives "Id = :Id AND Sort
                // =:Sort" with :Id as N "5" and :Sort as S "a". A key type other than String or
                // Number leaves the value empty.
                foreach (var item in parser.KeyConditions)
                {
                    AttributeValue att = new AttributeValue();
                    if (item.KeyType.Equals("String", StringComparison.OrdinalIgnoreCase))
                    {
                        att.S = item.KeyValue;
                    }
                    else if (item.KeyType.Equals("Number", StringComparison.OrdinalIgnoreCase))
                    {
                        att.N = item.KeyValue;
                    }

                    if (cntKey > 0)
                    {
                        queryRequest.KeyConditionExpression += " AND " + item.KeyName + " =:" + item.KeyName;
                        queryRequest.ExpressionAttributeValues.Add(":" + item.KeyName, att);
                    }
                    else
                    {
                        queryRequest.KeyConditionExpression = item.KeyName + " = " + ":" + item.KeyName;
                        queryRequest.ExpressionAttributeValues.Add(":" + item.KeyName, att);
                    }
                    cntKey++;
                }
                // EXPRESSION
                if (!string.IsNullOrEmpty(parser.Projection))
                {
                    queryRequest.ProjectionExpression = parser.Projection;
                }
                // FILTER
                if (!string.IsNullOrEmpty(parser.Filter))
                {
                    queryRequest.FilterExpression = parser.Filter;
                }

                var rs = client.Query(queryRequest);
                GetQueryResult(rs.Items, resultdt, tabName);

                exstart2 = rs.LastEvaluatedKey;
            }
            while (exstart2 != null && exstart2.Count > 0);
            return resultdt;
        }

        /// <summary>
        /// Makes two passes over the items: the first collects the column schema across all items,
        /// since they can carry different attributes, and the second writes rows. Attributes an
        /// item lacks stay null in its row.
        /// </summary>
        DataTable GetQueryResult(List<Dictionary<string, AttributeValue>> items, DataTable resultdt, string tableName)
        {
            resultdt.BeginInit();
            foreach (Dictionary<string, AttributeValue> item in items)
            {
                foreach (string key in item.Keys)
                {
                    string ckey = key;
                    Type type = typeof(string);
                    // Numbers get string columns so their text is kept exactly; binary values go
                    // to a separate "<name>Binary" column of byte[]; lists, maps, sets and nulls
                    // fall back to string.
                    if (item[key].S != null)
                    {
                        type = typeof(string);
                    }
                    else if (item[key].N != null)
                    {
                        type = typeof(string);
                    }
                    else if (item[key].IsBOOLSet)
                    {
                        type = typeof(bool);
                    }
                    else if (item[key].B != null)
                    {
                        ckey = key + "Binary";
                        type = typeof(byte[]);
                    }
                    // Whichever item first brings an attribute name fixes the type of that column;
                    // later items with the same name reuse it.
                    if (!resultdt.Columns.Contains(ckey))
                    {
                        resultdt.Columns.Add(ckey, type);
                    }
                }
            }

            resultdt.EndInit();
            resultdt.BeginLoadData();
            foreach (Dictionary<string, AttributeValue> item in items)
            { 
                DataRow dr = resultdt.NewRow();
                // The row is added to the table before its fields are filled, within the
                // BeginLoadData/EndLoadData bracket.
                resultdt.Rows.Add(dr);
                foreach (string key in item.Keys)
                {
                    string ckey = key;
                    if (item[key].B != null)
                    {
                        ckey = key + "Binary";
                    }
                    // Checked in the order N, S, B, BOOL, NULL; anything else, such as a list or
                    // map attribute, is stored as the JSON text of the whole AttributeValue.
                    if (item[key].N != null)
                    {
                        dr[key] = item[key].N.ToString();
                    }
                    else if (item[key].S != null)
                    {
                        dr[key] = item[key].S.ToString();
                    }
                    else if (item[key].B != null)
                    {
                        dr[ckey] = item[key].B.ToArray();
                    }
                    else if (item[key].IsBOOLSet)
                    {
                        dr[key] = item[key].BOOL;
                    }
                    else if (item[key].NULL == true)
                    {
                        dr[key] = DBNull.Value;
                    }
                    else
                    {
                        dr[key] = JsonConvert.SerializeObject(item[key]);
                    }
                }
            }
            resultdt.EndLoadData();
            return resultdt;
        }

        /// <summary>
        /// MainQuery must be the JSON of a QueryRequest. One Query call is made, so only the first
        /// page is returned, and each item dictionary is added unconverted.
        /// </summary>
        public override DataTree ExecuteQueryAsDataTree(JsonQueryData jqdata)
        {
            var querydata = JsonConvert.DeserializeObject<Amazon.DynamoDBv2.Model.QueryRequest>(jqdata.MainQuery);
            Amazon.DynamoDBv2.Model.QueryResponse dynamoresult = client.Query(querydata);
            DataTree result = new DataTree(this);
            result.Items = new List<object>();
            foreach (Dictionary<string, AttributeValue> item in dynamoresult.Items)
            {
                result.Items.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Same single-page Query as the tree variant, but the items are converted through
        /// GetQueryResult into a table named after jqdata.Name.
        /// </summary>
        public override DataTable ExecuteJQLQuery(JsonQueryData jqdata)
        {
            var querydata = JsonConvert.DeserializeObject<Amazon.DynamoDBv2.Model.QueryRequest>(jqdata.MainQuery);
            List<Dictionary<string, AttributeValue>> dynamoresult=client.Query(querydata).Items;
            DataTableEx result = new DataTableEx(jqdata.Name);
            return GetQueryResult(dynamoresult, result, jqdata.Name);
        }

        #region Insert Data 
        /// <summary>
        /// SQL INSERT STATEMENT IS NOT SUPPORTED
        /// </summary>
        public string InsertDataTable(DataTable data, DbObject targetdbo, String targetTable, ref long success, ref long error, int errorLimit)
        {
            Dictionary<string, AttributeValue> key_ = new Dictionary<string, AttributeValue>();
            Dictionary<string, AttributeValueUpdate> attributes_ = new Dictionary<string, AttributeValueUpdate>();
            var res = client.UpdateItem(targetTable, key_, attributes_);
            return res.ToString();
        }

        /// <summary>
        /// Each top-level field of the BSON body is stored as a number, boolean or null attribute
        /// when it is one, otherwise as a string attribute built from its ToString text.
        /// </summary>
        public override string ExecuteJQLInsert(string name, string jqlstr)
        {
            // The table name comes from the argument and falls back to the JQL object name only
            // when it is exactly an empty string.
            string tabname = name;
            this.jqlInsert.Init(jqlstr);
            var document = BsonSerializer.Deserialize<BsonDocument>(this.jqlInsert.Body);
            Dictionary<string, AttributeValue> reqdata = new Dictionary<string, AttributeValue>();
            int cnt = 0;
            foreach (var item in document)
            {
                BsonValue itemvalue = document[item.Name];
                AttributeValue attvalue = new AttributeValue();
                if (itemvalue.IsNumeric) attvalue.N = itemvalue.ToString();
                else if (itemvalue.IsBoolean) attvalue.BOOL = itemvalue.AsBoolean;
                else if (itemvalue.IsBsonNull) attvalue.NULL = true;
                else attvalue.S = itemvalue.ToString();
                reqdata.Add(item.Name, attvalue);
                cnt++;
            };
            if (tabname == "") tabname = jqlInsert.ObjectName;
            // PutItem replaces any existing item that has the same primary key.
            client.PutItem(tabname, reqdata);
            return "Ok";
        }

        /// <summary>
        /// Pairs comma-split values with the headers by position and stores every value as a string
        /// attribute; for example, headers [Id, Name] with "1,Bob" gives Id S "1" and Name S "Bob".
        /// Fewer values than headers throws, and extra values are ignored.
        /// </summary>
        public void ExecuteSQLInsert(String targetTable, String[] fieldHeaders, string sqlInsertCmd)
        {
            string[] vals = sqlInsertCmd.Split(',');

            Dictionary<string, AttributeValue> reqdata = new Dictionary<string, AttributeValue>();
            int cnt = 0;
            foreach (string key in fieldHeaders)
            {
                reqdata.Add(key, new AttributeValue(vals[cnt]));
                cnt++;
            }
            client.PutItem(targetTable, reqdata);
        }
        #endregion


        #region Dbmeta data
        public override List<DbObjectCategory> GetServerObjects()
        {
            List<DbObjectCategory> lst = new List<DbObjectCategory>();
            lst.Add(new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16));
            return lst;
        }

        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            List<DbObjectCategory> lst = new List<DbObjectCategory>();
            lst.Add(new DbObjectCategory("Table", DbObjectType.Table, ImageLib.Table16));
            return lst;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            List<DbObjectCategory> lst = new List<DbObjectCategory>();
            lst.Add(new DbObjectCategory("Table", DbObjectType.Table, ImageLib.Table16));
            return lst;
        }

        /// <summary>
        /// Builds a query on table Test for key Id = 123 as a number and returns it as indented
        /// JSON, the same shape the JQL methods deserialize from MainQuery.
        /// </summary>
        public override string GetSampleQuery()
        {
            var request = new QueryRequest("Test");
            AttributeValue attribValue = new AttributeValue();
            attribValue.N = "123";
            request.KeyConditionExpression = "Id = :Id";
            request.ExpressionAttributeValues.Add(":Id", attribValue);
            return Newtonsoft.Json.JsonConvert.SerializeObject(request,Formatting.Indented);
        }

        /// <summary>
        /// Same request as GetSampleQuery, preceded by a comment line and wrapped as
        /// db.Test.Query(...);.
        /// </summary>
        public override string GetJQLSampleQuery()
        {
            string comment = "--Sample JQL Query" + Environment.NewLine;
            var request = new QueryRequest("Test");
            AttributeValue attribValue = new AttributeValue();
            attribValue.N = "123";
            request.KeyConditionExpression = "Id = :Id";
            request.ExpressionAttributeValues.Add(":Id", attribValue);
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(request, Formatting.Indented);
            return comment+$"db.Test.Query({data}); ";
        }

        /// <summary>
        /// Returns the sample request as an object rather than as serialized text.
        /// </summary>
        public override object GetJQLQueryObject()
        {
            var request = new QueryRequest("Test");
            AttributeValue attribValue = new AttributeValue();
            attribValue.N = "123";
            request.KeyConditionExpression = "Id = :Id";
            request.ExpressionAttributeValues.Add(":Id", attribValue);
            return request;
        }
        #endregion

    }
}
