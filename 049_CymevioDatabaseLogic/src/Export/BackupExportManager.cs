/*
 * Runs a database backup on a BackgroundWorker and writes the result to the file in the export
 * options, which is a zip archive in most cases. ExportAsSql packs its arguments into a
 * SqlThreadInfo and starts the worker, and the worker runs BackupExport. BackupExport switches the
 * provider to the target database and picks one strategy: the provider's own backup, a plain file
 * copy, a provider backup packed into the zip, or a per-table script export through DoExportData,
 * ExportData, ExportMongoDBData and ExportDbTable. Progress and completion reach callers through
 * OnExportEvent and OnExportFinishedEvent. AddFile and AddText reopen the archive at zipFilePath
 * for every entry, so zipFilePath must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Globalization;
using Ionic.Zip;
using Ionic.Zlib;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using Cymevio.Common.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Settings;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;

namespace Cymevio.Database.Logic.Export
{
    public class BackupExportManager : IDisposable, IDbLogService
    {
        public delegate void ExportEventHandler(object source, int step, string msg);
        public delegate void ExportFinishedEventHandler(object source, string msg, Exception exp);

        public event ExportEventHandler OnExportEvent;
        public event ExportFinishedEventHandler OnExportFinishedEvent;

        /// <summary>
        /// Shared with the whole export; BackupExport switches it to the target database and
        /// restores the previous one in its finally block.
        /// </summary>
        private readonly DatabaseProvider provider;
        /// <summary>
        /// Empty until BackupExport copies setting.FilePath into it; AddFile and AddText read it as
        /// the archive path.
        /// </summary>
        private string zipFilePath = "";
        private CultureInfo cultureInfo;
        private BackgroundWorker backWorker;
        /// <summary>
        /// msgCounter is an instance field, so ExportDbTable keeps counting rows across chunks and
        /// tables instead of restarting at zero.
        /// </summary>
        private int stepValue = 5, msgCounter;


        /// <summary>
        /// Carries the export arguments into the worker thread as DoWorkEventArgs.Argument.
        /// </summary>
        public class SqlThreadInfo
        {
            public CultureInfo cultureInfo;
            public string dbName;
            public SqlExportOptions setting;
            public List<DbObject> tableList;
        }

        public BackupExportManager(DatabaseProvider provider)
        {
            this.provider = provider;
            cultureInfo = Thread.CurrentThread.CurrentCulture;
            InitBackWorker();
        }

        /// <summary>
        /// Safe to call twice, because the worker is nulled after the first disposal.
        /// </summary>
        public void Dispose()
        {
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }

        /// <summary>
        /// The file is opened with FileMode.Open, so it must already exist; its stream is closed
        /// once the entry is saved.
        /// </summary>
        public void AddFile(string fileName, string dirName, string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open))
            {
                AddFile(fileName, dirName, fs);
            }
        }

        /// <summary>
        /// Opens the archive at zipFilePath, adds one entry and saves at once, so every call
        /// rewrites the archive. The entry name is "dir/file" when dirName is not empty, for
        /// example "Data" and "db.backup" give "Data/db.backup"; a null dirName is not equal to
        /// string.Empty and gives "/db.backup".
        /// </summary>
        public void AddFile(string fileName, string dirName, Stream stream)
        {
            using (ZipFile zip = new ZipFile(zipFilePath, Encoding.UTF8))
            {
                string fn = fileName;
                if (dirName != string.Empty)
                    fn = dirName + "/" + fileName;

                zip.AddEntry(fn, stream);
                zip.Save();
            }
        }

        /// <summary>
        /// Same naming rule as AddFile, but it reads the archive already at zipFilePath through
        /// ZipFile.Read and stores content as a text entry.
        /// </summary>
        public void AddText(string fileName, string dirName, string content)
        {
            using (ZipFile zip = ZipFile.Read(zipFilePath))
            {
                string fn = fileName;
                if (dirName != string.Empty)
                    fn = dirName + "/" + fileName;

                zip.AddEntry(fn, content);
                zip.Save();
            }
        }


        #region Backup Worker Operations

        /// <summary>
        /// Builds the worker only once; reporting and cancellation are enabled because BackupExport
        /// reports progress and DoExportData polls CancellationPending.
        /// </summary>
        private void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;

                backWorker.DoWork += backWorker_DoWork;
                backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
                backWorker.ProgressChanged += backWorker_ProgressChanged;
            }
        }


        #region BackgroundWorker Events

        /// <summary>
        /// The checks run in a fixed order: an error wins over cancellation, and a finish with an
        /// empty message and a null exception means success.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, e.Error.Message, e.Error);
            }
            else if (e.Cancelled)
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, "Backup export has been canceled.", null);
            }
            else
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, "", null);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context that started it, if there is
        /// one, so subscribers can update UI directly; every ReportProgress call in this class
        /// passes a string, so UserState is not null here.
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnExportEvent != null)
                OnExportEvent(this, e.ProgressPercentage, e.UserState.ToString());
        }

        /// <summary>
        /// Cancellation is only checked after BackupExport returns; setting e.Cancel then makes
        /// RunWorkerCompleted report the cancel message.
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SqlThreadInfo ti = e.Argument as SqlThreadInfo;
            BackupExport(ti, e);
            if (backWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Only sets CancellationPending; the export stops at the next table boundary in
        /// DoExportData, not mid-table.
        /// </summary>
        public void CancelExport()
        {
            backWorker.CancelAsync();
        }

        #endregion

        #endregion


        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException while the worker is busy, so one
        /// instance runs one export at a time.
        /// </summary>
        public void ExportAsSql(string dbName, List<DbObject> tableList, SqlExportOptions setting)
        {
            SqlThreadInfo ti = new SqlThreadInfo();
            ti.cultureInfo = setting.ExportCultureInfo;
            ti.dbName = dbName;
            ti.tableList = tableList;
            ti.setting = setting;
            backWorker.RunWorkerAsync(ti);
        }


        internal void BackupExport(SqlThreadInfo ti, DoWorkEventArgs dwea)
        {
            backWorker.ReportProgress(5, "Database backup has been started...");

            // The current database name is kept so the finally block can switch the provider back
            // after the backup.
            string currentDBName = provider.CurrentDatabaseName;
            provider.ChangeDatabase(ti.dbName);

            SqlExportOptions setting = ti.setting;
            SchemaInfo backup = new SchemaInfo();

            zipFilePath = setting.FilePath;
            string dirPath = Path.GetDirectoryName(zipFilePath);
            // Creates the target folder so the archive or copy can be written there.
            if (!Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);

            backWorker.ReportProgress(10, "DB-Backup continue...");
            try
            {
                backWorker.ReportProgress(20, "DB-Backup to file://" + setting.FilePath.Replace(" ", "%10"));
                if (provider.SupportsSystemBackup)
                {
                    // The provider writes the backup straight to setting.FilePath, so no archive
                    // is built.
                    provider.BackupDatabase(this, "",
                        setting.FilePath, false, setting.DatabaseName);
                }
                else if (provider.SupportsCopyBackup)
                {
                    // File.Copy without overwrite throws if setting.FilePath already exists.
                    File.Copy(provider.CurrentDatabase.DatabasePath, setting.FilePath);
                }
                else
                {
                    if (provider.IsFileBaseDatabase &&
                        provider.SupportsBackup)
                    {
                        // An empty Level6 archive is saved first so that the later AddFile calls
                        // have an archive to open and extend.
                        using (ZipFile zipFile = new ZipFile(Encoding.UTF8))
                        {
                            zipFile.CompressionLevel = CompressionLevel.Level6;
                            zipFile.Save(zipFilePath);
                        }

                        string cs = provider.ConnectionString;
                        string dbFile = provider.CurrentDatabase.DatabasePath;

                        // Path.GetTempFileName creates each file empty on disk, which is why the
                        // copy below must overwrite.
                        string tmpDbFile = Path.GetTempFileName();
                        string tmpFileDb = Path.GetTempFileName();
                        string bkupFile = Path.GetTempFileName();

                        try
                        {
                            MetaInfo backupInfo = new MetaInfo();
                            backupInfo.Datasource = provider.ServerInfo;
                            backupInfo.DbVersion = provider.DbEngineVersion.ToString();
                            backupInfo.DbEngine = provider.ProviderType;
                            backupInfo.BackupType = MetaInfo.DbBackupType.File;
                            // This path matches the entry that AddFile writes below, so the meta
                            // info points at the stored backup.
                            backupInfo.BackupFile = "Data/db.backup";

                            backWorker.ReportProgress(30, "DB-Backup continue...");
                            // Passing this lets the provider report its own steps through Log and
                            // LogError.
                            provider.BackupDatabase(this, bkupFile, tmpDbFile, false, "");

                            File.Copy(tmpDbFile, tmpFileDb, true);
                            AddFile("db.backup", "Data", tmpFileDb);

                            backWorker.ReportProgress(95, "DB-Backup continue...");
                            Stream miStream = backupInfo.Serialize();
                            AddFile(MetaInfo.MetaInfoFile, "", miStream);
                        }
                        finally
                        {
                            // Cleanup errors are swallowed so that a failed delete does not
                            // replace the result or exception of the backup itself.
                            try
                            {
                                File.Delete(bkupFile);
                                File.Delete(tmpFileDb);
                                File.Delete(tmpDbFile);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if (provider.SupportsBackup)
                    {
                        using (ZipFile zipFile = new ZipFile(Encoding.UTF8))
                        {
                            zipFile.CompressionLevel = CompressionLevel.Level6;
                            zipFile.Save(zipFilePath);
                        }

                        string cs = provider.ConnectionString;
                        string dbFile = provider.CurrentDatabase.DatabasePath;

                        // Both work files sit beside the target file, named by appending ".tmp"
                        // and ".stmp" to its path.
                        string zipDbFile = setting.FilePath + ".tmp";
                        string tmpSFile = setting.FilePath + ".stmp";

                        try
                        {
                            MetaInfo backupInfo = new MetaInfo();
                            backupInfo.Datasource = provider.ServerInfo;
                            backupInfo.DbVersion = provider.DbEngineVersion.ToString();
                            backupInfo.DbEngine = provider.ProviderType;
                            backupInfo.BackupType = MetaInfo.DbBackupType.File;
                            backupInfo.BackupFile = "Data/db.backup";

                            backWorker.ReportProgress(30, "DB-Backup continue...");
                            provider.BackupDatabase(this, tmpSFile, zipDbFile, false, "");

                            backWorker.ReportProgress(90, "DB-Backup continue...");
                            // The schema and data dumps become two archive entries,
                            // Schema/schema.backup and Data/db.backup, before the meta info is
                            // added.
                            AddFile("schema.backup", "Schema", tmpSFile);
                            AddFile("db.backup", "Data", zipDbFile);

                            backWorker.ReportProgress(95, "DB-Backup continue...");
                            Stream miStream = backupInfo.Serialize();
                            AddFile(MetaInfo.MetaInfoFile, "", miStream);
                        }
                        finally
                        {
                            try
                            {
                                File.Delete(tmpSFile);
                                File.Delete(zipDbFile);
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // Script export: SQL by default, JSON for MongoDB, with the type recorded
                        // in the meta info.
                        MetaInfo backupInfo = new MetaInfo();
                        backupInfo.Datasource = provider.ServerInfo;
                        backupInfo.DbVersion = provider.DbEngineVersion.ToString();
                        backupInfo.DbEngine = provider.ProviderType;
                        backupInfo.BackupType = MetaInfo.DbBackupType.SQL;
                        if (provider.ProviderType == ProviderType.MongoDB)
                            backupInfo.BackupType = MetaInfo.DbBackupType.JSON;

                        // The connection is forced open here and closed in the outer finally, so
                        // the per-table queries share one connection.
                        provider.ForceOpenConnection();

                        // #EXPORT.TABLE.STRUCTURE
                        int c = 0;
                        // The structure loop walks every table in the database, while DoExportData
                        // only exports rows of the tables in ti.tableList.
                        DbObjectCollection<DbObject> dboList = provider.CurrentDatabase[DbObjectType.Table];
                        foreach (DbObject dbo in dboList)
                        {
                            // Definitions are loaded lazily, only for objects whose Definition is
                            // still empty.
                            if (dbo.Definition == string.Empty)
                                dbo.Definition = dbo.GetDefinition();

                            DbBackupFile schemaFile = new DbBackupFile(
                                dbo.Name, SchemaInfo.SchemaFolder,
                                dbo.DbObjectType);
                            backup.SchemaItems.Add(schemaFile);
                            schemaFile.Definition = dbo.Definition;

                            // Appends a missing terminator, so "CREATE TABLE t (a int)" becomes
                            // "CREATE TABLE t (a int);"; a definition already ending in ";" stays
                            // as it is.
                            schemaFile.Definition = !schemaFile.Definition.EndsWith(";") ?
                                schemaFile.Definition + ";" : schemaFile.Definition;
                            // The object type is put into the text by name, so a table named t
                            // gives "DROP " plus the type's name plus " t;".
                            schemaFile.DropCommand = "DROP " + dbo.DbObjectType + " "
                                + dbo.NormalizedName + ";";

                            AddText(dbo.Name + ".sql", SchemaInfo.SchemaFolder, schemaFile.Definition);

                            // The structure loop counts every table in the database and divides
                            // by that same total. Example: with 10 tables in the database,
                            // the 5th table reports 4*90/10 = 36.
                            int progress = c * 90 / dboList.Count;
                            backWorker.ReportProgress(progress, string.Format("Exporting '{0}' Structure...", dbo.Name));
                            c++;
                        }

                        // #EXPORT.TABLE.DATA
                        DoExportData(backup, ti.tableList, setting);

                        // Schema info is written after the data export so that it holds the
                        // DataItems that DoExportData added.
                        Stream features = backup.Serialize();
                        AddFile(SchemaInfo.SchemaInfoFile, SchemaInfo.SchemaFolder, features);

                        Stream stream = backupInfo.Serialize();
                        AddFile(MetaInfo.MetaInfoFile, "", stream);
                    }
                }
            }
            finally
            {
                // Runs after success, error or cancel: the connection is closed, the previous
                // database is selected again, and 100 is reported.
                provider.ForceCloseConnection();
                provider.ChangeDatabase(currentDBName);
                backWorker.ReportProgress(100, "DB-Backup export has been finished.");
            }
        }


        /// <summary>
        /// Each exported table gets a new engine and a temporary file. The file is closed before it
        /// is added to the archive and deleted afterwards, and one DataItem is recorded per file.
        /// After a cancel, the remaining tables have no data entry and no DataItem.
        /// </summary>
        internal void DoExportData(SchemaInfo backup, List<DbObject> tableList, SqlExportOptions setting)
        {
            backWorker.ReportProgress(20, "Exporting Data...");

            foreach (DbObject dbo in tableList)
            {
                if (backWorker.CancellationPending)
                    break;

                // Only tables and collections carry rows; any other object type in the list is
                // skipped.
                if (dbo.DbObjectType != DbObjectType.Table &&
                    dbo.DbObjectType != DbObjectType.Collection)
                    continue;

                DataExportEngine engine = ScriptExportFactory.CreateExporter(provider);

                string filePath = Path.GetTempFileName();
                engine.OpenFile(filePath, setting.ExportEncoding);

                // MongoDB collections go out as .json entries, all other providers as .sql entries
                // in the data folder.
                if (provider.ProviderType == ProviderType.MongoDB)
                {
                    ExportMongoDBData(provider, engine, dbo, setting);
                    engine.CloseFile();

                    AddFile(dbo.Name + ".json", SchemaInfo.DataFolder, filePath);
                    DataItem di = new DataItem(dbo.Name + ".json", SchemaInfo.DataFolder);
                    backup.DataItems.Add(di);
                }
                else
                {
                    ExportData(provider, engine, dbo, setting);
                    engine.CloseFile();

                    AddFile(dbo.Name + ".sql", SchemaInfo.DataFolder, filePath);
                    DataItem di = new DataItem(dbo.Name + ".sql", SchemaInfo.DataFolder);
                    backup.DataItems.Add(di);
                }
                File.Delete(filePath);
            }
        }


        /// <summary>
        /// Exports the data of a table to SQL.
        /// </summary>
        internal void ExportData(
            DatabaseProvider provider,
            DataExportEngine expengine,
            DbObject table,
            SqlExportOptions options)
        {
            // The keys of steps are start indexes and the values are record counts passed to
            // ExecuteQuery, so the rows are fetched in pieces requested with a size of 5000.
            int rows = provider.GetRowCount(table.NormalizedName);
            Dictionary<int, int> steps = provider.ComputeSelectSteps(rows, 5000);

            // With no steps the method returns before writing region markers, so the table's data
            // file stays empty of them.
            if (steps.Count == 0)
                return;

            if (options.AddRegions)
                expengine.Write("\n#region Table Data:'" + table.Name + "'\n\n");

            string cmd = provider.GetSelectCmd(table.Name, table);
            int c = 1;
            // Progress restarts for each table; with 3 steps the reports are 30, 60 and 90.
            foreach (int num in steps.Keys)
            {
                int startIndex = num;
                int recordCount = steps[num];

                // Naming each chunk after the table lets the export engine use table.Name when it
                // writes the rows.
                DataTable dt = provider.ExecuteQuery(cmd, startIndex, recordCount);
                dt.TableName = table.Name;
                ExportDbTable(dt, expengine, table);

                int progress = c * 90 / steps.Keys.Count;
                backWorker.ReportProgress(progress, string.Format("Exporting Table '{0}'...", table.Name));

                c++;
            }

            if (options.AddRegions)
                expengine.Write("\n#endregion\n");
        }


        /// <summary>
        /// Exports MongoDB collection/db to json.
        /// </summary>
        internal void ExportMongoDBData(
            DatabaseProvider provider,
            DataExportEngine expengine,
            DbObject table,
            SqlExportOptions options)
        {
            // The cast throws for any other provider type; DoExportData only calls this when
            // ProviderType is MongoDB.
            MongoProvider mProvider = (MongoProvider)provider;

            int rows = provider.GetRowCount(table.NormalizedName);
            Dictionary<int, int> steps = provider.ComputeSelectSteps(rows, 5000);

            if (steps.Count == 0)
                return;

            int c = 1;
            foreach (int num in steps.Keys)
            {
                int startIndex = num;
                int recordCount = steps[num];

                DataTree data = mProvider.ExecuteQueryAsDataTree(table, startIndex, recordCount);
                // Each document is written as one JSON line; options are not read here.
                foreach (BsonDocument doc in data.Items)
                {
                    string json = doc.ToJson();
                    expengine.WriteLine(json);
                }

                // Same per-table scale as ExportData: c*90 divided by the step count, ending at 90
                // for the last step.
                int progress = c * 90 / steps.Keys.Count;
                backWorker.ReportProgress(progress, string.Format("Exporting Collection '{0}'...", table.Name));

                c++;
            }
        }


        internal void ExportDbTable(DataTable dataTable, DataExportEngine exportEngine, DbObject table)
        {
            // Column names are collected once per chunk and reused for every row.
            List<string> colNames = new List<string>();
            foreach (DataColumn col in dataTable.Columns)
                colNames.Add(col.ColumnName);

            for (int r = 0; r < dataTable.Rows.Count; r++)
            {
                DataRow dr = dataTable.Rows[r];

                // Each row is framed by CellParentStart and CellParentEnd and written to the file
                // right away, so no whole chunk is buffered.
                exportEngine.CellParentStart(dataTable, table.NormalizedName);
                int rc = dataTable.Columns.Count;
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    DataColumn dc = dataTable.Columns[c];
                    // isLast marks the final column; for example, with 4 columns only c == 3
                    // passes true.
                    bool isLast = (c == rc - 1);
                    exportEngine.WriteBuffer(dr[c], colNames[c], dc.DataType, string.Empty, isLast);
                }
                exportEngine.CellParentEnd(dataTable, table.NormalizedName);
                exportEngine.WriteToFile();

                // Because msgCounter survives between calls, the first report comes on the 51st
                // row written and then every 50 rows after, across chunks and tables.
                if (msgCounter == 50)
                {
                    backWorker.ReportProgress(10, "Exporting Table '" + table.Name + "'...");
                    msgCounter = 0;
                }
                msgCounter++;
            }

            // The footer is written once per chunk, so a table fetched in three chunks gets three
            // footers.
            exportEngine.WriteFooter(dataTable);
        }

        /// <summary>
        /// Called by the provider during BackupDatabase; it forwards the provider's step as
        /// progress with empty text.
        /// </summary>
        public void Log(int step, string msg)
        {
            stepValue += 5;
            if (stepValue >= 100)
                stepValue = 5;

            backWorker.ReportProgress(step, "");
        }

        /// <summary>
        /// Handled the same way as Log: the step is forwarded with empty text.
        /// </summary>
        public void LogError(int step, string msg)
        {
            stepValue += 5;
            if (stepValue >= 100)
                stepValue = 5;

            backWorker.ReportProgress(step, "");
        }
    }
}
