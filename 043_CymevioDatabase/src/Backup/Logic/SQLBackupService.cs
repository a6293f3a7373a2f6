/*
 * Writes a database backup as a zip archive holding drop-and-create schema scripts, per-object
 * data files of SQL or JQL inserts, and XML descriptions of the saved items and the source server.
 * BackupDatabase switches the provider to the database being backed up, creates the archive, then
 * runs _DoBackupSchema before _DoBackupData. Both steps record what they write into one shared
 * SchemaInfo, which is serialized only after they finish. Data is read in pages of up to 5000 rows
 * or documents and streamed through an export engine into temporary files, which are added to the
 * archive and deleted. Restore is not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Logic.Backup.Import;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Query;
using Cymevio.Database.Shared.Settings;
using Ionic.Zip;

using Newtonsoft.Json;


using System.Linq;
using Newtonsoft.Json.Linq;
using MongoDB.Bson;

namespace Cymevio.Database.Backup.Logic
{
    public class SqlBackupService : BaseDbBackupService,IDbBackupService
    {
         /// <summary>
         /// Archive path, taken from options.FilePath at the start of each BackupDatabase call; a
         /// later call overwrites it.
         /// </summary>
         string zipFilePath = "";
        #region IDbBackupService Members

        public void Dispose()
        {
            
        }


        public string BackupExtension
        {
            get { return ".zip"; }
        }
        public void BackupDatabase(DatabaseProvider provider, 
                                   IDbLogService dblog,
                                   ScriptExportSettings options,
                                   string filePath,
                                   bool fullBackup,
                                   string backupDbName)
        {
            // The current database name is kept so the finally block can switch the provider back,
            // even when a backup step throws.
            string orgDbName = provider.CurrentDatabaseName;
            provider.ChangeDatabase(backupDbName);

            this.zipFilePath = options.FilePath;
            // Creates the target folder when it does not exist, so the archive can be created
            // inside it.
            string folder = Path.GetDirectoryName(this.zipFilePath);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            SchemaInfo backupInfo = new SchemaInfo();
            
            // The query language picks the data format used later: SQL providers get SQL insert
            // scripts, and every other language gets JQL insert lines. _DoBackupData branches on
            // this same ExportFormat.
            if (provider.QueryLanguage == NQueryLanguage.SQL)
            {
                options.ExportFormat = ExportFileFormat.Sql;     
            }
            else
            {
                options.ExportFormat = ExportFileFormat.Jql;
            }
              

            try
            {
                CreateZipFile(this.zipFilePath);
                dblog.Log(10, "Backup to: file://" + options.FilePath.Replace(" ", "%10"));
                // The connection is forced open once for the whole backup, so the schema and data
                // queries run on it; the finally block closes it.
                provider.ForceOpenConnection();
                _DoBackupSchema(provider, dblog, options, backupInfo);
                _DoBackupData(provider, dblog, options, backupInfo);

                //Serialize the backupInfo object
                Stream stream = backupInfo.Serialize();
                // SchemaInfo is serialized only here because both backup steps fill its
                // SchemaItems and DataItems lists. It goes into the Schema folder, while MetaInfo
                // below is added with an empty folder name.
                AddFile(options.FilePath, SchemaInfo.SchemaInfoFile, SchemaInfo.SchemaFolder, stream);

                //create the meta info object
                MetaInfo metaInfo = new MetaInfo();
                metaInfo.Datasource = provider.ServerInfo;
                metaInfo.DbVersion = provider.DbEngineVersion.ToString();
                metaInfo.DbEngine = provider.ProviderType;
                metaInfo.BackupType = MetaInfo.DbBackupType.SQL;
                // BackupType starts as SQL and changes only for JQL providers, so any other
                // language keeps SQL.
                if (provider.QueryLanguage == NQueryLanguage.SQL)
                {
                    metaInfo.BackupType = MetaInfo.DbBackupType.SQL;
                }
                else if (provider.QueryLanguage == NQueryLanguage.JQL)
                {
                    metaInfo.BackupType = MetaInfo.DbBackupType.JQL;
                }
                Stream stream2 = metaInfo.Serialize();
                AddFile(options.FilePath, MetaInfo.MetaInfoFile, "", stream2);
            }
            finally
            {
                // Closing the connection, restoring the original database and logging 100 run
                // whether the backup succeeded or threw.
                provider.ForceCloseConnection();
                provider.ChangeDatabase(orgDbName);
                dblog.Log(100, "Database backup export has been finished.");
            }
        }

        /// <summary>
        /// For each category from GetBackupSchemaObjects, lists its objects and builds one script
        /// block. Each object gets a drop statement and then a create statement, followed by the
        /// statements for its non-index sub-items. The block is appended to a single temporary
        /// file, which ends up in the archive as Schema/init.txt. Every scripted object is also
        /// recorded through AddBackupItem.
        /// </summary>
        internal void _DoBackupSchema(DatabaseProvider provider,
            IDbLogService dblog,
            ScriptExportSettings options,
            SchemaInfo backup)
        {
            dblog.Log(20, Environment.NewLine + "Backup Schema...");
            string databaseFileTemp = Path.GetTempFileName();
            int j = 0;
            var query = provider.GetBackupSchemaObjects();
            int percent = 1;
            foreach (var dbObject in query)
            {
                var currentDB = provider.CurrentDatabase;
                var dboCatList = provider.Host.GetObjects(dbObject,dbObject.DbObjectType, currentDB, true); 

                dblog.Log(percent, $"\nBackup {dbObject.DbObjectType.FirstName()} Structure");
                StringBuilder sb = new StringBuilder();
                foreach (DbObject dbo in dboCatList)
                {
                    dblog.Log(percent, $"Backup {dbo.DbObjectType.FirstName()} Structure:{dbo.QualifiedName}");

                    // Asks the host for each sub-item category; the result is not kept here. A
                    // category whose lookup throws is skipped, so the rest of the backup
                    // continues.
                    foreach(DbObjectCategory subItem in dbo.SubItems)
                    {
                        try
                        {
                            provider.Host.GetObjects(dbObject, subItem.DbObjectType, dbo as DbObjectContainer, true);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                 
                    }
                    string delim = ";";
                    var hasDelimiter = false;
                    // Procedures, functions, triggers and tables end their statements with '$$'
                    // inside a 'Delimiter $$' / 'Delimiter ;' pair. Every other type ends with a
                    // plain ';'.
                    if (dbo.DbObjectType == DbObjectType.Procedure 
                        || dbo.DbObjectType == DbObjectType.Function
                        || dbo.DbObjectType == DbObjectType.Trigger
                        || dbo.DbObjectType == DbObjectType.Table)
                    {
                        hasDelimiter = true;
                        delim = "$$";
                        sb.AppendLine("Delimiter " + delim);
                    }
                    sb.AppendLine(dbo.GetDropStatement() + delim);

                    sb.AppendLine(dbo.GetCreateStatement(false) + delim);

                    if (hasDelimiter)
                    {
                        sb.AppendLine("Delimiter ;");
                    }
                    sb.AppendLine("");
                    this.AddBackupItem(dbo, backup);

                    var subsOfSubs = dbo.SubItems;
                    foreach (var dboCat in subsOfSubs)
                    {
                        // Index sub-items get no statements of their own, and only table-type
                        // sub-categories get the $$ wrapper.
                        if (dboCat.DbObjectType == DbObjectType.Index)
                        {
                            continue;
                        }
                        // delim is reset to ";" here, so sub-item statements end with "$$" only
                        // when a Delimiter line was written for them.
                        delim = ";";
                        hasDelimiter = false;
                        if (dboCat.DbObjectType == DbObjectType.Table)
                        {
                            hasDelimiter = true;
                            delim = "$$";
                            sb.AppendLine("Delimiter " + delim);
                        }

                        // Sub-items are fetched with the last argument false, unlike the top-level
                        // and earlier sub-item calls. Each one gets its own drop/create pair and
                        // SchemaInfo entry.
                        var items = provider.Host.GetObjects(dbObject, dboCat.DbObjectType, dbo as DbObjectContainer, false);
                        foreach (DbObject subDBO in items)
                        {
                            dblog.Log(percent, $"Backup {subDBO.DbObjectType.FirstName()} Structure:{subDBO.QualifiedName}");
                            sb.AppendLine(subDBO.GetDropStatement() + delim);
                            sb.AppendLine(subDBO.GetCreateStatement(false) + delim);
                            sb.AppendLine("");
                            this.AddBackupItem(subDBO, backup);
                        }

                        if (hasDelimiter)
                        {
                            sb.AppendLine("Delimiter ;");
                        }
                    }

                    // Progress within a category is j*90/count, computed before j is incremented.
                    // With 4 objects the values are 0, 22, 45 and 67, and each value is used by
                    // the next object's log calls.
                    percent = (int)(j * 90.0 / dboCatList.Count); //each step take as %
                    j++;
                }
                string schemaSql = sb.ToString();

                // Each category's block is appended in UTF-8 to the same temporary file, so the
                // script keeps the category order from GetBackupSchemaObjects.
                File.AppendAllText(databaseFileTemp, schemaSql, Encoding.UTF8);
            }
            AddFile(options.FilePath, "init.txt", "Schema", databaseFileTemp);
            File.Delete(databaseFileTemp);
        }

        /// <summary>
        /// Writes drop and create statements for every object of one sub-item category, each ending
        /// with ';' and with no Delimiter wrapper, and records each object in the SchemaInfo. The
        /// percent argument is only passed on to the log.
        /// </summary>
        internal void BackupSubItems(StringBuilder sb, int percent, DbObject dbo, DbObjectCategory dboCat,DbObjectType dbObjectType, DatabaseProvider provider, IDbLogService dblog, ScriptExportSettings options, SchemaInfo backup)
        {         
            DbObjectCollection<DbObject> dboList =
                      provider.Host.GetObjects(dboCat, dbObjectType, dbo as DbObjectContainer, false);
            foreach (DbObject obj in dboList)
            {
                dblog.Log(percent, string.Format("Backup {0} Structure:{1}", obj.DbObjectType, obj.QualifiedName));
                sb.AppendLine(obj.GetDropStatement() + ";");
                sb.AppendLine(obj.GetCreateStatement(false) + ";");
                sb.AppendLine("");
                this.AddBackupItem(obj, backup);
            }
        }
        /// <summary>
        /// Records a schema object under the Schema folder with its create statement as Definition,
        /// adding a trailing ';' when it is missing. For example, 'CREATE VIEW v AS SELECT 1'
        /// becomes 'CREATE VIEW v AS SELECT 1;'. The item is added to the list before Definition is
        /// set, which is fine because the list holds the same object.
        /// </summary>
        internal void AddBackupItem(DbObject dbo,SchemaInfo backup)
        {
            DbBackupFile bu = new DbBackupFile(dbo.Name,SchemaInfo.SchemaFolder,dbo.DbObjectType);
            backup.SchemaItems.Add(bu);
            bu.Definition = dbo.GetCreateStatement(false);
            bu.Definition = bu.Definition.EndsWith(";") ? bu.Definition : bu.Definition + ";";

        }

        /// <summary>
        /// For each data-bearing object type except views, exports every object's rows into its own
        /// archive entry under the Data folder. The entry is named from the cleaned qualified name
        /// plus .sql or .jql. A DataItem pointing at Data/&lt;name&gt; is then added to the shared
        /// SchemaInfo.
        /// </summary>
        internal void _DoBackupData(DatabaseProvider provider,
            IDbLogService dblog, ScriptExportSettings options, SchemaInfo backupInfo)
        {
            dblog.Log(20, Environment.NewLine + "Backup Data");
            var dbTypes = provider.GetDataSchemaObjects();
            foreach (var dbType in dbTypes)
            {

                if (dbType == DbObjectType.View) //Don't back up view data
                {
                    continue;
                }
                var currentDB = provider.CurrentDatabase;
                var dboList = provider.Host.GetObjects(null,dbType, currentDB, true);

                foreach (DbObject dbo in dboList)
                {
                    // A new export engine is created for each object, so each object's output goes
                    // to its own file.
                    BaseDataExportEngine expengine =
                                       ScriptExportFactory.CreateExporter(options, provider);
                   

                
                    string tmpFile = Path.GetTempFileName();
                    expengine.OpenFile(tmpFile, options.Encoding);

                    string file = ReplaceInvalidChars(dbo.QualifiedName);
                    if (options.ExportFormat == ExportFileFormat.Sql)
                    {
                        file += ".sql";
                        ExportSQLData(provider, dblog, options, expengine, dbo);
                    }
                    else
                    {
                        file += ".jql";
                        ExportJQLData(provider, dblog, options, expengine, dbo);
                    }
                    expengine.CloseFile();
                    

                    // OpenFile wrote to tmpFile plus the engine's extension.
                    AddFile(options.FilePath, file, SchemaInfo.DataFolder, expengine.fileFullPath);
                    File.Delete(expengine.fileFullPath);
                    DataItem bu = new DataItem(dbo.QualifiedName, file, SchemaInfo.DataFolder);
                    backupInfo.DataItems.Add(bu);
                    // GetTempFileName already created tmpFile on disk, so it is deleted separately
                    // from the engine's output file.
                    File.Delete(tmpFile);
                }

            }
          
        }

        /// <summary>
        /// Removes, rather than replaces, every character not allowed in a file name; for example
        /// 'dbo.a/b' becomes 'dbo.ab'.
        /// </summary>
        internal string ReplaceInvalidChars(string filename)
        {

            return string.Join("", filename.Split(System.IO.Path.GetInvalidFileNameChars()));
        }



        /// <summary>
        /// Reads the table in pages of 5000 rows, at offsets 1, 5001, 10001 and so on, and writes
        /// each page through _ExportDbTable. The loop continues only while a page comes back
        /// exactly full (rows == count). For example, 12000 rows give pages of 5000, 5000 and 2000,
        /// while exactly 10000 rows need a third, empty page before the loop stops.
        /// </summary>
        internal void ExportSQLData(DatabaseProvider provider, IDbLogService dblog, ScriptExportSettings options, 
            BaseDataExportEngine expengine, DbObject table)
        {
            
            string dtFormat = provider.GetDateTimeFormat();

            int offsetStart = 1;
            int count = 5000;
            int k = 1;
            DataTable dataTable;
            int rows;
            do
            {
                dataTable =  provider.ExecuteQuery(table, offsetStart, count);
                dataTable.TableName = table.Name;
                this._ExportDbTable(provider, dblog, options, dataTable, expengine, table, dtFormat);
                rows = dataTable.Rows.Count;

                int percent = (int)(k * 90.0 / k + 1);
                if (rows > 0)
                {
                    dblog.Log(percent, string.Format("Backup Data:{0} from:{1} to:{2}...", table.QualifiedName, offsetStart, offsetStart + rows));
                }
                k++;
                offsetStart += count;

            }
            while (count <= rows && rows <= count);
        }

        /// <summary>
        /// Counts the collection's rows and asks the provider to split them into steps of up to
        /// 5000, keyed by start offset. It then writes one 'db.&lt;name&gt;.insert(&lt;json&gt;);'
        /// line per document, and returns without writing anything when no steps come back.
        /// </summary>
        internal void ExportJQLData(DatabaseProvider provider, IDbLogService dblog, ScriptExportSettings options,
          BaseDataExportEngine expengine, DbObject dbo)
        {

            long rowCount = provider.GetRowCountAsLong(dbo.QualifiedName);
            var lojRes = provider.ComputeSelectStepsAsLong(rowCount, 5000);
            if (lojRes.Count == 0)
            {
                return;
            }
            int j = 1;

            foreach (int key in lojRes.Keys)
            {
                int offsetStart = key;
                int count = lojRes[key];
               

                var dataTree = provider.ExecuteQueryAsDataTree(dbo, offsetStart, count);

                var items = dataTree.Items;
                foreach (var item in items)
                {
                    string valStr = "";
                    // Each item becomes single-line JSON by its type: BsonDocument through ToJson,
                    // JObject through ToString without indentation, and anything else through
                    // JsonConvert.
                    BsonDocument bd = item as BsonDocument;
                    JObject jday = item as JObject;
                    if (bd != null)
                    {
                        valStr = bd.ToJson();
                    }
                    else if (jday != null)
                    {
                        valStr = jday.ToString(Formatting.None);
                    }
                    else
                    {
                        valStr = Newtonsoft.Json.JsonConvert.SerializeObject(item, Formatting.None);
                    }

                    string insJson = "db." + dbo.QualifiedName + ".insert(" + valStr + ");";

                   
                    expengine.WriteLine(insJson);
                   
                }

                // Progress is j*90 divided by the number of steps, so with 3 steps the logs show
                // 30, 60 and 90.
                int percent = (int)(j * 90.0 / lojRes.Keys.Count); //each step take as %
                dblog.Log(percent, string.Format("Backup Data:{0} from:{1} count:{2}...", dbo.Name, offsetStart, count));
                j++;

            }
        }

        
        /// <summary>
        /// Writes each row as one record: CellParentStart, one WriteBuffer per column in column
        /// order, CellParentEnd, then WriteToFile. WriteFooter runs once per call, even for an
        /// empty page, so a table read in three pages gets three footers.
        /// </summary>
        internal void _ExportDbTable(DatabaseProvider provider, IDbLogService dblog,
            ScriptExportSettings options,
            DataTable dataTable,
            BaseDataExportEngine exportEngine,
            DbObject table,string dtFormat
            )
        {
            List<string> colNames = new List<string>();
            foreach (DataColumn c in dataTable.Columns)
            {
                colNames.Add(c.ColumnName);
            }
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow row = dataTable.Rows[i];

                //Dump a table content to a string
                exportEngine.CellParentStart(dataTable, table.QualifiedName);
                int cntColumns = dataTable.Columns.Count;
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    DataColumn col = dataTable.Columns[j];
                    // The flag is true only for the last column; with 3 columns, only index 2 gets
                    // true.
                    bool firstCell = (j == cntColumns - 1);

                    exportEngine.WriteBuffer(null, row[j],colNames[j], col.DataType, string.Empty, firstCell,
                        options.ExportCultureInfo, dtFormat);
                }
                exportEngine.CellParentEnd(dataTable, table.QualifiedName);
                exportEngine.WriteToFile();
            }
            exportEngine.WriteFooter(dataTable);
            
        }

        #endregion

        /// <summary>
        /// Always throws NotSupportedException, because this service only writes backups.
        /// </summary>
        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string filePath, string targetDbName)
        {
            throw new NotSupportedException("Restore is not supported by this backup service.");
        }
    }
}
