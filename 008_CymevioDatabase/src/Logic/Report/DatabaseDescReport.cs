/*
 * Turns the current database's metadata into a DataSet for report layouts. GetDataSet builds seven
 * tables and three relations that tie Column, TIndex and Trigger rows to their Database row
 * through Oid. It then fills only the sections that the ObjectsToReport filter selects, and adds a
 * Relation table only for Relations or All. GetReportDataSet asks for everything, while the
 * single-section subclasses call GetDataSet with one filter value. Tables are walked first because
 * child rows can only be collected inside that loop. Views, procedures, functions and relations
 * follow, and the provider loads objects before some of these sections read them.
 */
using System;
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report {
    public class DatabaseDescReport : ReportData {
        /// <summary>
        /// Filter for GetDataSet: each value turns on the matching section, and All passes every
        /// condition in the method.
        /// </summary>
        public enum ObjectsToReport {
            Tables,
            Views,
            Procedures,
            Functions,
            Indexes,
            Triggers,
            Columns,
            Users,
            Relations,
            All
        }

        /// <summary>
        /// Subclasses run this constructor first, then overwrite the name and description and,
        /// where they set one, ReportFileName; a subclass that sets no ReportFileName keeps
        /// DatabaseDescription.mrt.
        /// </summary>
        public DatabaseDescReport() {
            ReportName = "Database Description Report";
            Description = "Reports database tables, columns, indexes and triggers.";
            ReportFileName = "DatabaseDescription.mrt";
        }

        /// <summary>
        /// Returns database description data.
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            // hintobj is ignored; the All filter fills every section, including the Relation
            // table.
            return GetDataSet(provider, ObjectsToReport.All);
        }

        /// <summary>
        /// Gets report dataset
        /// </summary>
        public DataSet GetDataSet(DatabaseProvider provider, ObjectsToReport objToReport) {
            // EnforceConstraints keeps the constraints created by the three relations below active
            // while rows are added, so a child row whose Oid has no matching Database row throws
            // instead of being stored.
            var ds = new DataSet("DatabaseReport") {EnforceConstraints = true};
            var dtDatabase = new DataTable("Database");
            dtDatabase.Columns.Add("Id", typeof(int));
            dtDatabase.Columns.Add("Name", typeof(string));
            dtDatabase.Columns.Add("Type", typeof(string));
            dtDatabase.Columns.Add("Schema", typeof(string));
            dtDatabase.Columns.Add("Catalog", typeof(string));
            dtDatabase.Columns.Add("Definition", typeof(string));
            dtDatabase.Columns.Add("CreationTime", typeof(string));
            dtDatabase.Columns.Add("Print", typeof(bool));
            ds.Tables.Add(dtDatabase);

            var dtColumn = new DataTable("Column");
            dtColumn.Columns.Add("Id", typeof(int));
            dtColumn.Columns.Add("ColumnName", typeof(string));
            dtColumn.Columns.Add("ColumnType", typeof(string));
            dtColumn.Columns.Add("IsPrimaryKey", typeof(string));
            dtColumn.Columns.Add("IsForeignKey", typeof(string));
            dtColumn.Columns.Add("AllowDBNull", typeof(string));
            dtColumn.Columns.Add("DefaultValue", typeof(string));
            dtColumn.Columns.Add("Oid", typeof(int));
            ds.Tables.Add(dtColumn);

            var dtTIndex = new DataTable("TIndex");
            dtTIndex.Columns.Add("Id", typeof(int));
            dtTIndex.Columns.Add("IndexName", typeof(string));
            dtTIndex.Columns.Add("ColumnsAsString", typeof(string));
            dtTIndex.Columns.Add("UniqueIndex", typeof(string));
            dtTIndex.Columns.Add("PrimaryKey", typeof(string));
            dtTIndex.Columns.Add("Clustered", typeof(string));
            dtTIndex.Columns.Add("Oid", typeof(int));
            ds.Tables.Add(dtTIndex);

            var dtTrigger = new DataTable("Trigger");
            dtTrigger.Columns.Add("Id", typeof(int));
            dtTrigger.Columns.Add("TriggerName", typeof(string));
            dtTrigger.Columns.Add("Definition", typeof(string));
            dtTrigger.Columns.Add("Event", typeof(string));
            dtTrigger.Columns.Add("Statement", typeof(string));
            dtTrigger.Columns.Add("Timing", typeof(string));
            dtTrigger.Columns.Add("Oid", typeof(int));
            ds.Tables.Add(dtTrigger);

            var dtView = new DataTable("View");
            dtView.Columns.Add("Id", typeof(int));
            dtView.Columns.Add("Name", typeof(string));
            dtView.Columns.Add("Schema", typeof(string));
            dtView.Columns.Add("Catalog", typeof(string));
            dtView.Columns.Add("Definition", typeof(string));
            ds.Tables.Add(dtView);

            var dtProcedure = new DataTable("Procedure");
            dtProcedure.Columns.Add("Id", typeof(int));
            dtProcedure.Columns.Add("Name", typeof(string));
            dtProcedure.Columns.Add("Schema", typeof(string));
            dtProcedure.Columns.Add("Catalog", typeof(string));
            dtProcedure.Columns.Add("Definition", typeof(string));
            ds.Tables.Add(dtProcedure);

            var dtFunction = new DataTable("Function");
            dtFunction.Columns.Add("Id", typeof(int));
            dtFunction.Columns.Add("Name", typeof(string));
            dtFunction.Columns.Add("Schema", typeof(string));
            dtFunction.Columns.Add("Catalog", typeof(string));
            dtFunction.Columns.Add("Definition", typeof(string));
            ds.Tables.Add(dtFunction);

            // A DataRelation built from two columns also creates a unique constraint on
            // Database.Id and a foreign key on the child Oid, which is why each table row must be
            // added before its children.
            var relColumnTable = new DataRelation("RelColumnToTable", (dtDatabase.Columns["Id"]), (dtColumn.Columns["Oid"]));
            ds.Relations.Add(relColumnTable);

            var relTIndexTable = new DataRelation("RelIndexToTable", (dtDatabase.Columns["Id"]), (dtTIndex.Columns["Oid"]));
            ds.Relations.Add(relTIndexTable);

            var relTriggerTable = new DataRelation("RelTriggerToTable", (dtDatabase.Columns["Id"]), (dtTrigger.Columns["Oid"]));
            ds.Relations.Add(relTriggerTable);

            // The counters give 1-based Ids and are never reset between tables: two tables with
            // three and two columns get Ids 1 and 2, and their columns get Ids 1 to 3 (Oid 1) and
            // 4 to 5 (Oid 2).
            var tablecount = 0;
            var colcount = 0;
            var indexcount = 0;
            var triggercount = 0;
            DataRow drTable;

            // Child rows are only gathered inside this loop, so it also runs for a filter of
            // Columns, Indexes or Triggers; their table rows then have Print false.
            if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Tables || objToReport == ObjectsToReport.Columns || objToReport == ObjectsToReport.Indexes || objToReport == ObjectsToReport.Triggers) {
                // The explicit DbTable type makes foreach cast each element, so an object of any
                // other type in the table list throws InvalidCastException.
                foreach(DbTable dtable in (provider.CurrentDatabase[DbObjectType.Table])) {
                    tablecount++;
                    drTable = dtDatabase.NewRow();
                    // The running count keeps Database.Id unique, as the relations' unique
                    // constraint requires.
                    drTable[0] = tablecount;
                    drTable[1] = dtable.Name;
                    drTable[2] = "TABLE";
                    drTable[3] = dtable.Schema;
                    drTable[4] = dtable.Catalog;
                    drTable[5] = dtable.Definition;
                    // True for All or Tables; false when only columns, indexes or triggers are asked for.
                    drTable[7] = ((objToReport == ObjectsToReport.All) || (objToReport == ObjectsToReport.Tables));
                    // The row is added before any child row so that the children's foreign keys
                    // find this Id.
                    dtDatabase.Rows.Add(drTable);
                    // Any exception raised while loading the table details is discarded, so a
                    // failing table still keeps its row, and the loops below read whatever its
                    // collections hold at that point.
                    try {
                        dtable.LoadDbTable(false);
                    }catch(Exception) {
                    }
                    if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Columns) {
                        foreach(DbColumn col in (dtable.Columns)) {
                            colcount++;
                            var drColumn = dtColumn.NewRow();
                            drColumn[0] = colcount;
                            drColumn[1] = col.Name;
                            drColumn[2] = col.ColumnTypeName;
                            drColumn["IsPrimaryKey"] = col.IsPrimaryKey;
                            drColumn["IsForeignKey"] = col.IsForeignKey;
                            drColumn["AllowDBNull"] = col.AllowDBNull;
                            drColumn["DefaultValue"] = col.DefaultValue;
                            // Oid is set to the current table's Id, and SetParentRow then copies
                            // the same parent key through the relation, so both writes agree.
                            drColumn["Oid"] = tablecount;
                            drColumn.SetParentRow(drTable, relColumnTable);
                            dtColumn.Rows.Add(drColumn);
                        }
                    }
                    if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Indexes) {
                        // The table's index list is loaded before Indexes is enumerated.
                        dtable.LoadIndexList();
                        foreach(DbIndex index in (dtable.Indexes)) {
                            indexcount++;
                            var drTIndex = dtTIndex.NewRow();
                            drTIndex[0] = indexcount;
                            drTIndex[1] = index.Name;
                            drTIndex["Oid"] = tablecount;
                            drTIndex.SetParentRow(drTable, relTIndexTable);
                            dtTIndex.Rows.Add(drTIndex);
                        }
                    }
                    if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Triggers) {
                        // The provider is asked for this table's triggers before dtable.Triggers
                        // is read.
                        provider.GetDbObjects(DbObjectType.Trigger, dtable, false);
                        foreach(DbTrigger trg in (dtable.Triggers)) {
                            triggercount++;
                            var drTrigger = dtTrigger.NewRow();
                            drTrigger[0] = triggercount;
                            drTrigger[1] = trg.Name;
                            drTrigger["Oid"] = tablecount;
                            drTrigger.SetParentRow(drTable, relTriggerTable);
                            dtTrigger.Rows.Add(drTrigger);
                        }
                    }
                }
            }
            // Views, procedures and functions have no parent relation, so their rows stand alone,
            // each with its own 1-based counter.
            var viewcount = 0;
            if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Views) {
                // The view list for the current database is requested from the provider before it
                // is enumerated; procedures and functions are read with no such call.
                provider.GetDbObjects(DbObjectType.View, provider.CurrentDatabase, false);
                foreach(DbView view in provider.CurrentDatabase[DbObjectType.View]) {
                    viewcount++;
                    var drView = dtView.NewRow();
                    drView[0] = viewcount;
                    drView[1] = view.Name;
                    drView[2] = "VIEW";
                    drView["Schema"] = view.Schema;
                    drView["Catalog"] = view.Catalog;
                    drView["Definition"] = view.Definition;
                    dtView.Rows.Add(drView);
                    view.LoadViewColumns();
                }
            }

            var proccount = 0;
            if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Procedures) {
                foreach(DbProcedure proc in (provider.CurrentDatabase[DbObjectType.StoredProcedure])) {
                    proccount++;
                    var drProc = dtProcedure.NewRow();
                    drProc[0] = proccount;
                    drProc[1] = proc.Name;
                    drProc[2] = "PROCEDURE";
                    drProc["Schema"] = proc.Schema;
                    drProc["Catalog"] = proc.Catalog;
                    drProc["Definition"] = proc.Definition;
                    dtProcedure.Rows.Add(drProc);
                }
            }

            var funccount = 0;
            if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Functions) {
                foreach(DbFunction func in (provider.CurrentDatabase[DbObjectType.Function])) {
                    funccount++;
                    var drFunc = dtFunction.NewRow();
                    drFunc[0] = funccount;
                    drFunc[1] = func.Name;
                    drFunc[2] = "FUNCTION";
                    drFunc["Schema"] = func.Schema;
                    drFunc["Catalog"] = func.Catalog;
                    drFunc["Definition"] = func.Definition;
                    dtFunction.Rows.Add(drFunc);
                }
            }
            // The Relation table exists only when this branch runs, so data sets for other filters
            // have no table of that name, and this table has no DataRelation or constraints.
            if(objToReport == ObjectsToReport.All || objToReport == ObjectsToReport.Relations) {
                var dtRelationNames = new DataTable("Relation");
                dtRelationNames.Columns.Add("Id", typeof(int));
                dtRelationNames.Columns.Add("ParentTable", typeof(string));
                dtRelationNames.Columns.Add("ParentKey", typeof(string));
                dtRelationNames.Columns.Add("ChildTable", typeof(string));
                dtRelationNames.Columns.Add("ChildKey", typeof(string));
                ds.Tables.Add(dtRelationNames);

                // Relations are loaded on the provider before the DbConstraint list is enumerated.
                // Each element is cast to RelationData, and its ParentColumn and ChildColumn must
                // be non-null so that Name can be read.
                provider.LoadRelations(false);
                foreach(RelationData rel in provider.CurrentDatabase[DbObjectType.DbConstraint]) {
                    var drRelData = dtRelationNames.NewRow();
                    drRelData[0] = tablecount;
                    drRelData[1] = rel.ParentTable;
                    drRelData[2] = rel.ParentColumn.Name;
                    drRelData[3] = rel.ChildTable;
                    drRelData[4] = rel.ChildColumn.Name;
                    dtRelationNames.Rows.Add(drRelData);
                }
            }
            return ds;
        }
    }
}
