/*
 * Runs a SQL script file against the provider on a BackgroundWorker. ImportData reads the file
 * line by line and collects lines into batches that close at the first line ending in a semicolon
 * once about 100 lines have gathered. Each batch goes to a SqlQueryEngine, whose OnQueryResult
 * events log failed statements, report progress and add to the total, success and error counters.
 * The run stops by throwing once cancelImport is set, and the finish event carries either the
 * exception message or the final counts.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Cymevio.Common.IO;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Query.Engine;
using Cymevio.Common.Framework.Base;

#endregion

namespace Cymevio.Database.Logic.Import
{
    /// <summary>
    /// Import Manager
    /// </summary>
    public class BulkSqlImportManager : BaseIEManager, IDisposable
    {
        public long error = 0;
        private int logCounter = 0;
        private int msgTotal;
        public long success = 0;
        public long total = 0;

        #region Import Thread Classes

        private readonly DatabaseProvider provider;
        /// <summary>
        /// Created in the constructor with the same provider and subscribed to
        /// sqEngine_OnQueryResult; Dispose unsubscribes it.
        /// </summary>
        private SqlQueryEngine sqEngine;
        private FileLogger log = null;
        private readonly string logFile;

        /// <summary>
        /// SQL information
        /// </summary>
        public class ThreadInfo
        {
            /// <summary>
            /// Error Limit
            /// </summary>
            public int ErrorLimit;

            /// <summary>
            /// File Path
            /// </summary>
            public string FilePath;
        }

        #endregion

        #region Background Worker

        /// <summary>
        /// Background Worker
        /// </summary>
        private BackgroundWorker backWorker = new BackgroundWorker();

        #endregion

        private int breakAfterError = 100;
        /// <summary>
        /// Line count at which ImportData starts looking for a statement end.
        /// </summary>
        private readonly int step = 100;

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
            // An exception from ImportData, including the cancellation exception, arrives as
            // e.Error, so its message replaces the counts in the finish text.
            if (e.Error != null)
            {
                FireFinishEvent(e.Error.Message);
            }
            else
            {
                string result = string.Format("Import is finished.\nTotal:{0} Success:{1} Error:{2}",
                                                                total,
                                                                success, error);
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
            // The single ThreadInfo argument carries the path and the error limit from
            // DoImportData to the worker thread.
            ThreadInfo thInfo = e.Argument as ThreadInfo;
            ImportData(thInfo.FilePath, thInfo.ErrorLimit);
            if (backWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
                e.Result = "SQL importing has been finished.";
        }

        #endregion

        #region Query Engine

        /// <summary>
        /// Row results log failed statements, flush the log once logCounter reaches 1000 and report
        /// status every 50 rows; total results add their counters only once finished, and every
        /// total result checks the error limit.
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
                                } if (msgTotal == 50)
                {
                    // Because msgTotal is compared before the increment, the first status message
                    // comes on the 51st row and later ones every 50 rows.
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
                // Reaching the limit calls CancelImport; ImportData checks cancelImport after each
                // line.
                if (error >= breakAfterError)
                    CancelImport();
            }
            
                // Counts every result, row or total, toward the next flush.
                logCounter++;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Bulk sql creator
        /// </summary>
        /// <param name="log"></param>
        /// <param name="provider"></param>
        public BulkSqlImportManager(string log, DatabaseProvider provider)
        {
            this.provider = provider;

            InitializeBackgoundWorker();

            sqEngine = new SqlQueryEngine(provider);
            // The handler is attached once per instance; Dispose removes it with an equal
            // delegate, which matches because delegates compare by target and method.
            sqEngine.OnQueryResult +=new BaseQueryEngine.QueryResult<BaseQueryInfo>(sqEngine_OnQueryResult);
            logFile = log;
        }

        /// <summary>
        /// Start export
        /// </summary>
        public void DoImportData(string filePath, int breakAfter)
        {
            var thInfo = new ThreadInfo();
            thInfo.FilePath = filePath;
            thInfo.ErrorLimit = breakAfter;

            // RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
            // earlier file.
            backWorker.RunWorkerAsync(thInfo);
        }

        #endregion


        #region Ďrivate Methods

        #region Import Data

        /// <summary>
        /// Import bulk data
        /// </summary>
        /// <param name="filePath"></param>
        private void ImportData(string filePath, int breakAfter)
        {
            backWorker.ReportProgress(5, "Importing has been started...");

            #region Init report
            total = 0;
            error = 0;
            success = 0;

            #endregion

            // The limit from DoImportData replaces the default 100 before any query runs.
            breakAfterError = breakAfter;
            BulkImportStarted(filePath);

            // Opened once for the whole file and closed in the finally block.
            provider.ForceOpenConnection();

            try
            {
                StringBuilder strBuilder = new StringBuilder();
                using (StreamReader reader = new StreamReader(filePath, true))
                {
                    string line;
                    int counter = 0;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each line keeps a newline, so statements spanning several lines reach
                        // the engine intact.
                        strBuilder.Append(line + "\n");
                        // With step 100, the line read when counter is 100 is the 101st. If it
                        // ends with a semicolon, the 101 buffered lines run as one batch and
                        // counter restarts at 1 after the increment below, so later batches hold
                        // 100 lines. If not, counter-- followed by counter++ keeps counter at 100,
                        // so each next line is tested. The ordinal test checks the very last
                        // character, so COMMIT; followed by a space does not close a batch.
                        if (counter == step)
                            if (line.EndsWith(";", StringComparison.Ordinal))
                            {
                                sqEngine.ExecuteQuery(strBuilder.ToString());
                                strBuilder.Remove(0, strBuilder.Length);
                                counter = 0;
                            }
                            else
                            {
                                counter--;
                            } if (cancelImport)
                        {
                            // The flag is cleared before throwing so the next run starts
                            // uncancelled; the exception leaves through the finally block and
                            // reaches RunWorkerCompleted as e.Error.
                            cancelImport = false;
                            throw new Exception(
                                "Bulk import has been canceled because maximum number of errors has been exceeded. Number of errors are:" +
                                error);
                        }
                        counter++;
                    }
                    // Runs the lines left after the last batch, which may be fewer than 100 and
                    // need not end in a semicolon.
                    sqEngine.ExecuteQuery(strBuilder.ToString());
                }
            }
            finally
            {
                provider.ForceCloseConnection();
                // Also run when an exception is thrown, so a cancelled or failed run still writes
                // its buffered errors and summary and disposes the log.
                BulkImportFinished();
            }
        }

        /// <summary>
        /// Log Start
        /// </summary>
        /// <param name="sourceFile"></param>
        private void BulkImportStarted(String sourceFile)
        {
            #region Init report
            total = 0;
            error = 0;
            success = 0;

            // A new FileLogger is created for each run and disposed by BulkImportFinished at the
            // end of the same run.
            log = new FileLogger(logFile);
            log.WriteToBuffer(
                "\n+---------------------------------------------------------------------------+");
            log.WriteToBuffer(
                DateTime.Now + ": SQL import is started...");


            log.WriteLine("Importing SQL from:" + sourceFile + "\n");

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
                "+-----------------------------SQL Import Summary Report-------------------------+");
            log.WriteToBuffer("+");
            log.WriteToBuffer("+ " + String.Format("Total:{0} Success:{1} Failed:{2}", total, success, error));


            log.WriteToBuffer("+");
            log.WriteToBuffer(
                "+---------------------------------------------------------------------------+");
            log.WriteToBuffer(
                DateTime.Now + ": SQL import has been finished.");
            log.FlushToFile();
            // The log is disposed here; the next run's BulkImportStarted creates a new one.
            log.Dispose();
        }

        private bool disposed = false;

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Detaches the engine handler once, guarded by disposed, and disposes the worker. After
        /// this DoImportData would find backWorker null, so the manager must not be reused.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (sqEngine != null)
                {
                    sqEngine.OnQueryResult -= new BaseQueryEngine.QueryResult<BaseQueryInfo>(sqEngine_OnQueryResult);
                    sqEngine = null;
                }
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
    }
}
