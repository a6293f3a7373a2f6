/*
 * Restores a zipped database backup on a BackgroundWorker thread and logs the run to a file.
 * DoImportData starts the worker. RestoreBackup reads the schema descriptor from the archive and
 * runs each schema definition. It then extracts each data file to a temp folder, where ImportData
 * splits it into statements that _ExecuteCommand runs one at a time. Progress messages come back
 * through backWorker_ProgressChanged, which also cancels the run once the shared error counter
 * reaches the limit. The FileLogger exists only between BulkImportStarted and BulkImportFinished,
 * and every access to it goes through logLock.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Cymevio.Database.Shared;
using Cymevio.Database.Objects;
using Ionic.Zip;
using Cymevio.Database.Query;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Common.IO;
using Cymevio.Common.Framework.Base;

namespace Cymevio.Database.Logic.Import
{
    public class BackupImportManager : BaseIEManager, IDisposable, IDbLogService
    {
        /// <summary>
        /// Carries the arguments for one restore into the worker, because DoWork receives a single
        /// object argument.
        /// </summary>
        public class RestoreThreadInfo
        {
            public string FilePath;
            /// <summary>
            /// An empty or null name keeps the provider on its current database.
            /// </summary>
            public string TargetDabase = "";
            public int ErrorLimit;
        }
        readonly Cymevio.Database.Provider.DatabaseProvider dbProvider;

        /// <summary>
        /// Run counters, reset at the start of each restore and updated from the worker thread;
        /// error is also compared with breakAfterError when progress is reported.
        /// </summary>
        public long error;
        public long success;
        public long total;
        
        /// <summary>
        /// Default only; RestoreBackup overwrites it with the caller's limit before any statement
        /// runs.
        /// </summary>
        int breakAfterError = 100;
        /// <summary>
        /// Number of executed data statements between two "Importing:" progress reports in
        /// ImportData.
        /// </summary>
        int step = 100;
        /// <summary>
        /// Rotating percentage used by the IDbLogService callbacks; it climbs by 5 and wraps to 5
        /// when it reaches 100.
        /// </summary>
        int stepValue = 10;
        FileLogger log;
        /// <summary>
        /// Guards log, which is written from the worker thread and from the progress handler and is
        /// replaced or disposed around each run.
        /// </summary>
        private readonly object logLock = new object();
        readonly string logFile;
        private int msgTotal;
        private bool disposed = false;

        private System.ComponentModel.BackgroundWorker backWorker;
        //Constructor
        public BackupImportManager(string log, Cymevio.Database.Provider.DatabaseProvider provider)
        {
            // The worker is wired up once per manager and reused for every DoImportData call.
            this.dbProvider = provider;
            this.InitializeBackgoundWorker();
            this.logFile = log;
        }

        #region "Import Data from Backup file"

        private void InitializeBackgoundWorker()
        {
            // Progress reporting and cancellation must both be enabled, because RestoreBackup
            // calls ReportProgress and the loops poll CancellationPending.
            this.backWorker = new System.ComponentModel.BackgroundWorker();
            backWorker.WorkerReportsProgress = true;
            backWorker.WorkerSupportsCancellation = true;
            backWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backWorker_ProgressChanged);
            backWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backWorker_DoWork);
            backWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backWorker_RunWorkerCompleted);
        }

        private void backWorker_ProgressChanged(
            object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Messages reported by this class are plain strings, so they take the else branch;
            // only a BaseQueryInfo of the NonQuery type is forwarded to FireEvent here.
            BaseQueryInfo ei = e.UserState as BaseQueryInfo;
            if (ei != null && ei.EventDataType == QueryResultType.NonQuery)
            {
                if (ei.QueryStatus == QueryStatus.Failed)
                {
                    lock (logLock)
                        if (log != null)
                            log.WriteToBuffer("Error:" + ei.Message);
                }
                // Both failed and successful NonQuery results are forwarded; failures are also
                // buffered to the log.
                this.FireEvent(e.ProgressPercentage, ei.Message);    
            }
            else
            {
                //process the error limit: Notice: sql script executed through query RUN. 
                if (this.error >= breakAfterError)
                {
                    // Any string progress report, including the empty one from LogError, rechecks
                    // the limit. With the default limit of 100, the report that follows the 100th
                    // counted error requests cancellation, and the loops stop at their next
                    // CancellationPending check.
                    this.CancelImport();
                    this.backWorker.CancelAsync();
                }
            }
            // Flushing on every report keeps the file current during long imports; the null check
            // covers reports that arrive after BulkImportFinished has released the logger.
            lock (logLock)
                if (log != null)
                    log.FlushToFile();
        }

        private void backWorker_RunWorkerCompleted(
            object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Error is set only when RestoreBackup throws out of its finally block; a cancelled
            // run still gets the normal finish message.
            if (e.Error != null)
            {
                this.FireFinishEvent(e.Error.Message);
            }
            else
            {
                string msg = "Backup Import has been finished";
                this.FireFinishEvent(msg);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so everything RestoreBackup touches must be safe to use
        /// off the caller's thread.
        /// </summary>
        private void backWorker_DoWork(
            object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Get the BackgroundWorker object that raised this event.
            RestoreThreadInfo info = e.Argument as RestoreThreadInfo;

            //do the work                
            this.RestoreBackup(info.FilePath, info.TargetDabase, info.ErrorLimit);

            // If the operation was canceled by the user,  
            // set the DoWorkEventArgs.Cancel property to true. 
            if (backWorker.CancellationPending)
            {
                // Marking the run as cancelled when a stop was requested, even if RestoreBackup
                // reached its end, lets RunWorkerCompleted see how the run ended.
                e.Cancel = true;
            }
            else
            {
                e.Result = "";
            }
        }

        /// <summary>
        /// Do Data Import from a backup file
        /// </summary>
        public  void DoImportData(string filePath, string targetDabase, int breakAfter)
        {
            RestoreThreadInfo ri=new RestoreThreadInfo();
            ri.FilePath = filePath;
            ri.ErrorLimit = breakAfter;
            ri.TargetDabase = targetDabase;
            // RunWorkerAsync throws InvalidOperationException if a restore is still running on
            // this manager, so one manager handles one import at a time.
            this.backWorker.RunWorkerAsync(ri);
        }
       
       private void RestoreBackup(string backupFile, string targetDBName, int breakAfter)
        {
            // The fixed percentages (5, 25, 50, 100) mark phases rather than measured progress.
            this.backWorker.ReportProgress(5, "Backup restore has been started...");

            total = 0;
            error = 0;
            success = 0;

            // The caller's limit replaces the default for this run and is read by the progress
            // handler.
            breakAfterError = breakAfter;

            // Creates the FileLogger; the catch blocks below write to it, so this must run before
            // any restore step.
            this.BulkImportStarted(backupFile);

            // A tick-based folder name gives each run its own extraction area under the temp path.
            string backupFolder = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks.ToString());
            Directory.CreateDirectory(backupFolder);                                    
            
            //create DB service
            Cymevio.Database.Backup.Logic.DbBackupServiceFactory.CreateService(dbProvider);
            string currentDBName = null;
            try
            {                
                // The schema descriptor is read from a fixed path inside the archive and lists
                // both the schema items and the data files to import.
                string schemaFile = SchemaInfo.SchemaFolder + "/" + SchemaInfo.SchemaInfoFile;
                SchemaInfo schemaInfo = SchemaInfo.Deserialize(Cymevio.Database.Backup.Logic.ZipHelper.ExtractFile(backupFile, schemaFile));
                // The current database name is remembered only when switching, so the finally
                // block restores it only in that case.
                if (!string.IsNullOrEmpty(targetDBName))
                {
                    currentDBName = dbProvider.CurrentDatabaseName;
                    dbProvider.ChangeDatabase(targetDBName);
                }
                dbProvider.ForceOpenConnection();
                
                //Restore Schema Items
                foreach (DbBackupFile item in schemaInfo.SchemaItems)
                {
                    if (this.backWorker.CancellationPending) break;
                    // Each schema definition is isolated so one failed CREATE is counted and
                    // logged without stopping the rest.
                    try
                    {
                        this.backWorker.ReportProgress(25, string.Format("Create {0} '{1}' ", item.DbObjectType, item.Name));
                        dbProvider.ExecuteNonQuery(item.Definition);
                        this.success += 1;
                    }
                    catch (Exception ex)
                    {
                        lock (logLock)
                            log.WriteToBuffer("Error:" + ex.Message + "  Definition:" + item.Definition.Replace(Environment.NewLine, " "));
                        this.backWorker.ReportProgress(25, "Error: " + ex.Message);
                        this.error += 1;
                    }
                    this.total += 1;
                }

                //Restore Data items                
                foreach ( DataItem item in schemaInfo.DataItems)
                {
                    if (this.backWorker.CancellationPending) break;
                    try
                    {                        
                        this.backWorker.ReportProgress(50, "Import: " + item.Name + " ");
                        //extract to folder and load from file.
                        string sqlFile = this.ExtractFile(backupFile, item.FilePath, backupFolder);
                                         
                        //执行命令                         
                        string result = this.ImportData(dbProvider, item.Name, sqlFile, schemaInfo.DataFormat);
                        this.backWorker.ReportProgress(50, result);                        
                        lock (logLock)
                            log.WriteToBuffer(result);
                        //delete the file
                        File.Delete(sqlFile);
                    }
                    catch (Exception ex)
                    {
                        lock (logLock)
                            log.WriteToBuffer("Error:" + ex.Message);
                        this.backWorker.ReportProgress(50, "Error: " + ex.Message);
                    }
                }

            }
            finally
            {
                // Cleanup runs even if reading the schema or switching databases threw, so the
                // connection is closed and the original database is restored.
                dbProvider.ForceCloseConnection();
                if (currentDBName != null)
                    dbProvider.ChangeDatabase(currentDBName);
                //remove the temp folder
                try
                {
                    // Removing the temp folder is best effort; a failure here must not hide the
                    // outcome of the restore.
                    Directory.Delete(backupFolder,true);
                }
                catch (Exception)
                {

                }

                this.backWorker.ReportProgress(100, "Backup import has been finished.");

                
                //logging bulk import finished.
                this.BulkImportFinished();
            }
        }

        private string ExtractFile(string zipFile, string fileName, string exportFolder)
        {            
            using (ZipFile zip = Ionic.Zip.ZipFile.Read(zipFile))
            {
                ZipEntry e = zip[fileName];
                // The zip indexer's entry is checked again by exact name before extraction; if the
                // names differ, the method returns an empty string.
                if (e.FileName == fileName)
                {
                    string target = Path.Combine(exportFolder, fileName);
                    // The check runs before anything is written, so a rejected entry leaves the
                    // disk untouched.
                    EnsureInsideFolder(exportFolder, target, fileName);
                    e.Extract(exportFolder, ExtractExistingFileAction.OverwriteSilently);
                    return target;
                }
            }
            return "";
        }

        /// <summary>
        /// Resolves both paths to absolute form and requires the target to start with the folder
        /// plus a trailing separator. For example, with folder /tmp/123, the entry ../x.sql
        /// resolves to /tmp/x.sql and is rejected. Without the separator, /tmp/1234/a.sql would
        /// wrongly match /tmp/123.
        /// </summary>
        private static void EnsureInsideFolder(string folder, string path, string entryName)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            if (!Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Archive entry '" + entryName + "' points outside the extraction folder.");
            }
        }

        private string ExtractFile(string zipFile, string fileName, Stream stream)
        {
            using (ZipFile zip = Ionic.Zip.ZipFile.Read(zipFile))
            {
                ZipEntry e = zip[fileName];
                if (e.FileName == fileName)
                {
                    // Position is reset after extraction so the caller can read the stream from
                    // the start; the method itself always returns an empty string.
                    e.Extract(stream);
                    stream.Position = 0;                    
                }
            }
            return "";
        }

        /// <summary>
        /// Behaves like the folder-based ExtractFile: it returns the extracted file's path, not its
        /// contents.
        /// </summary>
        private string ExtractAsStr(string zipFile, string fileName, string exportFolder)
        {
            using (ZipFile zip = Ionic.Zip.ZipFile.Read(zipFile))
            {
                ZipEntry e = zip[fileName];
                if (e.FileName == fileName)
                {
                    string target = Path.Combine(exportFolder, fileName);
                    EnsureInsideFolder(exportFolder, target, fileName);
                    e.Extract(exportFolder, ExtractExistingFileAction.OverwriteSilently);
                    return target;
                }
            }
            return "";
        }
        /// <summary>
        /// 批量运行SQL
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="tableName"></param>
        /// <param name="filePath"></param>
        /// <param name="dataFormat"></param>
        /// <returns></returns>
        private string ImportData(Cymevio.Database.Provider.DatabaseProvider provider, string tableName, string filePath, string dataFormat)
        {            
            // The file extension decides the insert method; the dataFormat from the schema is
            // consulted only when the extension is neither .sql nor .jql. If neither test matches,
            // _ExecuteCommand takes the JQL path.
            string fileExt = Path.GetExtension(filePath);
            bool  isSQL = fileExt.Equals(".sql", StringComparison.OrdinalIgnoreCase);
            bool isJQL = fileExt.Equals(".jql", StringComparison.OrdinalIgnoreCase);
            if (!(isSQL || isJQL))
            {
                isSQL = dataFormat.Equals("SQL", StringComparison.OrdinalIgnoreCase);
                isJQL = dataFormat.Equals("JQL", StringComparison.OrdinalIgnoreCase);                
            }
            
            // A statement ends on any line whose trimmed text ends with this tag; a "DELIMITER $$"
            // line switches the tag to "$$" and drops any partly collected statement.
            string DELIMITER_TAG = ";";
            StringBuilder sb = new StringBuilder();
            using (StreamReader sr = new StreamReader(filePath, true))
            {
                // j counts statements since the last report, i2 is the percentage to report, and
                // num is the number of statements run so far.
                int j = 1;
                int i2 = 1;
                string cmdText;
                int num = 0;
                StringBuilder stringBuilder2 = new StringBuilder();
                while ((cmdText = sr.ReadLine()) != null)
                {
                    if (this.backWorker.CancellationPending) break;
                    cmdText = cmdText.TrimEnd();
                    cmdText = cmdText.TrimStart();
                    // Blank lines and lines starting with "--" or "#" are skipped, including
                    // inside a multi-line statement.
                    if (cmdText.Length != 0 && !cmdText.StartsWith("--") && !cmdText.StartsWith("#"))
                    {
                        if (cmdText.StartsWith("DELIMITER", StringComparison.OrdinalIgnoreCase))
                        {
                            DELIMITER_TAG = cmdText.Substring("DELIMITER".Length).Trim();
                            stringBuilder2.Clear();
                        }
                        else if (!cmdText.EndsWith(DELIMITER_TAG))
                        {
                            stringBuilder2.AppendLine(cmdText);
                        }
                        else
                        {                            
                            stringBuilder2.AppendLine(cmdText);
                            string commad = stringBuilder2.ToString();
                            stringBuilder2.Clear();
                            //Run Command                
                            this._ExecuteCommand(provider, sb, tableName, commad, isSQL);
                            // With step at 100, the first report comes at the 100th statement and
                            // shows num 99, since num is incremented afterwards; j then restarts
                            // at 1, so later reports follow every 100 statements. i2 reports 1, 6,
                            // …, 91 and then wraps back to 1.
                            if (j >= step)
                            {
                                this.backWorker.ReportProgress(i2, "Importing:" + num.ToString());
                                i2 += 5;
                                if (i2 > 95)
                                {
                                    i2 = 1;
                                }
                                if (j >= step)
                                {
                                    j = 0;
                                }
                            }
                            j++;
                            num++;
                        }
                    }
                }
                // Text left over at end of file with no closing delimiter still runs as one final
                // statement, followed by a 100% report.
                string commad2 = stringBuilder2.ToString();
                stringBuilder2.Clear();
                if (commad2.Length > 0)
                {
                    num++;                    
                    this._ExecuteCommand(provider, sb, tableName, commad2, isSQL);
                    this.backWorker.ReportProgress(100, "Imported:" + num.ToString());
                }
            }
            // The returned text lists only failed statements with their errors; an empty string
            // means every statement succeeded.
            return sb.ToString();
        }

        /// <summary>
        /// Failures are collected in sb instead of being thrown, so one bad row does not end the
        /// file; the shared error counter still rises, and the progress handler can cancel the run.
        /// </summary>
        private void _ExecuteCommand(Cymevio.Database.Provider.DatabaseProvider provider, StringBuilder sb, string tableName, string commad, bool isSQL)
        {
            try
            {
                if (isSQL)
                {
                    provider.ExecuteSQLInsert(tableName, commad.ToString());
                }
                else
                {
                    provider.ExecuteJQLInsert(tableName, commad.ToString());
                }
                this.success += 1;
            }
            catch (Exception ep1)
            {
                sb.AppendLine("Error:" + ep1.Message);
                sb.AppendLine("Command:" + commad);
                this.error += 1;
            }
        }

        private void BulkImportStarted(string sourceFile)
        {
            // Resets the counters again, so they start at zero even if this is called on its own.
            total = 0;
            success = 0;
            error = 0;
            lock (logLock)
            {
            // A new FileLogger is created for each run and is disposed in BulkImportFinished.
            log = new Cymevio.Common.IO.FileLogger(this.logFile);
            log.WriteToBuffer("\n---------------------------------------------------------------------------");
            log.WriteToBuffer(DateTime.Now.ToString() + ": Backup Import is started...");
            log.WriteLine("Backup Import from:" + sourceFile + "\n");
            log.WriteLine("");            
            log.FlushToFile();
            }
        }

        private void BulkImportFinished()
        {

            //calculate total
            total = success + error;
            lock (logLock)
            {
            log.WriteLine("");
            log.WriteToBuffer("+-----------------------------Backup Import Summary-------------------------+");
            log.WriteToBuffer("+");
            log.WriteToBuffer("+ " + string.Format("Total:{0} Success:{1} Failed:{2}", this.total, this.success, this.error));
            log.WriteToBuffer("+");
            log.WriteToBuffer("+---------------------------------------------------------------------------+");
            log.WriteToBuffer(DateTime.Now.ToString() + ": Backup Import has been finished.");

            log.FlushToFile();
            // close the writer.
            log.Dispose();
            // Clearing the field makes the progress handler's null check skip log writes after the
            // run.
            log = null;
            }
        }
        #region IDbLogService 成员

        /// <summary>
        /// IDbLogService callback: non-empty messages not starting with "--" are reported at the
        /// rotating percentage, which advances on every call. Starting from 10, it runs 10, 15, …,
        /// 95 and then 5.
        /// </summary>
        public void Log(int step, string msg)
        {
            if (!string.IsNullOrEmpty(msg) && !msg.StartsWith("--"))
            {
                this.backWorker.ReportProgress(stepValue, msg);                
            }
            stepValue += 5;
            if (stepValue >= 100)
            {
                stepValue = 5;
            }
        }

        /// <summary>
        /// The message text is not reported; an empty report is sent instead, and the progress
        /// handler uses it to recheck the error limit.
        /// </summary>
        public void LogError(int step, string msg)
        {
            stepValue += 5;
            if (stepValue >= 100)
            {
                stepValue = 5;
            }
            this.backWorker.ReportProgress(stepValue, "");
        }

        #endregion

        public void Dispose()
        {
            // The disposed flag guards only the logger reset; the worker is disposed and cleared
            // whenever it is still set.
            if (!this.disposed)
            {
                if (log != null)
                {
                    log = null;
                }
                this.disposed = true;
            }

            if (this.backWorker != null)
            {
                this.backWorker.Dispose();
                this.backWorker = null;
            }
        }
        #endregion
    }
}
