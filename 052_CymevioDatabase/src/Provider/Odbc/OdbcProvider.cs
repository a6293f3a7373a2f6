/*
 * Reaches any ODBC driver through OdbcFactory, with SQL left unchanged. Parameters are positional
 * question marks, and queries are not paged. Tables, views, columns and procedures are read
 * through the base class's collection helpers. Functions and triggers are always empty.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider.Odbc
{
    /// <summary>
    /// Any engine reached through an ODBC driver (System.Data.Odbc). Its catalogue is read from the
    /// driver's metadata; the SQL dialect is unknown, so queries are not paged.
    /// </summary>
    public class OdbcProvider : DatabaseProvider
    {
        public OdbcProvider()
        {
            ProviderType = ProviderType.Odbc;
            SupportPaging = false;
            SupportExplainPlan = false;
            SupportProcedure = true;
            SupportTriggers = false;
        }

        protected override DbProviderFactory Factory => OdbcFactory.Instance;

        /// <summary>
        /// ODBC binds parameters by position, so every placeholder is "?" whatever its index, and
        /// values must be supplied in the order the markers appear.
        /// </summary>
        protected override string ParameterMarker(int index)
        {
            return "?";
        }

        /// <summary>
        /// The dialect is unknown, so start and count are ignored and the whole result is returned.
        /// </summary>
        public override string GetSelectCmd(string sqlCmd, int start, int count)
        {
            return sqlCmd;
        }

        internal override void LoadTableList(DBase dbdata)
        {
            // "TABLE" and "VIEW" select the object kind from the driver's metadata rows.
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
            // The definition is taken from the stored row only when the driver supplied a
            // VIEW_DEFINITION column. Otherwise, or when the view has no properties, it is an
            // empty string.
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
