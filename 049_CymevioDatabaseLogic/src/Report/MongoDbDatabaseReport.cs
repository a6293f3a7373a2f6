/*
 * Builds the DataSet for the MongoDB description report: a Database table with one row per
 * collection, and a TIndex table linked to it by Oid. Rows come from the provider's current
 * database, and each collection's index list is loaded before its indexes are read. A JavaScript
 * table and relation share the same layout and are returned alongside. The numbering and
 * constraint rules match the relational description report, so the MongoDbDatabaseDescription.mrt
 * layout can read Id and Oid links the same way.
 */
using System;
using System.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;
namespace Cymevio.Database.Logic.Report
{
    public class MongoDbDatabaseReport : ReportData
    {

        #region constructor
        public MongoDbDatabaseReport()
        {
            ReportName = "Database Description Report";
            Description = "Reports database collections, indexes ";
            ReportFileName = "MongoDbDatabaseDescription.mrt";
        }
        #endregion

        #region GetReportDataSet
        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            return GetMongoDataSet(provider);
        }
        #endregion

        #region GetMongoDataSet
        public DataSet GetMongoDataSet(DatabaseProvider provider)
        {
            // Declare Vars
            DataSet ds = new DataSet("DatabaseReport");
            // Together with the relations below, this makes Rows.Add throw on a duplicate Database
            // Id or on an index Oid with no matching Database row.
            ds.EnforceConstraints = true;
            int id = 0;

            // Setup Tables 
            // Setup Database Table
            DataTable databaseTable = new DataTable("Database");
            databaseTable.Columns.Add("Id", typeof(Int32));
            databaseTable.Columns.Add("Name", typeof(string));
            databaseTable.Columns.Add("Type", typeof(string));
            databaseTable.Columns.Add("NameSpace", typeof(string));
            databaseTable.Columns.Add("PaddingFactor", typeof(string));
            // NumExtents is never written and stays DBNull.
            databaseTable.Columns.Add("NumExtents", typeof(string));
            databaseTable.Columns.Add("Flags", typeof(string));
            databaseTable.Columns.Add("Size", typeof(string));
            databaseTable.Columns.Add("StorageSize", typeof(string));
            databaseTable.Columns.Add("TotalIndexSize", typeof(string));            
            ds.Tables.Add(databaseTable);

            // Setup Index Table
            DataTable indexTable = new DataTable("TIndex");
            indexTable.Columns.Add("Id", typeof(Int32));
            indexTable.Columns.Add("IndexName", typeof(string));
            indexTable.Columns.Add("NameSpace", typeof(string));
            indexTable.Columns.Add("ColumnsAsString", typeof(string));
            // Clustered is never written, so it stays DBNull on every index row.
            indexTable.Columns.Add("Clustered", typeof(string));
            indexTable.Columns.Add("IsRead", typeof(string));
            indexTable.Columns.Add("Unique", typeof(string));
            indexTable.Columns.Add("Sparse", typeof(string));
            indexTable.Columns.Add("DropDups", typeof(string));
            indexTable.Columns.Add("Oid", typeof(Int32));
            ds.Tables.Add(indexTable);

            // Setup JavaScript Table
            DataTable triggerTable = new DataTable("JavaScript");
            triggerTable.Columns.Add("Id", typeof(Int32));
            triggerTable.Columns.Add("Name", typeof(string));
            triggerTable.Columns.Add("Definition", typeof(string));
            triggerTable.Columns.Add("Event", typeof(string));
            triggerTable.Columns.Add("Statement", typeof(string));
            triggerTable.Columns.Add("Timing", typeof(string));
            triggerTable.Columns.Add("Oid", typeof(Int32));
            ds.Tables.Add(triggerTable);

            // Setup relations

            // Index to Table
            DataRelation relIndex = new DataRelation("RelIndexToTable", databaseTable.Columns["Id"], indexTable.Columns["Oid"]);
            // Also adds a unique constraint on Database.Id and a foreign key on TIndex.Oid.
            ds.Relations.Add(relIndex);

            // JavaScript to Table
            DataRelation relTrigger = new DataRelation("RelJavaScriptToTable", databaseTable.Columns["Id"], triggerTable.Columns["Oid"]);
            ds.Relations.Add(relTrigger);

            id = 0;
            // Populate Database Table
            var oid = 0;
            // id numbers collections, and iid numbers index rows across all collections, so index
            // Ids are unique in TIndex rather than per collection.
            var xid = 0;
            var iid = 0; 
            DataRow dr;
            // Every object listed under Collection must be a DbCollection or the cast throws.
            // Example: collections A and B with 2 and 1 indexes give Ids 1 and 2, and TIndex rows
            // 1 to 3 with Oid 1,1,2.
            foreach (DbCollection a in provider.CurrentDatabase[DbObjectType.Collection])
            {
                id++;
                dr = databaseTable.NewRow();
                dr[0] = id;
                dr[1] = a.Name;
                dr[2] = "Collection";
                dr[3] = a.NameSpace;
                // These values are stored in string columns, so they are converted to text.
                dr[4] = a.PaddingFactor ;
                dr[6] = a.Flags;
                dr[7] = a.SizeStr;
                dr[8] = a.StorageSize;
                dr[9] = a.TotalIndexSize;
                databaseTable.Rows.Add(dr);        

                // The index list is loaded before Indexes is read, and a failure here ends the
                // whole call.
                a.LoadIndexList();
                // Every index must be a MongoDbIndex or the cast throws.
                foreach (MongoDbIndex i in a.Indexes)
                {
                    iid++;
                    DataRow newDR = indexTable.NewRow();
                    newDR[0] = iid;
                    newDR[1] = i.Name;
                    newDR[2] = i.NameSpace;
                    newDR[3] = i.ColumnsAsString;
                    newDR[5] = i.IsRead;
                    newDR[6] = i.Unique ;
                    newDR[7] = i.Sparse ;
                    newDR[8] = i.DropDups;
                    newDR[9] = id;
                    // SetParentRow sets Oid from the collection row's Id, the same value written
                    // above.
                    newDR.SetParentRow(dr, relIndex);
                    indexTable.Rows.Add(newDR);
                }
            }
            // Tables come back in the order Database, TIndex, JavaScript.
            return ds;
        }
        #endregion
    }
}
