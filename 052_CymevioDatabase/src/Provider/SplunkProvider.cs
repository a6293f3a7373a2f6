/*
 * Provides Splunk as a NoSqlProvider that is set up read-only, with JSON data, JQL queries and no
 * identifier quoting. The ExecuteQuery overloads defined here and ExecuteJQLQuery all end in
 * GetResult, which hands back a new empty DataTable. Connecting only builds a SplunkConnectionInfo
 * from the connection string, and its Init ignores that string, so the constructor defaults
 * remain. The object-browser methods return fixed category lists, and GetSelectCmd pages a query
 * by appending RETURN, LIMIT and offset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Cymevio.Database.Data.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Query;

namespace Cymevio.Database.Provider
{
    public class SplunkProvider : NoSqlProvider
    {
        /// <summary>
        /// Replaced by a fresh instance on each InternConnect; null until the first connect.
        /// </summary>
        private SplunkConnectionInfo cbci;

        public SplunkProvider()
        {
            // With SupportDataEdit false the provider is marked read-only for data editing; the
            // empty quote prefix and suffix leave identifiers unquoted.
            SupportDataEdit = false;
            ProviderType = ProviderType.Splunk;
            DataFormat = DataFormat.JSON;
            QueryLanguage = NQueryLanguage.Jql;
            QuotePrefix = "";
            QuoteSuffix = "";
        }

        internal override void InternConnect(string connstr)
        {
            cbci = new SplunkConnectionInfo();
            cbci.Init(connstr);
        }

        public override DataTable ExecuteJQLQuery(JsonQueryData jqdata)
        {
            // A null table makes GetResult create one; the empty table name and the null
            // parameters are dropped before GetResult is reached.
            return ExecuteQuery((DataTable)null, "", jqdata.FullQuery, null);
        }

        public override string ExecuteJQLInsert(string name, string jqlstr)
        {
            // Always throws, which matches SupportDataEdit being false.
            throw new Exception("Data insert is not supported");
        }

        public override DataTable ExecuteQuery(List<BaseQueryInfo> queryList, DataTable resultdt, string tabName, string cmd, DbParameter[] parameters)
        {
            // queryList is not passed on; only the table, name, command and parameters go to the
            // next overload.
            return ExecuteQuery(resultdt,tabName,cmd,parameters);
        }

        public override DataTable ExecuteQuery(DataTable table, string tabName, string cmd, DbParameter[] parameters)
        {
            // tabName and parameters stop here; only the table and the command reach
            // _ExecuteQuery.
            return _ExecuteQuery(table, cmd);
        }

        private DataTable _ExecuteQuery(DataTable resultdt, string cmd)
        {
            // GetResult contains no await, so it runs to the end synchronously and the task is
            // already complete when it is returned.
            var dtask = GetResult(resultdt, cmd);
            dtask.Wait(2000);
            // Reading Result blocks until the task finishes, so the 2000 ms Wait does not cap how
            // long this call takes.
            return dtask.Result;
        }

        private async Task<DataTable> GetResult(DataTable resultdt,string cmd)
        {
            // In every case a new DataTable is returned rather than resultdt, so callers always
            // get a table with no rows.
            if (resultdt == null)
                resultdt = new DataTable();

            return new DataTable();
        }

        public override int ExecuteNonQuery(string cmd)
        {
            return -1;
        }

        public override DataDocument LoadData(DbObject dbo, DataViewStyle dataStyle, string schema, string tableName, string sqlCmd, int start, int count)
        {
            // The DataDocument echoes the paging arguments and the query text. The Tabular style
            // fills DataTable through the DbObject overload of ExecuteQuery; every other style
            // fills DataTree.
            DataDocument ddoc = new DataDocument();
            ddoc.SupportsPaging = SupportPaging;
            ddoc.Query = sqlCmd;
            ddoc.Start = start;
            ddoc.Count = count;
            ddoc.Name = tableName;
            if (dataStyle == DataViewStyle.Tabular)
                ddoc.DataTable = ExecuteQuery(dbo, start, count);
            else
                ddoc.DataTree = ExecuteQueryAsDataTree(dbo, start, count);
            return ddoc;
        }

        public override string InsertJsonData(string json, string targetTable, ref long success, ref long error, int errorLimit)
        {
            return "";
        }

        public override void Disconnect()
        {
            base.Disconnect();
        }

        public override void LoadDatabaseList()
        {
            var jqdata = new JsonQueryData();
            jqdata.Query = "SHOW DATABASES";
        }

        public bool AddUser(DbUser ud)
        {
            try
            {
                // CloseConnection sits in finally, so it runs even when OpenConnection throws.
                OpenConnection();

                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool DropUser(DbUser ud)
        {
            try
            {
                return true;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool UpdateUser(DbUser ud)
        {
            try
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }


        public override List<DbObjectCategory> GetServerObjects()
        {
            // A single "Services" category of Database objects.
            List<DbObjectCategory> dbs = new List<DbObjectCategory> {
                new DbObjectCategory("Services",
                               DbObjectType.Database, ImageLib.DatasourceList16)
            };
            
            return dbs;
        }

        public override DbObjectType GetDataObjectType()
        {
            return DbObjectType.Table;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            // Three fixed categories: Apps, Indexes and Jobs.
            List<DbObjectCategory> tables = new List<DbObjectCategory>
            {
                new DbObjectCategory("Apps",
                    DbObjectType.Application, ImageLib.DatasourceList16),

                new DbObjectCategory("Indexes",
                    DbObjectType.Index, ImageLib.DatasourceList16),
                new DbObjectCategory("Jobs",
                    DbObjectType.Job, ImageLib.DatasourceList16),
            };
            return tables;
        }

        public override List<DbObjectType> GetDataSchemaObjects()
        {
            List<DbObjectType> tables = new List<DbObjectType>
            {
                DbObjectType.Node
            };
            return tables;
        }

        public override List<DbObjectCategory> GetBackupSchemaObjects()
        {
            // No backup categories are offered.
            List<DbObjectCategory> tables = new List<DbObjectCategory>();
            
            return tables;
        }


        internal override void _GetCustomDbObjects(DbObjectCategory dboCat, DbObjectType dboType, DbObjectContainer dboParent)
        {
            var items = CurrentDatabase[dboType];
        }

        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            // count goes to {2} after LIMIT and start goes to {1} after offset. Example: ("MATCH
            // (m)", 20, 50) gives "MATCH (m) RETURN m LIMIT 50 offset 20 " with a trailing space.
            return string.Format("{0} RETURN m LIMIT {2} offset {1} ", sqlCmd, start,count);
        }

        public override DataTable ExecuteQuery(string colName, string cmd, int start, int count)
        {
            // colName, not cmd, is passed to GetResult as the command text. Wait has no timeout,
            // but the task is already complete.
            var dataTask = GetResult(null,colName);
            dataTask.Wait();
            return dataTask.Result;
        }

        public override DataTree ExecuteQueryAsDataTree(DbObject dbo, int start, int count)
        {
            // dbo must be non-null, because its Name is read before anything else runs.
            var dataTask = _ExecuteQueryAsDataTree(dbo.Name, start, count);
            dataTask.Wait();
            return dataTask.Result;
        }

        private async Task<DataTree> _ExecuteQueryAsDataTree(string colName, int start, int count)
        {
            var cmd =  $"{colName}"; 

            return null;
        }


        public override string GetSampleQuery()
        {
            // The text has no braces, so string.Format returns it unchanged: a comment line
            // followed by a two-line query.
            string sample = string.Format("--Sample Query" + Environment.NewLine +
                           "MATCH (n:Product)  " + Environment.NewLine + "RETURN n LIMIT 1000");
            return sample;
        }

        public override string GetJQLSampleQuery()
        {
            string sample = string.Format("--Sample Query" + Environment.NewLine +
                                          "MATCH (n:Product) " + Environment.NewLine + "RETURN n LIMIT 1000");
            return sample;
        }
    }

    /// <summary>
    /// Supplies defaults for Url, Username, Password and Database from its constructor; these stay
    /// in place because Init does not read the connection string.
    /// </summary>
    public class SplunkConnectionInfo : DbConnectionString
    {
        public SplunkConnectionInfo()
        {
            Url = "https://127.0.0.1:8089";
            Password = "Test123#";
            Username = "Admin";
            Database = "splunk";
        }

        #region Properties

        public string Url { get; set; }
        #endregion
        public override string ToString()
        {
            // Returns the inherited ConnectionString, not Url.
            return ConnectionString;
        }

        /// <summary>
        /// conStr is ignored, so InternConnect leaves the constructor defaults in place.
        /// </summary>
        public override void Init(string conStr)
        {
        }
    }
}
