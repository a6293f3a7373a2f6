/*
 * Serves files, folders, REST, OData, SharePoint and web bridges through a data engine that
 * DbEngineFactory builds. InternConnect resolves the source and, for a project file, first copies
 * it to a temporary folder. It then opens the engine and keeps it in DataClient. Every catalogue
 * and schema call after that is answered by DataClient: tables and columns come from its
 * DataTables, while the lists of views, procedures, functions, triggers and relations are emptied.
 * Open and close do nothing, because the engine stays open from InternConnect onward.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Cymevio.Common.XmlClient;
using Cymevio.Data.Base;
using Cymevio.Database.Engine;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection.Db;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// A provider whose data comes from a data client (IDataClient) rather than an ADO.NET
    /// connection: files (XML, JSON, CSV), folders, object files, REST and web services. The
    /// client keeps the tables; queries go to it (through the base class).
    /// </summary>
    public class ObjectDataProvider : DatabaseProvider
    {
        public ObjectDataProvider()
        {
            ProviderType = ProviderType.ObjectProvider;
            IsFileBaseDatabase = true;
            SupportView = false;
            SupportProcedure = false;
            SupportTriggers = false;
            SupportIndexes = false;
            SupportRelations = false;
            SupportExplainPlan = false;
            // The data comes from files or services rather than a SQL engine. Views, procedures,
            // triggers, indexes, relations, plans and paging are therefore switched off.
            SupportPaging = false;
        }

        /// <summary>
        /// The kind of client the connection string is opened with.
        /// </summary>
        protected virtual DatabaseType ClientType
        {
            get
            {
                // Both REST provider types use the Rest engine. ObjectProvider and any type not
                // listed fall to the Object engine.
                switch (ProviderType)
                {
                    case ProviderType.FileSystem: return DatabaseType.FileSystem;
                    case ProviderType.WebDbBridge: return DatabaseType.WebDbBridge;
                    case ProviderType.WebDbProxy: return DatabaseType.HttpDbProxy;
                    case ProviderType.RESTService:
                    case ProviderType.REST_Service_Editable: return DatabaseType.Rest;
                    case ProviderType.OData: return DatabaseType.OData;
                    case ProviderType.SharePoint: return DatabaseType.SharePoint;
                    default: return DatabaseType.Object;
                }
            }
        }

        /// <summary>
        /// The open project's files by folder and name (the shell's project service). A connection
        /// string with a Folder names a file of the project ("Source=Data/Sales.xml;Database=Sales.xml;Folder=Data"):
        /// it is read from the project into a temp folder.
        /// </summary>
        public static Func<string, string, Stream> ProjectFiles;

        internal override void InternConnect(string connectionString)
        {
            // The steps run in a fixed order. The connection string is kept; then a relative
            // Source is made a full path; then the project copy may replace that path; and only
            // then is the engine opened on the final Source.
            ConnectionString = connectionString;
            var conn = new XmlConnectionInfo(connectionString);
            conn.Source = GetFullDbFilePath(conn.Source);
            var items = SqlUtil.SplitToTokens(connectionString);
            if (ProjectFiles != null && SqlUtil.GetValue("Folder", items).Length > 0)
            {
                // Each connect gets its own folder named with a 32-hex-digit GUID. For Folder=Data
                // and Database=Sales.xml the copy goes to <temp>/cymevio_<guid>/Sales.xml, so
                // files with the same name never collide.
                conn.Source = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N"), SqlUtil.GetValue("Database", items));
                Directory.CreateDirectory(Path.GetDirectoryName(conn.Source));
                using (var data = ProjectFiles(SqlUtil.GetValue("Folder", items), SqlUtil.GetValue("Database", items)))
                using (var file = File.Create(conn.Source))
                    data.CopyTo(file);
            }
            // DataClient is set only after Open returns. An Open that throws leaves the earlier
            // client and names untouched.
            var client = DbEngineFactory.GetDbEngine(conn, ClientType);
            client.Open(conn.ToString(), conn.Source);
            DataClient = client;
            CurrentDatabaseName = client.DatabaseName;
            DataSource = client.DataSource;
            ServerInfo = client.DataSourceProductName + " " + conn.Source;
        }

        /// <summary>
        /// The data engine was opened in InternConnect and stays open, so there is no per-operation
        /// connection to open or close.
        /// </summary>
        public override void OpenConnection()
        {
        }

        public override void CloseConnection()
        {
        }

        public override void LoadDatabaseList()
        {
            // The host's database list is rebuilt from the client's list, and each entry gets the
            // client's DataSource as its path.
            var dbs = Host[DbObjectType.Database];
            dbs.Clear();
            foreach (var name in DataClient.GetDatabaseList())
                dbs.Add(new DBase(name, this) { DatabasePath = DataClient.DataSource });
        }

        public override void ChangeDatabase(string dbName)
        {
            // The client is switched only when the name differs, so choosing the current database
            // again does not reload it. The base call runs in every case.
            if (dbName != CurrentDatabaseName)
                DataClient.ChangeDatabase(dbName);
            base.ChangeDatabase(dbName);
        }

        internal override void LoadTableList(DBase dbdata)
        {
            // Each row of the client's Tables schema becomes a table object that the client
            // creates from the row's Name column; the whole row is kept as the table's properties.
            var dbos = CurrentDatabase[DbObjectType.Table];
            dbos.Clear();
            foreach (DataRow row in DataClient.GetSchema(CollectionNames.Tables, null).Rows)
            {
                var table = DataClient.CreateDbTable(row["Name"].ToString(), this);
                table.Properties = new DynamicDataRowObject(row);
                dbos.AddItem(table);
            }
        }

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            // Object sources have no views, routines, triggers or relations, so each of these
            // lists is cleared and left empty.
            CurrentDatabase[DbObjectType.View].Clear();
        }

        internal override void LoadProcedureList()
        {
            CurrentDatabase[DbObjectType.Procedure].Clear();
        }

        protected override void LoadFunctionList()
        {
            CurrentDatabase[DbObjectType.Function].Clear();
        }

        protected override void LoadTriggerList()
        {
            CurrentDatabase[DbObjectType.Trigger].Clear();
        }

        internal override DbObjectCollection<DbObject> GetTriggers(DbTable tableData)
        {
            tableData.Triggers.Clear();
            return tableData.Triggers;
        }

        internal override void LoadIndexes(DbTable table)
        {
        }

        internal override void LoadRelations()
        {
            CurrentDatabase[DbObjectType.Relation].Clear();
        }

        internal override void LoadTableColumns(DbTable dbo)
        {
            // Columns come from the client's DataTable structure. A column's type name is the .NET
            // type name, for example "Int32", and it counts as a primary key when it is in the
            // table's PrimaryKey array. A null table leaves no columns, but the table is still
            // marked as read.
            dbo.Columns.Clear();
            var table = DataClient.GetDataTable(dbo.Name, null);
            if (table != null)
                foreach (DataColumn dc in table.Columns)
                    dbo.Columns.Add(new DbColumn(dbo)
                    {
                        Name = dc.ColumnName,
                        ColumnTypeName = dc.DataType.Name,
                        AllowDBNull = dc.AllowDBNull,
                        IsPrimaryKey = Array.IndexOf(table.PrimaryKey, dc) >= 0,
                    });
            dbo.IsRead = true;
        }

        public override DataTable GetSchema(string collectionName, string[] restrictions)
        {
            return DataClient.GetSchema(collectionName, restrictions);
        }

        public override DataTable GetTableSchema(string schema, string tableName)
        {
            // The schema argument is not used. Clone copies the columns and constraints without
            // any rows.
            return DataClient.GetDataTable(tableName, null).Clone();
        }

        public override string GetExplainCommand(string sqlCmd)
        {
            throw new NotSupportedException(ProviderType + " has no query plans.");
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            return new List<DbObjectCategory> { new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16) };
        }

        public override List<DbObjectCategory> GetServerObjects()
        {
            return new List<DbObjectCategory> { new DbObjectCategory("Databases", DbObjectType.Database, ImageLib.DatasourceList16) };
        }

        public override List<DbObjectType> GetDbObjectTypes()
        {
            return new List<DbObjectType> { DbObjectType.Table };
        }

        /// <summary>
        /// Writes the client's tables back to their source.
        /// </summary>
        public void Save()
        {
            // The write goes to the client, which holds every loaded table.
            DataClient.Save();
        }
    }
}
