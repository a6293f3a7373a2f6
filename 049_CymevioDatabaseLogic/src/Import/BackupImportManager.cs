/*
 * Restores a database backup on a BackgroundWorker and reports progress and a final message
 * through FireEvent and FireFinishEvent. DoImportData packs its arguments into a RestoreThreadInfo
 * and starts the worker, which runs ImportData. Native backups go to the provider's
 * RestoreDatabase, either directly or after the backup file named in MetaInfo is extracted to a
 * temp file. Script backups are replayed from SchemaInfo: each schema item's drop and create
 * commands, then each data file line by line. RestoreDatabase receives the manager as its
 * IDbLogService, so Log and LogError can carry provider messages to the progress event.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Ionic.Zip;
using Cymevio.Common.IO;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Logic.Backup.Import;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Common.Framework.Base;

#endregion

namespace Cymevio.Database.Logic.Import
{
    /// <summary>
    /// Import Manager
    /// </summary>
    public partial class BackupImportManager : BaseIEManager, IDisposable, IDbLogService
    {
        /// <summary>
        /// Run counters, zeroed at the start of each ImportData; once error reaches breakAfterError
        /// the run calls CancelImport.
        /// </summary>
        public long error = 0;
        private int logCounter = 0;
        private int msgTotal;
        public long success = 0;
        public long total = 0;

        #region Import Thread Classes

        /// <summary>
        /// Held for the manager's life; ImportData changes its current database and connection
        /// state and puts them back in its finally block.
        /// </summary>
        private readonly DatabaseProvider provider;
        private FileLogger log = null;
        private readonly string logFile;

        /// <summary>
        /// Restore Information
        /// </summary>
        public class RestoreThreadInfo
        {
            /// <summary>
            /// Error Limit
            /// </summary>
            public int ErrorLimit;

            /// <summary>
            /// File Path
            /// </summary>
            public string FilePath;

            /// <summary>
            /// 
            /// </summary>
            public string TargetDabase = "";
        }

        #endregion

        #region Background Worker

        /// <summary>
        /// Background Worker
        /// </summary>
        private BackgroundWorker backWorker = new BackgroundWorker();

        #endregion

        /// <summary>
        /// Error count at which the run cancels; ImportData overwrites it with the ErrorLimit
        /// passed to DoImportData.
        /// </summary>
        private int breakAfterError = 100;

        /// <summary>
        /// UI
        /// </summary>
        private int step = 100;

        /// <summary>
        /// Progress value used by Log and LogError; it starts at 10, climbs by 5 per call and wraps
        /// to 5 on reaching 100.
        /// </summary>
        private int stepValue = 10;

        #region Background worker

        /// <summary>
        /// Init bg worker
        /// </summary>
        private void InitializeBackgoundWorker()
        {
            //Backg worker settings
            backWorker.WorkerReportsProgress = true;
            backWorker.ProgressChanged += backWorker_ProgressChanged;
            backWorker.DoWork += backWorker_DoWork;
            backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Process report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            FireEvent(e.ProgressPercentage, e.UserState.ToString());
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error and its message becomes the
            // finish text; a cancelled run has no error and so reports the normal finish text.
            if (e.Error != null)
            {
                FireFinishEvent(e.Error.Message);
            }
            else
            {
                String result = "Backup Import has been finished";
                FireFinishEvent(result);
            }
        }

        /// <summary>
        /// Export to file background worker works
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var thInfo = e.Argument as RestoreThreadInfo;
            ImportData(thInfo.FilePath, thInfo.TargetDabase, thInfo.ErrorLimit);
            if (backWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
                e.Result = "";
        }

        #endregion

        #region Query Engine

        /// <summary>
        /// Row results log failed statements, flush the log every 1000 results and send a status
        /// message every 50 rows, while total results add their counters only once finished and
        /// trigger CancelImport when error reaches the limit.
        /// </summary>
        private void sqEngine_OnQueryResult(object sender, BaseQueryInfo reg)
        {
            if (reg.dataType == QueryDataType.SqlRow)
            {
                BaseQueryInfo item = reg;
                if (item.QueryStatus == QueryStatus.Error)
                {
                    log.WriteToBuffer("------------------------------------------------------------------------------\n");
                    log.WriteToBuffer(
                        "Error Message:" +
                        item.Message + "\nDescription:" + item.Description);
                }
                if (logCounter == 1000)
                {
                    log.FlushToFile();
                    logCounter = 0;
                }
                // msgTotal starts at 0 and is compared before it is incremented, so the first
                // message comes on the 51st row; after the reset to 0 and the increment to 1,
                // later messages come every 50 rows.
                if (msgTotal == 50)
                {
                    msgTotal = 0;
                    backWorker.ReportProgress(10,
                                                                    string.Format(
                                                                        "Import Status  Total:{0} Success:{1} Error:{2}",
                                                                        total,
                                                                        success, error));
                }
                msgTotal++;
            }
            else
            {
                TotalEventArgs result = reg.totalInfo;

                if (result.Status == QueryProcessStatus.Finished)
                {
                    total += result.TotalCounter;
                    error += result.ErrorCounter;
                    success += result.SuccessCounter;
                }
                if (error >= breakAfterError)
                    CancelImport();
            }

            logCounter++;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Bulk sql creator
        /// </summary>
        /// <param name="log"></param>
        /// <param name="provider"></param>
        public BackupImportManager(string log, DatabaseProvider provider)
        {
            this.provider = provider;

            InitializeBackgoundWorker();

            logFile = log;
        }

        /// <summary>
        /// Start export
        /// </summary>
        public void DoImportData(string filePath, string targetDabase, int breakAfter)
        {
            var thInfo = new RestoreThreadInfo();
            thInfo.FilePath = filePath;
            thInfo.ErrorLimit = breakAfter;
            thInfo.TargetDabase = targetDabase;

            // RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
            // earlier restore.
            backWorker.RunWorkerAsync(thInfo);
        }

        #endregion


        #region Ďrivate Methods

        #region Import Data

        /// <summary>
        /// Import bulk data
        /// </summary>
        /// <param name="backupFile"></param>
        /// <param name="targetDBName"></param>
        /// <param name="breakAfter"></param>
        private void ImportData(string backupFile, string targetDBName, int breakAfter)
        {
            // Progress goes 5, 15 and 20 here, then 50 per data file and 100 at the end; Log and
            // LogError report their own cycling values in between.
            backWorker.ReportProgress(5, "Backup Import has been started...");

            total = 0;
            error = 0;
            success = 0;

            breakAfterError = breakAfter;
            // BulkImportStarted creates the log that every later WriteToBuffer in this run needs,
            // so it must run before the restore branches.
            BulkImportStarted(backupFile);

            backWorker.ReportProgress(15, "Backup restore continue...");

            // A fresh folder under the system temp path, named by the current tick count, receives
            // extracted data files and is deleted recursively in the finally block.
            var tempFolder = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks.ToString());
            Directory.CreateDirectory(tempFolder);

            backWorker.ReportProgress(20, "Backup restore continue...");

            string currentDBName = null;
            try
            {
                // The branches are tried in order. A script backup always reaches the last branch.
                // Otherwise a provider with system backup support restores directly, then a
                // file-based provider with backup support restores directly, then a provider with
                // backup support restores from the packaged file. A non-script backup on a
                // provider supporting none of these also falls to the script branch.
                bool scriptBackup = IsScriptBackup(backupFile);
                if (!scriptBackup && provider.SupportsSystemBackup)
                {
                    provider.RestoreDatabase(this, backupFile, targetDBName);
                }
                else
                    if (!scriptBackup && provider.IsFileBaseDatabase && provider.SupportsBackup)
                    {
                        provider.RestoreDatabase(this, backupFile, targetDBName);
                    }
                    else
                        if (!scriptBackup && provider.SupportsBackup)
                        {
                            var metaInfo = new MetaInfo();

                            using (var metaInfoStream = new MemoryStream())
                            {
                                // The MetaInfo entry sits at the package root under MetaInfoFile;
                                // it is extracted into memory and deserialized to learn which
                                // entry holds the engine's backup.
                                using (var zipFile = ZipFile.Read(backupFile))
                                {
                                    // check for a match 
                                    String fileToExtract = MetaInfo.MetaInfoFile;
                                    ZipEntry e = zipFile[fileToExtract];
                                    if (e.FileName == fileToExtract)
                                        e.Extract(metaInfoStream);
                                }
                                metaInfo = MetaInfo.Deserialize(metaInfoStream);
                            }

                            string dataSource = provider.ConnectionString;

                            // Get temp folder:
                            string tempPath = Path.GetTempPath();

                            // Get a file name:
                            string tempFilename = Path.GetTempFileName();

                            // Create the temp file:
                            try
                            {
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    // The stream overload of ExtractFile rewinds the stream to
                                    // position 0, so CopyTo below copies the whole entry.
                                    this.ExtractFile(backupFile, metaInfo.BackupFile, stream);

                                    // Path.GetTempFileName has already created an empty file under
                                    // that name, which is why it is opened with OpenOrCreate and
                                    // why the finally block deletes it even if RestoreDatabase
                                    // throws.
                                    using (FileStream tempFile = new FileStream(tempFilename, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                                    {
                                        stream.CopyTo(tempFile);
                                    }
                                }

                                provider.RestoreDatabase(this, tempFilename, targetDBName);
                            }
                            finally
                            {
                                // Delete the temp file:
                                File.Delete(tempFilename);
                            }
                        }
                        else
                        {

                            //First, read the schema.

                            SchemaInfo schemaInfo = null;

                            using (var schemaStream = new MemoryStream())
                            {
                                using (ZipFile zipFile = ZipFile.Read(backupFile))
                                {
                                    // check for a match 
                                    string fileToExtract = SchemaInfo.SchemaFolder + "/" + SchemaInfo.SchemaInfoFile;
                                    ZipEntry e = zipFile[fileToExtract];
                                    if (e.FileName == fileToExtract)
                                        e.Extract(schemaStream);
                                }

                                schemaInfo = SchemaInfo.Deserialize(schemaStream);
                            }

                            //Second, drop objects.
                            if (!string.IsNullOrEmpty(targetDBName))
                            {
                                // The current database name is saved only when a target is given;
                                // a non-null currentDBName is what makes the finally block switch
                                // back.
                                currentDBName = provider.CurrentDatabaseName;
                                provider.ChangeDatabase(targetDBName);
                            }
                            // The connection is opened once for all schema and data commands and
                            // closed in the finally block.
                            provider.ForceOpenConnection();
                            // For Sqlite providers no schema item is dropped or recreated; data
                            // items are still loaded.
                            if (provider.ProviderType != ProviderType.Sqlite)
                            {
                                // Each item runs its DropCommand and then its Definition in
                                // separate try blocks, so a failed drop still lets the create run.
                                // total advances once per item while success and error advance
                                // once per command, so an item whose drop fails and whose create
                                // succeeds gives total 1, success 1, error 1.
                                foreach (DbBackupFile item in schemaInfo.SchemaItems)
                                {
                                    try
                                    {
                                        provider.ExecuteCommand(item.DropCommand);
                                        success++;
                                    }
                                    catch (Exception ex)
                                    {
                                        log.WriteToBuffer("Error:" + ex.Message + "  Definition:" +
                                                          item.Definition.Replace(Environment.NewLine, " "));
                                        error++;
                                    }
                                    try
                                    {
                                        provider.ExecuteCommand(item.Definition);
                                        success++;
                                    }
                                    catch (Exception ex)
                                    {
                                        log.WriteToBuffer("Error:" + ex.Message + "  Definition:" +
                                                          item.Definition.Replace(Environment.NewLine, " "));
                                        error++;
                                    }
                                    total++;
                                }
                            }

                            //Fourth, restore data.
                            foreach (DataItem item in schemaInfo.DataItems)
                            {
                                try
                                {

                                    // The entry is written under tempFolder, keeping its path
                                    // inside the package; an empty return means the entry's name
                                    // did not match.
                                    string exportFolder = ExtractFile(backupFile,
                                                                      item.FilePath, tempFolder);

                                    // IsScriptFile picks between the overload taking an extra
                                    // empty string argument and the line-by-line insert loader
                                    // below; the returned text is both sent as progress at 50 and
                                    // logged.
                                    String result = IsScriptFile(exportFolder) ? ImportData(provider, item.Name, exportFolder, string.Empty) : ImportData(provider, item.Name, exportFolder);

                                    backWorker.ReportProgress(50, result);
                                    log.WriteToBuffer(result);
                                }
                                catch (Exception ex)
                                {
                                    // A failing data item is logged and the loop goes on to the
                                    // next item.
                                    log.WriteToBuffer("Error:" + ex.Message);
                                }
                            }
                        }
            }
            finally
            {
                // Clean-up order: close the connection, switch back to the saved database, remove
                // the temp folder while ignoring errors, then report 100 and write the summary;
                // this runs whether the restore succeeded or threw.
                provider.ForceCloseConnection();
                if (currentDBName != null)
                    provider.ChangeDatabase(currentDBName);
                try
                {
                    Directory.Delete(tempFolder, true);
                }
                catch (Exception)
                {
                }
                backWorker.ReportProgress(100, "Backup import has been finished.");
                BulkImportFinished();
            }
        }

        /// <summary>
        /// Extract File
        /// </summary>
        /// <param name="zipFile"></param>
        /// <param name="fileName"></param>
        /// <param name="exportFolder"></param>
        private string ExtractFile(string zipFile, string fileName, string exportFolder)
        {
            // Extracting to a folder recreates the entry's path beneath it, so for entry
            // Data/Orders.txt and folder T the returned path is T combined with Data/Orders.txt.
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                // check for a match 
                ZipEntry e = zip[fileName];
                if (e.FileName == fileName)
                {
                    // The file will be overwritten if one already exists with that name
                    e.Extract(exportFolder, ExtractExistingFileAction.OverwriteSilently);
                    return Path.Combine(exportFolder, fileName);
                }
                return "";
            }
        }

        /// <summary>
        /// Writes the entry into the caller's stream and rewinds it to 0 for reading; it returns an
        /// empty string in every case, and a name mismatch leaves the stream untouched.
        /// </summary>
        private string ExtractFile(string zipFile, string fileName, Stream stream)
        {
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                // check for a match 
                ZipEntry e = zip[fileName];
                if (e.FileName == fileName)
                {
                    e.Extract(stream);
                    stream.Position = 0;
                }
                return "";
            }
        }

        private string ExtractAsStr(string zipFile, string fileName, string exportFolder)
        {
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                // check for a match 
                ZipEntry e = zip[fileName];
                if (e.FileName == fileName)
                {
                    // The file will be overwritten if one already exists with that name
                    e.Extract(exportFolder, ExtractExistingFileAction.OverwriteSilently);
                    return Path.Combine(exportFolder, fileName);
                }
                return "";
            }
        }


        /// <summary>
        /// Loads one data file into one table. The table name is the item name without its
        /// extension, so Orders.txt targets Orders, and each line of the file is passed to
        /// ExecuteInsert as one row.
        /// </summary>
        private String ImportData(DatabaseProvider provider, string tableName, string filePath)
        {
            string cleanTableName = Path.GetFileNameWithoutExtension(tableName);
            var strBuilder = new StringBuilder();

            // The reader detects the encoding from a byte order mark and otherwise reads UTF-8.
            using (var reader = new StreamReader(filePath, true))
            {
                String line;
                // These locals keep the per-table counts, which are added to the overall
                // counters once the file has been read.
                int total = 0, success = 0, error = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        provider.ExecuteInsert(cleanTableName,
                                                               line);
                        success++;
                    }
                    catch (Exception e)
                    {
                        // A failing line adds its message to the returned text, and the loop
                        // continues with the next line.
                        strBuilder.AppendLine(e.Message);
                        error++;
                    }
                    total++;
                }
                strBuilder.AppendLine("Total:" + total + " Success:" + success + " Error:" + error);
                strBuilder.AppendLine();
                this.total += total;
                this.success += success;
                this.error += error;
                // The limit is checked only after the whole file, so a file is always read to its
                // end before CancelImport can be called.
                if (this.error >= breakAfterError)
                    CancelImport();
            }

            return strBuilder.ToString();
        }

        #endregion

        #region Summary

        /// <summary>
        /// Log Start
        /// </summary>
        /// <param name="sourceFile"></param>
        private void BulkImportStarted(String sourceFile)
        {
            #region Init report
            total = error = success = 0;

            // A new FileLogger is created for each run and BulkImportFinished disposes it, so the
            // two calls run in pairs.
            log = new FileLogger(logFile);
            log.WriteToBuffer(
                "\n+---------------------------------------------------------------------------+");
            log.WriteToBuffer(
                DateTime.Now + ": Backup Import is started...");


            log.WriteLine("Backup Import from:" + sourceFile + "\n");

            log.WriteLine("");
            log.FlushToFile();
            #endregion
        }

        /// <summary>
        /// Export finished
        /// </summary>
        private void BulkImportFinished()
        {
            log.WriteLine("");
            log.WriteToBuffer(
                "+-----------------------------Backup Import Summary Report-------------------------+");
            log.WriteToBuffer("+");
            log.WriteToBuffer("+ " + String.Format("Total:{0} Success:{1} Failed:{2}", total, success, error));


            log.WriteToBuffer("+");
            log.WriteToBuffer(
                "+---------------------------------------------------------------------------+");
            log.WriteToBuffer(
                DateTime.Now + ": Backup Import has been finished.");
            log.FlushToFile();
            log.Dispose();
        }

        private bool disposed = false;

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Frees the worker. The manager must not be used afterwards, since DoImportData, Log and
        /// LogError all go through backWorker, which is null after this call.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (log != null)
                    log = null;
                disposed = true;
            }
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }

        #endregion

        #region IDbLogService

        public void Log(int step, string msg)
        {
            // Empty messages and those starting with -- are not shown, but stepValue still
            // advances; the value is reported before the step, so 90 is reported and stepValue
            // then becomes 95.
            if (!string.IsNullOrEmpty(msg) && !msg.StartsWith("--"))
                backWorker.ReportProgress(stepValue, msg);

            stepValue += 5;
            if (stepValue >= 100) stepValue = 5;
        }

        public void LogError(int step, string msg)
        {
            stepValue += 5;
            // Unlike Log, the step comes first and only an empty message is reported, so the error
            // text itself never reaches the progress event.
            if (stepValue >= 100) stepValue = 5;
            backWorker.ReportProgress(stepValue, "");
        }

        #endregion
    }
}
