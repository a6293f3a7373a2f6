/*
 * Serves any OLE DB source through OleDbFactory, with positional "?" parameters and SQL that is
 * neither paged nor rewritten. Square brackets quote names. File-based derived providers call
 * InitDatabase to expose their file or folder as the only database. Tables, views, columns and
 * procedures come from the base class's collection helpers, and functions and triggers are always
 * empty.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.OleDb
{
    /// <summary>
    /// Any source reached through an OLE DB provider (System.Data.OleDb): Access, Excel, dBase,
    /// FoxPro, other servers. The catalogue is the provider's schema rowsets.
    /// </summary>
    public class OleDbProvider : DatabaseProvider
    {
        public OleDbProvider()
        {
            ProviderType = ProviderType.OleDb;
            QuotePrefix = "[";
            // Brackets quote names, so a name such as Order Details is sent as [Order Details].
            QuoteSuffix = "]";
            SupportPaging = false;
            SupportExplainPlan = false;
            SupportTriggers = false;
        }

        protected override DbProviderFactory Factory => OleDbFactory.Instance;

        protected override string ParameterMarker(int index)
        {
            // OLE DB binds by position, so the index is ignored and values must follow the order
            // of the markers.
            return "?";
        }

        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            // start and count are ignored, so the full result is returned.
            return sqlCmd;
        }

        /// <summary>
        /// A file source is one database, named after its file (Data Source).
        /// </summary>
        protected void InitDatabase()
        {
            // Trailing slashes are trimmed so that a folder source keeps its last segment as its
            // name. For example, "D:\dbf\" becomes "dbf" and "D:\db\Sales.mdb" becomes
            // "Sales.mdb".
            var source = new OleDbConnectionStringBuilder(ConnectionString).DataSource;
            var dbs = Host[DbObjectType.Database];
            dbs.Clear();
            CurrentDatabaseName = System.IO.Path.GetFileName(source.TrimEnd('\\', '/'));
            // The single entry replaces any earlier list, is marked as a system database and
            // becomes the current database.
            var db = new DBase(CurrentDatabaseName, this) { DatabasePath = source, IsSystemDatabase = true };
            dbs.Add(db);
            CurrentDatabase = db;
        }

        internal override void LoadTableList(DBase dbdata)
        {
            LoadObjectsFromCollection(DbObjectType.Table, "TABLE");
        }

        internal override void LoadViewList(DBase dbData, bool refresh)
        {
            LoadObjectsFromCollection(DbObjectType.View, "VIEW");
        }

        internal override void LoadTableColumns(DbTable dbo)
        {
            LoadColumnsFromCollection(dbo, dbo.Columns);
            dbo.IsRead = true;
        }

        internal override void LoadViewColumns(DbView dbo)
        {
            LoadColumnsFromCollection(dbo, dbo.Columns);
        }

        internal override void LoadProcedureList()
        {
            LoadProceduresFromCollection();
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

        internal override string GetViewDefinition(DbView viewData)
        {
            // The view definition comes from the stored schema row when it has a VIEW_DEFINITION
            // column; otherwise the result is empty.
            return viewData.Properties != null && viewData.Properties.Data.Table.Columns.Contains("VIEW_DEFINITION") ? viewData.Properties.Data["VIEW_DEFINITION"].ToString() : string.Empty;
        }

        public override List<DbObjectCategory> GetSchemaObjects()
        {
            return new List<DbObjectCategory>
            {
                new DbObjectCategory("Tables", DbObjectType.Table, ImageLib.Table16),
                new DbObjectCategory("Views", DbObjectType.View, ImageLib.View16),
                new DbObjectCategory("Procedures", DbObjectType.Procedure, ImageLib.Procedure16),
            };
        }
    }
}
