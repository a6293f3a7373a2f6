/*
 * Loads tables from a package file into a database on a BackgroundWorker, with an optional text
 * log. ImportData stores the provider and starts the worker with an ImportWrapper;
 * backWorker_DoWork hands it to Import. Import opens the package to get each table's entry names
 * and walks the caller's source-to-target table map. For each table, CreateTargetTable may first
 * create the target from the table's .syn entry; then every entry is extracted and inserted, JSON
 * as text and other entries as a stream. The success and error counters add up over the run, and
 * the completion handler writes them to the log summary before raising the final event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Provider;
using System.ComponentModel;
using Cymevio.Database.Objects;
using Cymevio.Common.Util;
using Cymevio.Common.IO;
using Cymevio.Database.Enterprise.Package;

namespace Cymevio.Database.Enterprise
{
    public class PackageImportManager : BaseExportManager
    {
        public class ImportWrapper
        {
            public DatabaseProvider provider;
            public string gzipFile;
            public Dictionary<string, string> dic;
            public string password;
            public int errorLimit;

            public ImportWrapper(DatabaseProvider provider, string gzipFile, Dictionary<string, string> dic, string password, int errorLimit)
            {
                this.provider = provider;
                this.gzipFile = gzipFile;
                this.dic = dic;
                this.password = password;
                this.errorLimit = errorLimit;
            }
        }

        /// <summary>
        /// Run counters: Import sums error and success over all tables, and BulkImportFinished sets
        /// total to their sum. BulkImportStarted resets them, which happens only when a log path is
        /// set.
        /// </summary>
        public long error;
        private FileLogger log;
        private readonly string logFile;
        private PackageManager packManager = new PackageManager();
        private DatabaseProvider provider;

        private readonly BackgroundWorker importWorker = new BackgroundWorker();
        public long success;
        public long total;

        public PackageImportManager(string logFile)
        {
            InitBackWorker();
            this.logFile = logFile;
        }

        public void InitBackWorker()
        {
            // set up a new background task to perform calculation
            // if we want to perform cancel and progress report we need to set this to true
            importWorker.WorkerReportsProgress = true;
            importWorker.WorkerSupportsCancellation = true;
            importWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            importWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            importWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        /// <summary>
        /// The log is flushed on every message so it stays current during a long import; with an
        /// empty log path there is no log and nothing is written.
        /// </summary>
        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            log?.WriteLine( (string)e.UserState );
            log?.FlushToFile();
            FireEvent(e.ProgressPercentage, (string)e.UserState, Status.Progessing);
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Writes the summary and disposes the log before any completion event, for failed and
            // cancelled runs too.
            BulkImportFinished();

            if (e.Error != null)
            {
                FireEvent(50, e.Error.Message, Status.Error);
                return;
            }
            if (e.Cancelled)
            {
                FireEvent(50, "Package import has been canceled.", Status.Cancelled);
                return;
            }
            FireEvent(100, "", Status.Finished);
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs dev)
        {
            ImportWrapper wrapper = dev.Argument as ImportWrapper;
            Import(dev, wrapper.provider, wrapper.gzipFile, wrapper.dic, wrapper.password, wrapper.errorLimit);
        }

        /// <summary>
        /// The keys of the package map are the table names; the entry lists are not returned.
        /// </summary>
        public List<string> GetAvailableTables(string zipFile, string password)
        {
            List<string> availableList = new List<string>();

            Dictionary<string, List<string>> fileDic = packManager.OpenPackage(zipFile, password);
            
            foreach( string tableName in fileDic.Keys)
            {
                availableList.Add(tableName);
            }

            return availableList;
        }

        /// <summary>
        /// Returns immediately; results and errors arrive through the worker events.
        /// </summary>
        public void ImportData(DatabaseProvider provider, string zipFile, Dictionary<string, string> dic, string password, int errorLimit)
        {
            this.provider = provider;
            ImportWrapper wrapper = new ImportWrapper(provider, zipFile, dic, password, errorLimit);
            importWorker.RunWorkerAsync(wrapper);
        }

        private void Import(DoWorkEventArgs dve, DatabaseProvider provider, string zipFile, Dictionary<string, string> dic, string password, int errorLimit)
        {
            BulkImportStarted( zipFile );
            string error = string.Empty;

            try
            {
                provider.ForceOpenConnection();

                // Maps each table name in the package to its entry names. The keys of dic must be
                // among these names, or the lookup below throws KeyNotFoundException and the run
                // ends with Error.
                Dictionary<string, List<string>> fileDic = packManager.OpenPackage(zipFile, password);

                // This local total shadows the public total field and only drives progress.
                int total = dic.Keys.Count;
                int i = 1;
                foreach (string tableName in dic.Keys)
                {
                    // Both break and return pass through finally, which closes the connection and
                    // deletes the extracted temp files.
                    if (importWorker.CancellationPending)
                    {
                        dve.Cancel = true;
                        break;
                    }

                    string targetTableName = dic[tableName];

                    // Progress at the start of table i, e.g. with 5 tables, table 2 reports
                    // (2-1)*100/5 = 20.
                    int progress = (i - 1) * 100 / total;
                    importWorker.ReportProgress(progress, "------------------------------------------------------------------------------");
                    importWorker.ReportProgress(progress, string.Format("Importing data from:{0} to:{1}...", tableName, targetTableName));

                    bool tableIsCreated;
                    // A false result means the new table could not be created; the table is
                    // skipped, but i still advances, so progress stays in step.
                    if (CreateTargetTable(provider, zipFile, password, tableName, targetTableName, out tableIsCreated))
                    {
                        // A newly created table takes the source table name, so the rows go there
                        // and not to the #CreateNewTable# marker.
                        if (tableIsCreated)
                        {
                            targetTableName = tableName;
                        }
                        // This local list of entry names shadows the inherited fileList, which
                        // holds the temp files for DeleteFiles.
                        List<string> fileList = fileDic[tableName];
                        if (error.Length > 0)
                        {
                            log?.WriteLine(error);
                        }
                        log?.FlushToFile();

                        // Per-table counters, filled by the providers through ref across all
                        // entries of the table and then added to the run counters.
                        long success = 0;
                        long errorCount = 0;

                        foreach (string file in fileList)
                        {
                            if (importWorker.CancellationPending)
                            {
                                dve.Cancel = true;
                                return;
                            }

                            // A null stream skips the entry without counting it.
                            Stream stream = packManager.ExractFile(zipFile, file, password );
                            if (stream != null)
                            {
                                error = string.Empty;
                                // JSON entries are read whole into a string for InsertJsonData;
                                // other entries are streamed to InsertData with no target object,
                                // only the target table name.
                                if (file.EndsWith(".json"))
                                {
                                    StreamReader sr = new StreamReader(stream);
                                    string text = sr.ReadToEnd();
                                    provider.InsertJsonData(text, targetTableName, ref success, ref errorCount, errorLimit);
                                }
                                else
                                {
                                    provider.InsertData(stream, null, targetTableName, ref success, ref errorCount, errorLimit);
                                }
                                stream.Dispose();

                                if (error.Length > 0)
                                {
                                    log?.WriteLine(error);
                                }
                            }
                        }

                        log?.FlushToFile();
                        this.success += success;
                        this.error += errorCount;
                        long tableTotal = success + errorCount;
                        // Progress at the end of table i, e.g. table 2 of 5 reports 40.
                        progress = i * 100 / total;
                        importWorker.ReportProgress(progress, string.Format("Total:{0} Success:{1} Error:{2}", tableTotal, success, errorCount));
                        importWorker.ReportProgress(progress, string.Format("Data is imported from:{0} to:{1}...", tableName, targetTableName));
                    }
                    i++;

                }
                log?.FlushToFile();
            }
            finally
            {
                provider.ForceCloseConnection();
                DeleteFiles();
                log?.WriteLine(error);
                log?.FlushToFile();
            }
        }

        private bool CreateTargetTable(DatabaseProvider provider, string zipFile, string password, string tableName, string targetTable, out bool tableIsCreated )
        {
            // Any target name other than the marker means an existing table: nothing is created
            // and the import goes ahead.
            if (targetTable != "#CreateNewTable#" )
            {
                tableIsCreated = false;
                return true;
            }
            try
            {
                // The temp name joins the table name, the current tick count and .syn, so repeated
                // calls get distinct files.
                string synFile = Path.Combine(Path.GetTempPath(), tableName + DateTime.Now.Ticks.ToString() + ".syn");
                packManager.ExractFile(zipFile, tableName + ".syn",synFile,password  );
                // Registered before reading, so DeleteFiles removes it at the end of Import even
                // when the statement below fails.
                fileList.Add(synFile);
                string tableStr = File.ReadAllText(synFile);

                // The .syn text is run as one statement against the target; any failure is logged
                // and the table is skipped.
                provider.ExecuteNonQuery(tableStr);
                tableIsCreated = true;
            }
            catch (Exception x)
            {
                log?.WriteLine("Could not create table:" + tableName + " Reason:" + x.Message);
                tableIsCreated = false;
                return false;
            }
            return true;
        }

        public void CancelImport()
        {
            // Stops an insert in progress as well as the worker, since the worker only checks for
            // cancellation between tables and entries.
            provider.CancelInsertDataTable();
            importWorker.CancelAsync();
        }
        private void BulkImportStarted(string sourceFile)
        {
            if (logFile == "")
                return;

            total = 0;
            error = 0;
            success = 0;

            log = new FileLogger(logFile);
            log.WriteToBuffer("------------------------------------------------------------------------------");
            log.WriteToBuffer(DateTime.Now.ToString() + ": Data Package import has been started...");
            log.WriteLine( "Importing Data Package:" + sourceFile + "\n");
            log.FlushToFile();
        }

        private void BulkImportFinished()
        {
            if (logFile == "")
                return;

            // The summary total is derived here, e.g. 950 successes and 50 errors give 1000.
            total = success + error;

            log.WriteLine( "");
            log.WriteToBuffer("+--------------------------Package Import Summary Report-----------------------+");
            log.WriteToBuffer("+" );
            log.WriteToBuffer(string.Format("+ Total:{0} Success:{1} Error:{2}", total, success, error));
            log.WriteToBuffer("+");
            log.WriteToBuffer("+-----------------------------------------------------------------------------+");
            log.WriteToBuffer(DateTime.Now.ToString() + ": Package data import has been finished.");
            log.FlushToFile();
            log.Dispose();
        }
    }
}
