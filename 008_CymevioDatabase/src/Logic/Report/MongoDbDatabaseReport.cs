/*
 * Builds the description data set for a Mongo database. A Database table holds one row per
 * collection, typed "Collection", and a TIndex table holds each collection's indexes. A JavaScript
 * table is also created, and relations link Database.Id to the Oid of both child tables.
 * Collection rows take 1-based Ids from tablecount, and each index row's Oid points back to its
 * collection. The MongoDbDatabaseDescription.mrt name maps by prefix to the matching layout
 * resource in the factory.
 */
using System;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Report {
    public class MongoDbDatabaseReport : ReportData {
        public MongoDbDatabaseReport() {
            ReportName = "Database Description Report";
            Description = "Reports database collections, indexes ";
            ReportFileName = "MongoDbDatabaseDescription.mrt";
        }

        /// <summary>
        /// Returns Mongo database description data.
        /// </summary>
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj) {
            return GetMongoDataSet(provider);
        }

        public DataSet GetMongoDataSet(DatabaseProvider provider) {
            // Constraints are enforced, and each relation below creates a unique key on
            // Database.Id and a foreign key on the child Oid, so a collection row must be added
            // before its index rows.
            var ds = new DataSet("DatabaseReport") { EnforceConstraints = true };
            var dtDatabase = new DataTable("Database");
            dtDatabase.Columns.Add("Id", typeof(int));
            dtDatabase.Columns.Add("Name", typeof(string));
            dtDatabase.Columns.Add("Type", typeof(string));
            dtDatabase.Columns.Add("NameSpace", typeof(string));
            dtDatabase.Columns.Add("PaddingFactor", typeof(string));
            dtDatabase.Columns.Add("NumExtents", typeof(string));
            dtDatabase.Columns.Add("Flags", typeof(string));
            dtDatabase.Columns.Add("Size", typeof(string));
            dtDatabase.Columns.Add("StorageSize", typeof(string));
            dtDatabase.Columns.Add("TotalIndexSize", typeof(string));
            ds.Tables.Add(dtDatabase);

            var dtTIndex = new DataTable("TIndex");
            dtTIndex.Columns.Add("Id", typeof(int));
            dtTIndex.Columns.Add("IndexName", typeof(string));
            dtTIndex.Columns.Add("NameSpace", typeof(string));
            dtTIndex.Columns.Add("ColumnsAsString", typeof(string));
            dtTIndex.Columns.Add("Clustered", typeof(string));
            dtTIndex.Columns.Add("IsRead", typeof(string));
            dtTIndex.Columns.Add("Unique", typeof(string));
            dtTIndex.Columns.Add("Sparse", typeof(string));
            dtTIndex.Columns.Add("DropDups", typeof(string));
            dtTIndex.Columns.Add("Oid", typeof(int));
            ds.Tables.Add(dtTIndex);

            var dtTrigger = new DataTable("JavaScript");
            dtTrigger.Columns.Add("Id", typeof(int));
            dtTrigger.Columns.Add("Name", typeof(string));
            dtTrigger.Columns.Add("Definition", typeof(string));
            dtTrigger.Columns.Add("Event", typeof(string));
            dtTrigger.Columns.Add("Statement", typeof(string));
            dtTrigger.Columns.Add("Timing", typeof(string));
            dtTrigger.Columns.Add("Oid", typeof(int));
            ds.Tables.Add(dtTrigger);

            var relTIndexTable = new DataRelation("RelIndexToTable", (dtDatabase.Columns["Id"]), (dtTIndex.Columns["Oid"]));
            ds.Relations.Add(relTIndexTable);
            var relTriggerTable = new DataRelation("RelJavaScriptToTable", (dtDatabase.Columns["Id"]), (dtTrigger.Columns["Oid"]));
            ds.Relations.Add(relTriggerTable);

            // indexcount runs across all collections: two collections with two indexes and one
            // index give index Ids 1, 2 and 3, with Oids 1, 1 and 2.
            var indexcount = 0;
            DataRow drTable;

            var tablecount = 0;
            // foreach casts each element to DbCollection, so any element of another type throws
            // InvalidCastException.
            foreach(DbCollection dobj in (provider.CurrentDatabase[DbObjectType.Collection])) {
                tablecount++;
                drTable = dtDatabase.NewRow();
                drTable[0] = tablecount;
                drTable[1] = dobj.Name;
                drTable[2] = "Collection";
                drTable["NameSpace"] = dobj.NameSpace;
                drTable["PaddingFactor"] = dobj.PaddingFactor;
                drTable["Flags"] = dobj.Flags;
                drTable["Size"] = dobj.SizeStr;
                drTable["StorageSize"] = dobj.StorageSize;
                drTable["TotalIndexSize"] = dobj.TotalIndexSize;
                dtDatabase.Rows.Add(drTable);

                // The collection's index list is loaded before Indexes is enumerated.
                dobj.LoadIndexList();
                foreach(MongoDbIndex index in (dobj.Indexes)) {
                    indexcount++;
                    var drTIndex = dtTIndex.NewRow();
                    drTIndex[0] = indexcount;
                    drTIndex[1] = index.Name;
                    drTIndex["NameSpace"] = index.NameSpace;
                    drTIndex["ColumnsAsString"] = index.ColumnsAsString;
                    drTIndex["Clustered"] = index.IsRead.ToString();
                    drTIndex["Unique"] = index.Unique;
                    drTIndex["Sparse"] = index.Sparse;
                    drTIndex["DropDups"] = index.DropDups;
                    drTIndex["Oid"] = tablecount;
                    // SetParentRow sets Oid from the parent's Id through the relation, the same
                    // value written just before.
                    drTIndex.SetParentRow(drTable, relTIndexTable);
                    dtTIndex.Rows.Add(drTIndex);
                }
            }

            return ds;
        }
    }
}
