using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Data.Trigger;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// The older object model (ServerData, TableData, ColumnData, ...) that some views still use,
    /// filled from the object tree.
    /// </summary>
    public abstract partial class DatabaseProvider
    {
        private ServerData server;

        /// <summary>
        /// Created on first access and then kept for the life of the provider, so every later call
        /// shares the same ServerData.
        /// </summary>
        public ServerData Server => server ?? (server = new ServerData(this));

        public List<DbBaseData> LoadTableList(bool refresh)
        {
            if (refresh)
                Server.CurrentDatabase.Refresh(DbObjectType.Table);
            return Server.CurrentDatabase.Tables.Cast<DbBaseData>().ToList();
        }

        public void LoadViewList(bool refresh)
        {
            if (refresh)
                Server.CurrentDatabase.Refresh(DbObjectType.View);
        }

        private DbTable ToDbTable(DbBaseData table)
        {
            var dbt = new DbTable(table.Schema, table.Name, this);
            dbt.LoadColumns(true);
            return dbt;
        }

        private static void CopyColumns(DbObjectCollection<DbObject> source, ColumnDataContainer target)
        {
            // Cleared first so that a reload replaces the columns instead of appending to them.
            target.Clear();
            foreach (DbColumn col in source.OfType<DbColumn>())
            {
                var cd = new ColumnData
                {
                    Name = col.Name,
                    ColumnTypeName = col.ColumnTypeName,
                    DefaultValue = col.DefaultValue ?? string.Empty,
                    NotNull = col.NotNull,
                    IsPrimaryKey = col.IsPrimaryKey,
                    AutoIncrement = col.AutoIncrement,
                };
                if (col.IsForeignKey)
                {
                    var info = col.ForeignKeyInfo;
                    int open = info.IndexOf('(');
                    // ForeignKeyInfo is read as "table(column)". The text before '(' is the parent
                    // table, and the text after it, with the trailing ')' removed, is the parent
                    // column. For example, "Orders(Id)" gives table "Orders" and column "Id". A
                    // value without '(' makes Substring(0, -1) throw.
                    cd.ParentColumn = new ColumnData { Name = info.Substring(open + 1).TrimEnd(')'), ParentTable = info.Substring(0, open) };
                    cd.ParentTable = cd.ParentColumn.ParentTable;
                }
                target.Add(cd);
            }
        }

        /// <summary>
        /// Reads the columns (and for a table its relations) of a table of the older model.
        /// </summary>
        public virtual void LoadTableData(DbBaseData table, bool refresh)
        {
            var td = table as TableData;
            // Anything that is not a TableData is ignored. Columns that are already loaded are
            // kept unless refresh is set.
            if (td == null || (!refresh && td.Columns.Items.Count > 0))
                return;
            // A new DbTable is built from schema and name on every load, so the object tree's
            // cached table is not reused.
            var dbt = ToDbTable(td);
            CopyColumns(dbt.Columns, td.Columns);
            // Relations are rebuilt from the columns just copied, with one per foreign-key column.
            // Clearing them first keeps repeated loads from adding duplicates.
            td.Relations.Clear();
            foreach (var cd in td.Columns.Items.Where(c => c.IsForeignKey))
                td.Relations.Add(new RelationData { ParentTable = cd.ParentTable, ParentColumn = cd.ParentColumn, ChildTable = td.Name, ChildColumn = cd });
            td.IsRead = true;
        }

        public void InitTableInfo(TableData table)
        {
            // Loads only if the table has no columns yet.
            LoadTableData(table, false);
        }

        public void UpdateTableInfo(TableData td)
        {
            // Always reloads columns and relations.
            LoadTableData(td, true);
        }

        public void LoadIndexList(TableData tableData)
        {
            var dbt = new DbTable(tableData.Schema, tableData.Name, this);
            LoadIndexes(dbt);
            // Cleared so the list holds exactly the indexes read in this call.
            tableData.Indexes.Clear();
            foreach (DbIndex index in dbt.Indexes.OfType<DbIndex>())
                tableData.Indexes.Add(new IndexData(index.Name) { Unique = index.Unique, PrimaryKey = index.PrimaryKey, TableName = tableData.Name, Columns = index.Columns });
        }

        public void LoadTriggerList(TableData tableData)
        {
            var dbt = new DbTable(tableData.Schema, tableData.Name, this);
            tableData.Triggers.Clear();
            foreach (DbTrigger trigger in GetTriggers(dbt).OfType<DbTrigger>())
                tableData.Triggers.Add(new TriggerData(trigger.Name) { TableName = tableData.Name, Definition = trigger.Definition });
        }

        public void LoadViewColumns(ViewData viewData)
        {
            var view = new DbView(viewData.Schema, viewData.Name, this);
            LoadViewColumns(view);
            CopyColumns(view.Columns, viewData.Columns);
        }

        public string GetTableDefinition(TableData table)
        {
            return GetTableDefinition(new DbTable(table.Schema, table.Name, this));
        }

        /// <summary>
        /// The constraints (keys, checks) of a table.
        /// </summary>
        public DataTable GetTableConstraints(TableData table)
        {
            return SelectObject("SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE $object", new DbTable(table.Schema, table.Name, this), "TABLE_SCHEMA", "TABLE_NAME");
        }

        public DataTable GetProcedurePrameters(ProcedureData procedure)
        {
            return GetPrametersAsTable(new DbProcedure(procedure.Schema, procedure.Name, this));
        }
    }
}
