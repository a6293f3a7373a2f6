/*
 * Copies rows from the tables of one database connection into tables of a target provider on a
 * BackgroundWorker, reporting progress and writing an optional text log. ImportData stores the
 * target provider and hands all arguments to the worker in an ImportWrapper; backWorker_DoWork
 * unpacks them into DoImport. DoImport builds a source provider from the connection data and walks
 * the source-to-target table map, calling the private ImportData for each table. That method pages
 * through the source rows, exports each page to a stream, inserts it into the target and adds to
 * the run totals. ImportStarted creates the log, and ImportFinished, run from the completion
 * handler, writes the summary and disposes the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Provider;
using System.ComponentModel;
using Cymevio.Database.Objects;
using Cymevio.Common.IO;
using Cymevio.Database.Enterprise.Package;

namespace Cymevio.Database.Enterprise
{
    public class DataImportManager : BaseIEManager
    {
        /// <summary>
        /// Bundles the ImportData arguments, because RunWorkerAsync passes a single object to the
        /// DoWork handler.
        /// </summary>
        public class ImportWrapper
        {
            public DatabaseProvider provider;
            public ConnectionData conData;
            public Dictionary<DbObject, DbObject> dic;
            public string password;
            public int errorLimit;

            public ImportWrapper(DatabaseProvider provider, ConnectionData conData, Dictionary<DbObject, DbObject> dic, string password, int errorLimit)
            {
                this.provider = provider;
                this.conData = conData;
                this.dic = dic;
                this.password = password;
                this.errorLimit = errorLimit;
            }
        }

        public int errorLimit;

        /// <summary>
        /// Created by ImportStarted on the worker thread and disposed by ImportFinished; it stays
        /// null when the log path is empty, which the ?. calls rely on.
        /// </summary>
        private FileLogger log;
        private readonly string logFile;
        private DatabaseProvider provider;
        /// <summary>
        /// Row totals summed over all tables of a run by the private ImportData and reset by
        /// ImportStarted; only the summary report reads them.
        /// </summary>
        private long totalData;
        private long totalError;
        private long totalSuccess;

        private BackgroundWorker importWorker;

        /// <summary>
        /// An empty log path turns off log creation; the progress and finish handlers then skip
        /// the log.
        /// </summary>
        public DataImportManager(string log)
        {
            InitBackWorker();
            logFile = log;
        }

        public void ImportData(DatabaseProvider provider, ConnectionData conData, Dictionary<DbObject, DbObject> tableList, string password, int errorLimit)
        {
            // A second call while a run is active is ignored; RunWorkerAsync would throw
            // InvalidOperationException on a busy worker.
            if (importWorker.IsBusy)
                return;

            // Kept so CancelImport can stop an insert in progress on the target.
            this.provider = provider;
            ImportWrapper wrapper = new ImportWrapper(provider, conData, tableList, password, errorLimit);
            importWorker.RunWorkerAsync(wrapper);
        }

        private void DoImport(DoWorkEventArgs dve, DatabaseProvider targetProvider, ConnectionData condata, Dictionary<DbObject, DbObject> dic, string password, int errorLimit)
        {
            ImportStarted(condata.ConnectionName);
            string error = string.Empty;

            try
            {
                targetProvider.ForceOpenConnection();

                // The source side is a new provider whose type and connection string come from
                // conData, separate from the target provider.
                DatabaseProvider sourceProvider = ProviderFactory.CreateProvider( condata.ProviderType );
                sourceProvider.Connect(condata.ConnectionString);
                sourceProvider.LoadDatabaseList(true);

                int total = dic.Keys.Count;
                int i = 1;
                foreach (DbObject dbo in dic.Keys)
                {
                    // Checked before each table; returning here still runs the finally block,
                    // which closes the target connection.
                    if (importWorker.CancellationPending )
                    {
                        dve.Cancel = true;
                        return;
                    }
                    DbObject targetdbo = dic[dbo];

                    // Progress at the start of table i out of total, e.g. with 4 tables, table 3
                    // reports (3-1)*100/4 = 50.
                    int progress = (i - 1) * 100 / total;
                    importWorker.ReportProgress(progress, "Import from:'" + dbo.Name + "'  to:'" + targetdbo.Name + "'");
                    try
                    {
                        ImportData(dbo, targetdbo, sourceProvider, targetProvider, dve, importWorker, errorLimit);
                        progress = i * 100 / total;
                    }
                    catch (Exception x)
                    {
                        // A failing table is reported and the loop goes on with the next one, so
                        // one bad table does not end the run.
                        importWorker.ReportProgress(progress, string.Format("Error:{0}", x.Message));
                    }
                    i++;
                }
            }
            finally
            {
                targetProvider.ForceCloseConnection();
                log?.WriteLine(error);
                log?.FlushToFile();
            }
        }

        /// <summary>
        /// Copies one table page by page. successCount and errorCount are filled by InsertData
        /// through ref and carry over from page to page, so after the loop they hold the table's
        /// totals.
        /// </summary>
        private string ImportData( DbObject sourcedbo, DbObject targetdbo, DatabaseProvider sourceProvider, DatabaseProvider targetProvider,
                                 DoWorkEventArgs dwe, BackgroundWorker exportWorker, int errorLimit )
        {
            if (exportWorker.CancellationPending)
                return "Cancelled";

            string ret = "";
            long totalCount = 0;
            long errorCount = 0;
            long successCount = 0;
            
            if( sourcedbo == null )
            {
                throw new Exception("Could not find the object:" + sourcedbo.Name );
            }

            // Pages are derived from the source row count with 2000 as the step argument; each key
            // is a page start, and its value is the end limit passed with it to ExportData.
            long allRowCount = sourceProvider.GetRowCountAsLong(sourcedbo.QualifiedName);
            Dictionary<int, int> pageList = sourceProvider.ComputeSelectStepsAsLong(allRowCount, 2000);
            
            string error = string.Empty;

            int i = 1;
            int progress = 10;

            foreach (int startLimit in pageList.Keys)
            {
                // A cancel between pages stops the table but still adds the rows inserted so far
                // to the run totals below.
                if( exportWorker.CancellationPending )
                {
                    dwe.Cancel = true;
                    break;
                }

                int endLimit = pageList[ startLimit ];

                MemoryStream stream = sourceProvider.ExportData( sourcedbo, startLimit, endLimit);

                targetProvider.InsertData(stream, targetdbo, targetdbo.Name, ref successCount, ref errorCount, errorLimit);

                // Each page's stream is disposed before the next page is exported.
                stream.Dispose();

                // Progress within the table, e.g. 3 pages report 33, 66 and 100.
                progress = i * 100 / pageList.Keys.Count;
                exportWorker.ReportProgress(progress, string.Format("Import from '{0}'...%{1} ", sourcedbo.Name, progress));

                i++;
            }
            
            totalCount = successCount + errorCount;

            if (error.Length > 0)
            {
                exportWorker.ReportProgress(100, error);
            }
            totalData += totalCount;
            totalError += errorCount;
            totalSuccess += successCount;

            return ret;
        }

        public override void CancelImport()
        {
            // Stops the current insert on the target as well as the worker, because a cancel
            // request is otherwise only seen between tables and pages.
            provider.CancelInsertDataTable();
            importWorker.CancelAsync();
        }

        private void ImportStarted( string sourceFile )
        {
            // An empty log path skips both the log and the reset of the totals; the totals are
            // only reported through that log.
            if (logFile == "")
                return;

            totalData = 0;
            totalError = 0;
            totalSuccess = 0;

            log = new FileLogger(logFile);
            log.WriteToBuffer(DateTime.Now.ToString() + ": Data import has been started...");
            log.WriteLine("Importing data from:" + sourceFile + "\n");

            log.FlushToFile();
        }

        /// <summary>
        /// Runs after the worker ends, whatever the outcome, so the summary is also written for
        /// cancelled and failed runs.
        /// </summary>
        private void ImportFinished()
        {
            if (logFile == "")
                return;

            log.WriteToBuffer(DateTime.Now.ToString() + ": Data import has been finished.\n");

            log.WriteToBuffer("+--------------------------Data Import Summary Report-----------------------+");
            log.WriteToBuffer("+" );
            log.WriteToBuffer(string.Format("+ Total:{0} Success:{1} Error:{2}", totalData, totalSuccess, totalError));
            log.WriteToBuffer("+");
            log.WriteToBuffer("+----------------------------------------------------------------------------+");
            log.FlushToFile();
            log.Dispose();
        }

        public void InitBackWorker()
        {
            importWorker = new BackgroundWorker();

            // set up a new background task to perform calculation
            // if we want to perform cancel and progress report we need to set this to true
            importWorker.WorkerReportsProgress = true;
            importWorker.WorkerSupportsCancellation = true;
            importWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            importWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            importWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        /// <summary>
        /// Runs on the thread that started the worker; every progress message is also written to
        /// the log, if there is one.
        /// </summary>
        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            log?.WriteLine(e.UserState.ToString());
            FireEvent(e.ProgressPercentage, (string)e.UserState, Status.Progessing);
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The log is closed before any completion event is raised.
            ImportFinished();

            // Error and Cancelled are checked before Result, because reading
            // RunWorkerCompletedEventArgs.Result throws when either is set.
            if (e.Error != null)
            {
                FireEvent(50, e.Error.Message, Status.Error);
                return;
            }
            if (e.Cancelled)
            {
                FireEvent(50, "Data import process has been canceled.", Status.Cancelled);
                return;
            }
            if (e.Result != null)
            {
                FireEvent(100, "Data import has been finished:" + e.Result.ToString(), Status.Finished);
                return;
            }
            FireEvent(100, "Finished", Status.Finished);
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs dev)
        {
            ImportWrapper wrapper = dev.Argument as ImportWrapper;
            DoImport(dev, wrapper.provider, wrapper.conData, wrapper.dic, wrapper.password, wrapper.errorLimit );
            // Marks the run cancelled even when the request came after the last table was copied.
            if (importWorker.CancellationPending)
            {
                dev.Cancel = true;
            }
            // On a normal finish this text reaches the completion handler through e.Result and is
            // appended to the finished message.
            dev.Result = "Finished.";
        }
    }
}
