/*
 * Runs a file import on a BackgroundWorker and logs it. ImportData stores the provider and
 * options, wraps the arguments in an ImportWrapper and starts the worker. The DoWork handler calls
 * Import, which opens the connection and blocks on the reader's ReadFile, passing this object as
 * the callback. The reader returns parsed data through DataSetSubResult or JsonSubResult, which
 * insert it through the provider and report progress. Each progress report is logged and raised
 * again through FireEvent, and completion writes a summary from the success and error counters.
 */
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.IO;
using Cymevio.Database.Data;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Provider;
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;

namespace Cymevio.Database.Enterprise.Import.Xml
{
    public class BaseTextImportManager : BaseIEManager, IReaderSubResultCallback
    {
        /// <summary>
        /// Replaced by LogImportStarted at the start of each import and disposed by
        /// LogImportFinished.
        /// </summary>
        private FileLogger log;
        private readonly string logFile;
        internal DatabaseProvider provider;
        /// <summary>
        /// The provider updates success and error through ref parameters; total is set to their sum
        /// only when the import finishes.
        /// </summary>
        public long success;
        public long total;
        public long error;
        internal ILocalizationProvider locProvider;
        internal ImportOptions options;
        internal ITextDataReader importService;
        protected BackgroundWorker importWorker;

        public BaseTextImportManager(ILocalizationProvider locProvider, string logFile)
        {
            // The default reader is XML; subclasses such as JsonImportManager replace it in their
            // own constructors, which run after this one.
            importService = new XmlToDataSetReader();
            InitBackWorker();
            this.locProvider = locProvider;
            this.logFile = logFile;
            log = new FileLogger(this.logFile);
        }

        /// <summary>
        /// Initialises the back worker.
        /// </summary>
        public void InitBackWorker()
        {
            // The guard makes repeated calls harmless, so the handlers are attached only once.
            if (importWorker != null)
            {
                return;
            }

            importWorker = new BackgroundWorker();
            importWorker.WorkerReportsProgress = true;
            importWorker.WorkerSupportsCancellation = true;
            importWorker.DoWork += backWorker_DoWork;
            importWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
            importWorker.ProgressChanged += backWorker_ProgressChanged;
        }

        /// <summary>
        /// Handles the ProgressChanged event of the backWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each non-null message of a ProgressInfo goes to the log, and the file is flushed on
            // every report. Only InfoMsg is passed on to listeners, and it may be null.
            if (e.UserState is ProgressInfo)
            {
                ProgressInfo info = (ProgressInfo)e.UserState;
                if (info.InfoMsg != null)
                {
                    log.WriteLine(info.InfoMsg);
                }
                if (info.LogMsg != null)
                {
                    log.WriteLine(info.LogMsg);
                }
                if (info.ErrorMsg != null)
                {
                    log.WriteLine(info.ErrorMsg);
                }
                log.FlushToFile();
                base.FireEvent(e.ProgressPercentage, info.InfoMsg, Status.Processing);
            }
            else
            {
                // Any other user state is forwarded as its ToString() text.
                base.FireEvent(e.ProgressPercentage, e.UserState.ToString(), Status.Processing);
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the backWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The summary is written first, so it reaches the log on error and cancellation too.
            // Errors and cancellations report 50 percent; success reports 100.
            LogImportFinished();
            if (e.Error != null)
            {
                base.FireEvent(50, e.Error.Message, Status.Error);
                return;
            }
            if (e.Cancelled)
            {
                base.FireEvent(50, "Data import has been canceled.", Status.Canceled);
                return;
            }
            base.FireEvent(100, "", Cymevio.Common.Framework.Base.BaseIEManager.Status.Finished);
        }

        /// <summary>
        /// Handles the DoWork event of the backWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="dev">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void backWorker_DoWork(object sender, DoWorkEventArgs dev)
        {
            // The argument is the ImportWrapper built in ImportData.
            ImportWrapper wrapper = dev.Argument as ImportWrapper;
            Import(dev, wrapper.provider, wrapper.gzipFile, wrapper.password, wrapper.errorLimit, wrapper.options);
        }

        /// <summary>
        /// Import Data 
        /// </summary>
        public virtual void ImportData(DatabaseProvider provider, string zipFile, string password, int errorLimit, ImportOptions options)
        {
            // provider and options are set on the instance before the worker starts, because the
            // sub-result callbacks read them from these fields, not from the wrapper.
            this.options = options;
            this.provider = provider;
            var wrapper = new ImportWrapper(provider, options, zipFile, password, errorLimit);
            // RunWorkerAsync throws InvalidOperationException if a previous import is still
            // running on this worker.
            importWorker.RunWorkerAsync(wrapper);
        }

        /// <summary>
        /// Blocks on the read, so DoWork returns only after the read has finished.
        /// </summary>
        private void Import(DoWorkEventArgs dve, DatabaseProvider provider, string importFile, string password, int errorLimit, ImportOptions options)
        {
            importWorker.ReportProgress(10, new ProgressInfo { LogMsg = "Data import has been started..." });
            LogImportStarted(options.SourceFullPath);
            string logOutput = string.Empty;
            try
            {
                provider.ForceOpenConnection();
                // GetAwaiter().GetResult() waits synchronously and rethrows the task's own
                // exception. The catch below turns that exception into an error report, so it
                // doesn't fail the worker.
                this.importService.ReadFile(this, null, importFile, options.ErrorLimit, options.CultureInfo).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                // The inner exception's message is appended when there is one; otherwise the same
                // message appears twice.
                Exception innerEx = e.InnerException != null ? e.InnerException : e;
                importWorker.ReportProgress(10, new ProgressInfo { ErrorMsg = "Error:" + e.Message + "  " + innerEx.Message });
            }
            finally
            {
                // The connection is closed and the log flushed whether or not the read failed.
                provider.ForceCloseConnection();
                log.WriteLine(logOutput);
                log.FlushToFile();
            }
        }

        public override void CancelImport()
        {
            // Each call is null-conditional; before ImportData has run, provider is still null and
            // is skipped.
            importService?.Cancel();
            provider?.CancelInsertDataTable();
            importWorker?.CancelAsync();
        }

        private void LogImportStarted(string sourceFile)
        {
            // With an empty log file name nothing is logged, and the counters are not reset
            // either.
            if (logFile == "")
            {
                return;
            }
            total = 0;
            error = 0;
            success = 0;
            log = new FileLogger(this.logFile);
            log.WriteToBuffer("\n+---------------------------------------------------------------------------+");
            log.WriteToBuffer(DateTime.Now.ToString() + ": Data import has been started...");
            log.WriteLine("Importing data from:" + sourceFile + "\n");
            log.WriteLine("");
            log.FlushToFile();
        }

        /// <summary>
        /// Logs the stop.
        /// </summary>
        private void LogImportFinished()
        {
            if (logFile == "")
            {
                return;
            }
            // For example, 90 successes and 10 errors give "Total:100".
            total = success + error;
            log.WriteToBuffer(DateTime.Now.ToString() + ": Data import has been finished.\n");
            log.WriteToBuffer("+--------------------------Import Summary Report-----------------------+");
            log.WriteToBuffer("+");
            log.WriteToBuffer(string.Format("+ Total:{0} Success:{1} Error:{2}", total, success, error));
            log.WriteToBuffer("+");
            log.WriteToBuffer("+-----------------------------------------------------------------------------+");
            log.FlushToFile();
            log.Dispose();
        }

        public virtual void DataSetSubResult(DataSet result)
        {
            int i = 1;
            int percent = 1;
            // The percent counts only non-empty tables but divides by all of them. With four
            // tables where the second is empty, the reports are 25, 50 and 75.
            foreach (DataTable dataTable in result.Tables)
            {
                if (dataTable.Rows.Count != 0)
                {
                    try
                    {
                        ProgressInfo send = new ProgressInfo();
                        send.InfoMsg = string.Format("Import:'{0}' Items:{1}", dataTable.TableName, dataTable.Rows.Count);
                        importWorker.ReportProgress(percent, send);
                        var result1 = this.provider.InsertDataTable(dataTable, dataTable.TableName, ref success, ref error, options.ErrorLimit);
                        percent = i * 100 / result.Tables.Count;
                        importWorker.ReportProgress(percent, new ProgressInfo { LogMsg = result1 });
                    }
                    catch (Exception ex)
                    {
                        Exception innerEx = ex.InnerException != null ? ex.InnerException : ex;
                        importWorker.ReportProgress(10, new ProgressInfo { ErrorMsg = ex.Message + " " + innerEx.Message });
                    }
                    i++;
                }
            }

            // The rows of every table are cleared after the inserts; the DataSet the reader passed
            // keeps its schema.
            foreach (DataTable dataTable in result.Tables)
            {
                dataTable.Rows.Clear();
            }
        }

        /// <summary>
        /// Does nothing here; JsonImportManager overrides it.
        /// </summary>
        public virtual void JsonSubResult(string tableName, System.Collections.Generic.List<string> items)
        {
        }

        /// <summary>
        /// Any combination of the three fields may be set, and null fields are skipped when
        /// logging.
        /// </summary>
        public struct ProgressInfo
        {
            public string ErrorMsg;
            public string InfoMsg;
            public string LogMsg;
        }
    }
}
