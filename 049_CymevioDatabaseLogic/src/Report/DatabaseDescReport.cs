/*
 * Builds the linked DataSet behind the database description report and its narrower subclasses,
 * which differ only in the ObjectsToReport value they pass to GetDataSet. GetDataSet lays out
 * Database, Column, TIndex and Trigger tables, and ties each child table's Oid to Database.Id
 * through DataRelations. It then walks the provider's current database. Every table gets a
 * Database row, and its columns, indexes and triggers are added when the mode asks for them.
 * Views, procedures and a separate Relation table are added only in their own modes, so All never
 * includes views or procedures.
 */
using System;
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;
using System.Data.Common;

namespace Cymevio.Database.Logic.Report
{
    public class DatabaseDescReport : ReportData
    {
        
        #region enum ObjectsToReport
        /// <summary>
        /// Selects what GetDataSet fills. All covers tables, columns, indexes, triggers and
        /// relations. Users has no branch of its own, so it yields only the table rows that every
        /// mode produces.
        /// </summary>
        public enum ObjectsToReport
        {
            Tables,
            Views,
            Procedures,
            Indexes,
            Triggers,
            Columns,
            Users,
            Relations,
            All
        };
        #endregion

        #region constructor
        /// <summary>
        /// Subclass constructors run after this one, so a subclass that sets no ReportFileName
        /// keeps DatabaseDescription.mrt.
        /// </summary>
        public DatabaseDescReport()
        {
            ReportName = "Database Description Report";
            Description = "Reports database tables, columns, indexes and triggers.";
            ReportFileName = "DatabaseDescription.mrt";
        }
        #endregion

        #region GetReportDataSet
        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            return GetDataSet(provider, ObjectsToReport.All);
        }
        #endregion

        #region GetDataSet
        /// <summary>
        /// A new DataSet is built on each call and nothing is cached, so every call runs the
        /// provider's load methods again.
        /// </summary>
        public DataSet GetDataSet(DatabaseProvider provider, DatabaseDescReport.ObjectsToReport objToReport)
        {
            // Declare Vars
            DataSet ds = new DataSet("DatabaseReport");
            // With the relations added below, each Database Id must be unique and each child Oid
            // must match an existing Database Id, or Rows.Add throws; the running counters keep
            // both true.
            ds.EnforceConstraints = true;
            int id = 0;

            // Setup Tables 
            // Setup Database Table

            DataTable databaseTable = new DataTable("Database");
            databaseTable.Columns.Add("Id", typeof(Int32));
            databaseTable.Columns.Add("Name", typeof(string));
            databaseTable.Columns.Add("Type", typeof(string));
            databaseTable.Columns.Add("Schema", typeof(string));
            databaseTable.Columns.Add("Catalog", typeof(string));
            databaseTable.Columns.Add("Definition", typeof(string));
            // CreationTime is never written, so it stays DBNull on every row.
            databaseTable.Columns.Add("CreationTime", typeof(string));
            // Print is true on table rows only in All and Tables modes, false on table rows
            // otherwise, and never set, so DBNull, on view and procedure rows.
            databaseTable.Columns.Add("Print", typeof(Boolean));
            ds.Tables.Add(databaseTable);

            //Setup Table Table

            DataTable tableTable = new DataTable("Column");
            tableTable.Columns.Add("Id", typeof(Int32));
            tableTable.Columns.Add("ColumnName", typeof(string));
            tableTable.Columns.Add("ColumnType", typeof(string));
            tableTable.Columns.Add("IsPrimaryKey", typeof(string));
            tableTable.Columns.Add("IsForeignKey", typeof(string));
            tableTable.Columns.Add("AllowDBNull", typeof(string));
            tableTable.Columns.Add("DefaultValue", typeof(string));
            // Oid holds the Id of the owning Database row, and TIndex and Trigger use the same
            // link.
            tableTable.Columns.Add("Oid", typeof(Int32));
            ds.Tables.Add(tableTable);

            // Setup Index Table

            DataTable indexTable = new DataTable("TIndex");
            indexTable.Columns.Add("Id", typeof(Int32));
            indexTable.Columns.Add("IndexName", typeof(string));
            indexTable.Columns.Add("ColumnsAsString", typeof(string));
            indexTable.Columns.Add("UniqueIndex", typeof(string));
            indexTable.Columns.Add("PrimaryKey", typeof(string));
            indexTable.Columns.Add("Clustered", typeof(string));
            indexTable.Columns.Add("Oid", typeof(Int32));
            ds.Tables.Add(indexTable);

            // Setup Trigger Table
            DataTable triggerTable = new DataTable("Trigger");
            triggerTable.Columns.Add("Id", typeof(Int32));
            triggerTable.Columns.Add("TriggerName", typeof(string));
            triggerTable.Columns.Add("Definition", typeof(string));
            triggerTable.Columns.Add("Event", typeof(string));
            triggerTable.Columns.Add("Statement", typeof(string));
            triggerTable.Columns.Add("Timing", typeof(string));
            triggerTable.Columns.Add("Oid", typeof(Int32));
            ds.Tables.Add(triggerTable);

            // Setup relations

            // Column to table
            DataRelation relColumn = new DataRelation("RelColumnToTable", databaseTable.Columns["Id"], tableTable.Columns["Oid"]);
            // Each DataRelation also adds a unique constraint on Database.Id and a foreign key on
            // the child Oid, which EnforceConstraints checks on every insert.
            ds.Relations.Add(relColumn);

            // Index to Table
            DataRelation relIndex = new DataRelation("RelIndexToTable", databaseTable.Columns["Id"], indexTable.Columns["Oid"]);
            ds.Relations.Add(relIndex);

            // Trigger to Table
            DataRelation relTrigger = new DataRelation("RelTriggerToTable", databaseTable.Columns["Id"], triggerTable.Columns["Oid"]);
            ds.Relations.Add(relTrigger);

            id = 0;
            // Populate Database Table
            var oid = 0;
            // id numbers Database rows across tables, views and procedures, while oid, iid and xid
            // number column, index and trigger rows across all tables, so child Ids are unique
            // within their own table rather than per parent.
            var xid = 0;
            var iid = 0;          
            DataRow dr;
            // Runs in every mode. Example in Columns mode: tables A and B with 3 and 2 columns
            // give Database Ids 1 and 2, and Column rows 1 to 5 with Oid 1,1,1,2,2.
            foreach (DbTable a in provider.CurrentDatabase[DbObjectType.Table])
            {
                id++;
                dr = databaseTable.NewRow();
                dr[0] = id;
                dr[1] = a.Name;
                dr[2] = "TABLE";
                dr[3] = a.Schema;
                dr[4] = a.Catalog;
                dr[5] = a.Definition;
                dr[7] = objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Tables;
                databaseTable.Rows.Add(dr);

                // A load failure is swallowed. The table's row is already added, and its Columns
                // are read as the table object already holds them.
                try
                {
                    a.LoadDbTable(false);
                }
                catch (Exception)
                {
                }

                // Populate Columns Table
                if (objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Columns)
                {
                    foreach (DbColumn c in a.Columns)
                    {
                        // Incrementing before use makes the Ids start at 1.
                        oid++;
                        DataRow newDR = tableTable.NewRow();
                        newDR[0] = oid;
                        newDR[1] = c.Name;
                        newDR[2] = c.ColumnTypeName;
                        newDR[3] = c.IsPrimaryKey;
                        newDR[4] = c.IsForeignKey;
                        newDR[5] = c.AllowDBNull;
                        newDR[6] = c.DefaultValue;
                        newDR[7] = id;
                        // SetParentRow sets Oid from dr's Id, the same value written just above.
                        newDR.SetParentRow(dr, relColumn);
                        tableTable.Rows.Add(newDR);
                    }
                }

                // Populate Index Table
                if (objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Indexes)
                {                    
                    // Unlike the table load above, index loading is not guarded, so an exception
                    // here ends the whole call.
                    a.LoadIndexList();
                    foreach (DbIndex i in a.Indexes)
                    {
                        iid++;
                        DataRow newDR = indexTable.NewRow();
                        newDR[0] = iid;
                        newDR[1] = i.Name;     
                        // Only the name and owner are filled; ColumnsAsString, UniqueIndex,
                        // PrimaryKey and Clustered stay DBNull.
                        newDR[6] = id;
                        newDR.SetParentRow(dr, relIndex);
                        indexTable.Rows.Add(newDR);
                    }
                }

                // Populate Trigger Table
                if (objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Triggers)
                {                    
                    // The provider is asked for this table's triggers before a.Triggers is read;
                    // Definition, Event, Statement and Timing stay DBNull.
                    provider.GetDbObjects(DbObjectType.Trigger, a, false);
                    foreach (DbTrigger t in a.Triggers)
                    {
                        xid++;
                        DataRow newDR = triggerTable.NewRow();
                        newDR[0] = xid;
                        newDR[1] = t.Name;
                        newDR[6] = id;
                        newDR.SetParentRow(dr, relTrigger);
                        triggerTable.Rows.Add(newDR);
                    }
                }
            }

            // Populate View Table        
            if (objToReport == ObjectsToReport.Views)
            {
                // Populate Database Table
                foreach (DbView v in provider.CurrentDatabase[DbObjectType.View])
                {
                    // View Ids continue after the table Ids: with 3 tables, the views get 4, 5 and
                    // onward.
                    id++;
                    dr = databaseTable.NewRow();
                    dr[0] = id;
                    dr[1] = v.Name;
                    dr[2] = "VIEW";
                    dr[3] = v.Schema;
                    dr[4] = v.Catalog;
                    dr[5] = v.Definition;
                    databaseTable.Rows.Add(dr);

                    v.LoadViewColumns();
                }
            }

            if (objToReport == ObjectsToReport.Procedures)
            {
                foreach (DbProcedure a in provider.CurrentDatabase[DbObjectType.Procedure])
                {
                    // Procedure Ids likewise continue after the table Ids, and only name, schema,
                    // catalog and definition are filled.
                    id++;
                    dr = databaseTable.NewRow();
                    dr[0] = id;
                    dr[1] = a.Name;
                    dr[2] = "PROCEDURE";
                    dr[3] = a.Schema;
                    dr[4] = a.Catalog;
                    dr[5] = a.Definition;
                    databaseTable.Rows.Add(dr);
                }
            }

            // The Relation table exists only in All and Relations modes, and no DataRelation ties
            // it to Database.
            if (objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Relations)
            {
                // Populate Relations
                var relationsTable = new DataTable("Relation");
                relationsTable.Columns.Add("Id", typeof(Int32));
                relationsTable.Columns.Add("ParentTable", typeof(string));
                relationsTable.Columns.Add("ParentKey", typeof(string));
                relationsTable.Columns.Add("ChildTable", typeof(string));
                relationsTable.Columns.Add("ChildKey", typeof(string));
                ds.Tables.Add(relationsTable);

                // Relations are loaded through the provider before they are read back from the
                // current database's Relation objects.
                provider.LoadRelations(false);
              

                foreach (DbObject dbo in provider.CurrentDatabase[DbObjectType.Relation])
                {
                    // Every object listed under Relation must be a RelationData, or the cast
                    // throws.
                    var r = (RelationData)dbo;
                    dr = relationsTable.NewRow();
                    dr[0] = id;
                    dr[1] = r.ParentTable;
                    dr[2] = r.ParentColumn.Name;
                    dr[3] = r.ChildTable;
                    dr[4] = r.ChildColumn.Name;
                    relationsTable.Rows.Add(dr);
                }
            }
            // Tables come back in the order Database, Column, TIndex, Trigger and, when built,
            // Relation.
            return ds;
        }
        #endregion
    }
}
