/*
 * Runs a SQL or JQL script file against a database provider on a BackgroundWorker, one statement
 * at a time, logging and counting each outcome. DoImportData packs its arguments into a ThreadInfo
 * and starts the worker. The private ImportData splits the file at a changeable delimiter and
 * hands each statement to _ExecuteCommand. Failed CREATE statements are queued and retried by
 * TryToCreateItems after each later CREATE and once more at the end, when leftover failures are
 * logged. The counters are shared by the worker code and the progress handler, and a run stops
 * when errors reach the limit or CancelImport is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Cymevio.Common.IO;
using Cymevio.Database.Objects;
using System.ComponentModel;
using Cymevio.Database.Provider;
using System.IO;
using Cymevio.Database.Query;
using Cymevio.Common.Framework.Base;
using Cymevio.Scripting.Engine;

namespace Cymevio.Database.Logic.Import
{
    public class ScriptImportManager : BaseIEManager , IDisposable
    {
        /// <summary>
        /// Selects which provider method runs each statement: SQL goes to ExecuteSQLInsert and JQL
        /// to ExecuteJQLInsert.
        /// </summary>
        public enum ImportType {SQL,JQL,CSV}

        #region ThreadSafeRandom
        public class ThreadSafeRandom
        {
            [ThreadStatic]
            static Random Local;

            public static Random ThisThreadsRandom {
                // Creates one Random per thread on first use, since [ThreadStatic] gives each
                // thread its own Local. Mixing the thread id into the tick-count seed keeps
                // threads started in the same tick from drawing the same sequence, and unchecked
                // lets the multiplication wrap instead of throwing.
                get { return Local ?? (Local = new Random(unchecked(Environment.TickCount * 31 + System.Threading.Thread.CurrentThread.ManagedThreadId))); }
            }
        }
        #endregion

        /// <summary>
        /// Carries the import arguments through RunWorkerAsync, which accepts a single object.
        /// </summary>
        public class ThreadInfo
        {
            public int ErrorLimit;
            public string FilePath;
            public DatabaseProvider provider;
            public ImportType ImportType;
        }

        /// <summary>
        /// Counters for the current import, reset when it starts. The error count is compared with
        /// the limit both in the read loop and in the progress handler.
        /// </summary>
        public long error = 0;
        public long success = 0;
        public long total = 0;
        bool disposed = false;
        private int breakAfterError = 1000;
        /// <summary>
        /// Number of statements between two "Importing:" progress messages.
        /// </summary>
        private readonly int step = 1000;
        
        private  BackgroundWorker backWorker = null;
        private readonly DatabaseProvider provider;
        /// <summary>
        /// Not readonly, because RunWorkerCompleted replaces it with a new FileLogger after each
        /// import.
        /// </summary>
        private FileLogger log ;
        readonly string logFile;
        
        public ScriptImportManager(string logfile, DatabaseProvider provider, ScriptEngineType scriptEngineType)
        {
            this.provider = provider;
            InitializeBackgoundWorker();
            this.logFile = logfile;
            log = new FileLogger(logfile);
        }

        #region Background Worker Methods

        void ExecuteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
         
        }

        void ExecuteWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BaseQueryInfo queryInfo = e.UserState as BaseQueryInfo;
            if (queryInfo != null) {
                log.WriteLine(queryInfo.Description);

                if (queryInfo.QueryStatus == QueryStatus.Error) {
                    error++;
                }
                else if(queryInfo.QueryStatus == QueryStatus.Ok) {
                    success++;
                }
            }
      
            total++;           
        }

      
        #endregion //END of background worker methods
    
        #region Dispose
        public void Dispose()
        {
            if (!disposed)
            {
                if (log != null)
                {
                    log = null;
                }
            }

            disposed = true;

            // The worker is disposed and cleared, so a repeated Dispose call skips it.
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }
        #endregion

        #region Private Members

        void InitializeBackgoundWorker()
        {
            backWorker = new BackgroundWorker();
            backWorker.WorkerReportsProgress = true;
            backWorker.WorkerSupportsCancellation = true;
            
            backWorker.DoWork += backWorker_DoWork;
            // ProgressChanged is handled by backWorker_ProgressChanged.
            backWorker.ProgressChanged += backWorker_ProgressChanged;
            backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
        }

        public override void CancelImport()
        {
            // The read loop checks cancelImport after each statement. CancelAsync only sets
            // CancellationPending, which DoWork inspects after ImportData returns.
            cancelImport = true;
            backWorker.CancelAsync();
        }

        void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if( e.Error != null)
            {
                FireFinishEvent( e.Error.Message );
                log.WriteLine( e.Error.Message);
            }
            else
            {
                // Reached after both a normal end and a cancellation, so the counts are those
                // reached when the run stopped.
                string messg = string.Format("Import is finished.\nTotal:{0} Success:{1} Error:{2}", total, success, error);
                FireFinishEvent(messg);                
            }
            // The log is flushed, closed and disposed here, then a new one is opened for the next
            // import.
            log.FlushToFile();
            log.CloseFile();
            log.Dispose();
            log = new FileLogger(logFile);
        }

        void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Expects the ThreadInfo built by DoImportData. The final argument passed to
            // ImportData is always true here.
            ScriptImportManager.ThreadInfo threadInfo = e.Argument as ScriptImportManager.ThreadInfo;
            ImportData( threadInfo.provider, threadInfo.FilePath, threadInfo.ErrorLimit, threadInfo.ImportType,true);

            // Setting e.Cancel marks the run as cancelled for RunWorkerCompleted. Otherwise the
            // finish text is stored as the result.
            if( backWorker.CancellationPending)
            {
                e.Cancel = true;                
                return;
            }                      
            e.Result = "Import has been finished.";
        }

        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs pcargs)
        {
            // Three kinds of user state arrive. A row-level BaseQueryInfo only has its error
            // message logged. Any other BaseQueryInfo carries totals, which are added once the
            // operation reports OperationFinished. Anything else is a plain message that is logged
            // and forwarded to listeners.
            BaseQueryInfo incomingData = pcargs.UserState as BaseQueryInfo;
            if (incomingData != null) {
                if (incomingData.EventDataType == QueryResultType.RowInfo) {
                    if (incomingData.QueryStatus == QueryStatus.Error) {
                        log.WriteLine("Error:" + incomingData.Message);
                    }
                }
                else {
                    TotalEventArgs totalInfo = incomingData.totalInfo;
                    if (totalInfo.Status == QueryProcessStatus.OperationFinished) {
                        total += totalInfo.TotalCounter;
                        error += totalInfo.ErrorCounter;
                        success += totalInfo.SuccessCounter;
                    }
                    // Checked on every totals event, not only on OperationFinished, so an error
                    // count already at the limit cancels on the next such event.
                    if (error >= breakAfterError) {
                        CancelImport();
                    }

                }
            }
            else {
                if (pcargs.UserState != null) {
                    string info = pcargs.UserState.ToString();
                    log.WriteLine(info);
                    FireEvent(pcargs.ProgressPercentage, info);
                }
                else {
                    FireEvent(pcargs.ProgressPercentage, string.Empty);
                }
            }
        }

        /// <summary>
        /// Import data from a file in a separate thread
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filePath"></param>
        /// <param name="breakAfter"></param>
        /// <param name="importType"></param>
        public void DoImportData(DatabaseProvider provider, string filePath, int breakAfter, ImportType importType)
        {
            // A request made while an import is running is dropped silently instead of letting
            // RunWorkerAsync throw.
            if (backWorker.IsBusy)
            {
                return;
            }
            ThreadInfo ti = new ThreadInfo();
            ti.ImportType = importType;
            ti.provider = provider;
            ti.FilePath = filePath;
            ti.ErrorLimit = breakAfter;
            backWorker.RunWorkerAsync( ti);
        }
        #endregion
        
        /// <summary>
        /// Import data from a file ihn a internal thread
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filePath"></param>
        /// <param name="breakAfter"></param>
        /// <param name="importType"></param>
        /// <param name="insert"></param>
         void ImportData(DatabaseProvider provider, string filePath, int breakAfter, ImportType importType, bool insert )
        {
            // percent only drives the progress display and cycles between 5 and 90. It does not
            // measure how much of the file is done.
            int percent = 5;
            backWorker.ReportProgress( percent, "Import has been started...");

            this.total = 0;
            this.error = 0;
            this.success = 0;
            // Stored so the progress handler compares totals against the same limit as this loop.
            breakAfterError = breakAfter;

            this.ImportStarted(filePath);

            // One connection stays open for the whole script and is closed in the finally block
            // even if reading or executing throws.
            provider.ForceOpenConnection();

            // Statements end at this text, and a DELIMITER line can change it partway through the
            // file.
            string cmdSeperator = ";";
            var itemsToFailed = new List<TableToCreate>();

            try {
                // The true flag lets StreamReader pick the encoding from a byte order mark.
                using (var reader = new StreamReader(filePath,true))
                {
                    string line;

                    int loop = 0;
                    // This local shadows the total field. It counts executed statements only for
                    // the progress text, and the field is recomputed in ImportFinished.
                    int total = 0;

                    var sb = new StringBuilder();
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.TrimEnd();
                        line = line.TrimStart();

                        // Comment detection works on whole trimmed lines only. A line starting
                        // with -- inside a multi-line statement is dropped from it, while a
                        // trailing -- comment after code stays in the statement.
                        if (line == string.Empty || line.StartsWith("--") || line.StartsWith("#"))
                        {
                            continue;
                        }

                        if (line.StartsWith("DELIMITER", StringComparison.OrdinalIgnoreCase))
                        {
                            // Example: "DELIMITER $$" sets the separator to "$$". The buffer is
                            // cleared, so any statement still being collected is discarded.
                            cmdSeperator = line.Substring("DELIMITER".Length).Trim();
                            sb.Clear();
                            continue;
                        }


                        // A statement ends only when a trimmed line ends with the separator, so
                        // "a; b;" on one line becomes the single command "a; b".
                        if (line.EndsWith(cmdSeperator) == false)
                        {
                            sb.AppendLine(line);
                            continue;
                        }

                        // The separator is cut off before the statement runs, so "INSERT INTO t
                        // VALUES (1);" runs as "INSERT INTO t VALUES (1)" followed by a line
                        // break.
                        line = line.Substring(0, line.Length - cmdSeperator.Length);
                        sb.AppendLine(line);
                        var command = sb.ToString();
                        sb.Clear();

                        // Failing CREATE statements are not counted as errors here, because
                        // _ExecuteCommand queues them for retry.
                        bool cmdCreate = command.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase);
                        _ExecuteCommand(command, importType, cmdCreate, itemsToFailed, percent);
                        cmdCreate = false;

                        // error covers only this import because it was reset above. Reaching the
                        // limit reports the count and ends the loop.
                        if (error >= breakAfter) {
                            backWorker.ReportProgress( percent,"Import has been cancelled. Number of Errors:" + error);
                            break;
                        }
                        if (cancelImport) {
                            // The flag is cleared so that the next import does not stop at once.
                            cancelImport = false;
                            break;
                        }

                        // Example: after 90, percent becomes 95, which exceeds 90 and is reset to
                        // 5.
                        if (loop >= step) {
                            backWorker.ReportProgress( percent, "Importing:" + total );
                            percent += 5;
                            if (percent > 90) {
                                percent = 5;
                            }
                            if (loop >= step) {
                                loop = 0;
                            }
                        }

                        loop++;
                        total++;
                    } //end of while

                    // Text left in the buffer without a closing separator at the end of the file
                    // still runs as a last statement.
                    line = sb.ToString();
                    sb.Clear();

                    if (line.Length > 0)
                    {
                        total++;
                        bool cmdCreate = line.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase);
                        _ExecuteCommand( line, importType, cmdCreate, itemsToFailed, percent);
                        backWorker.ReportProgress(percent, "Imported:" + total );
                    }                   
                }

                // A final pass over the queued CREATE statements runs with logging on, so those
                // that still fail are now counted as errors and written to the log.
                TryToCreateItems(provider, itemsToFailed, importType, true, 1);
            }
            finally {
                // ImportFinished sits outside the finally block, so an exception skips the summary
                // and reaches RunWorkerCompleted as e.Error.
                provider.ForceCloseConnection();
            }
            ImportFinished();            
        } //EndOfFunction

        /// <summary>
        /// Runs one statement and updates the counters. A failing non-CREATE statement is counted,
        /// reported as a BaseQueryInfo with error status, and logged together with its text.
        /// </summary>
        private void _ExecuteCommand(string command, ImportType importType, bool cmdCreate,List<TableToCreate> itemsToFailed, int percent)
        {
            try
            {
                if (importType == ImportType.SQL)
                {
                    provider.ExecuteSQLInsert("", command);
                }
                else if (importType == ImportType.JQL)
                {
                    provider.ExecuteJQLInsert("", command);
                }
                this.success++;
            }
            catch (Exception ex)
            {
                // A failing CREATE is not counted yet. It is queued with status ERROR for a later
                // retry.
                if (cmdCreate)
                {
                    TableToCreate tCreat = new TableToCreate();
                    tCreat.status = "ERROR";
                    tCreat.def = command;
                    itemsToFailed.Add(tCreat);
                }
                else {
                    this.error++;
                    BaseQueryInfo @event = new BaseQueryInfo();
                    @event.QueryStatus = QueryStatus.Error;
                    @event.Message = ex.Message;
                    backWorker.ReportProgress( percent, @event);
                    log.WriteLine("Error:" + ex.Message);
                    log.WriteLine("Command:" + command);
                    log.WriteLine(string.Empty);
                }
            }

            // After every CREATE, successful or not, the queued definitions are retried without
            // logging, so one that failed earlier can succeed once another CREATE has run.
            if (cmdCreate) {
                if (itemsToFailed.Count > 0) {
                    TryToCreateItems(provider, itemsToFailed, importType, false, 1);
                }
            }
        }

        #region Shuffle Functions
        /// <summary>
        /// Fisher–Yates shuffle in place, using the calling thread's Random. Lists with zero or one
        /// element are left unchanged.
        /// </summary>
        public void Shuffle<T>(IList<T> list)
        {
            var rng = ThreadSafeRandom.ThisThreadsRandom;
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// The same in-place shuffle, drawing indices from a cryptographic generator.
        /// </summary>
        public void Shuffle2<T>(IList<T> list)
        {
            var provider = new System.Security.Cryptography.RNGCryptoServiceProvider();
            byte[] bInt = new byte[4];
            int n = list.Count;
            while (n > 1)
            {
                // limit is the largest multiple of n not above uint.MaxValue, and rejecting draws
                // at or above it makes random % n uniform. Example: n = 10 gives limit 4294967290,
                // so the six values 4294967290 to 4294967295 are redrawn.
                uint limit = (uint)n * (uint.MaxValue / (uint)n);
                uint random;
                do { provider.GetBytes(bInt); random = BitConverter.ToUInt32(bInt, 0); }
                while (random >= limit);
                // k is taken from the count before n is decremented, so it can equal the new n and
                // an element may stay in place.
                int k = (int)(random % (uint)n);
                n--;
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
        #endregion

        /// <summary>
        /// Retries the queued CREATE statements in the order returned by TableSorter.Parse. Each
        /// attempt runs a forward pass. With log set it stops there; otherwise a backward pass
        /// follows, items now OK are removed, and attempts end when at most one item is left. Both
        /// calls in this class pass numberOfTry 1, so a single attempt runs.
        /// </summary>
        private void TryToCreateItems(DatabaseProvider provider, List<TableToCreate> items, ImportType importType, bool log, int numberOfTry)
        {
            //for first run.
            if (items.Count == 0) {
                return;
            }

            var ts = new TableSorter();

 
            var sortedItems = ts.Parse(items);

            bool canTryAgain = true;

            for (var j = 0; j < numberOfTry; j++) {
                canTryAgain = false;

                for (int i = 0; i < sortedItems.Count; i++) {
                    TableToCreate tcreate = sortedItems[i];
                    if ( tcreate.status == "OK") {
                        continue;
                    }

                    if (TryToCreateItem(provider, tcreate, importType, ref canTryAgain, log)) {
                        //remove status ok from items.
                        for (var x = 0; x < items.Count; x++) {
                            // Removes the definition that just succeeded from the caller's list,
                            // matching by statement text, so later calls do not retry it.
                            if (items[x].def == tcreate.def && tcreate.status == "OK") {
                                items.RemoveAt(x);
                                break;
                            }
                        }
                    }
                }
                // With log set this is the final pass, and only the forward order is tried.
                if (log) {
                    break;
                }

                //from backward may work.
                for (var i = sortedItems.Count; i > 0; i--) {
                    TableToCreate tcreate = sortedItems[i - 1];
                    if (tcreate.status == "OK") {
                        continue;
                    }
                    TryToCreateItem(provider, tcreate, importType, ref canTryAgain, log);
                }

                //remove ok items
                for (var i = 0; i < items.Count; i++) {
                    if (items[i].status == "OK") {
                        items.RemoveAt(i);
                    }
                }
                if (items.Count <= 1) {
                    break;
                }
            }
        }

        /// <summary>
        /// Runs one queued definition. Success marks it OK, counts it and sets canTryAgain.
        /// </summary>
        private bool TryToCreateItem(DatabaseProvider provider, TableToCreate tc, ImportType importType, ref bool canTryAgain, bool log)
        {
            try
            {
                if (importType == ImportType.SQL)
                {
                    provider.ExecuteSQLInsert("", tc.def);
                }
                else if (importType == ImportType.JQL)
                {
                    provider.ExecuteJQLInsert("", tc.def);
                }
                tc.status = "OK";
                success++;
                canTryAgain = true;
                return true;
            }
            catch( Exception ex)
            {
                //if table already exists,
                if( ex.Message.IndexOf("exists",StringComparison.OrdinalIgnoreCase)!=-1) {
                    tc.status = "OK";
                    success++;
                    return true;
                }
                // Failures are counted and logged only when log is set. The parameter shadows the
                // logger field, hence this.log.
                if (log) {
                    error++;
                    this.log.WriteLine("Error:" + ex.Message);
                    this.log.WriteLine("Command:" + tc.def);
                    this.log.WriteLine(string.Empty);
                }
            }
            return false;
        }

        private void ImportStarted(string sourceFile)
        {
            this.total = 0;
            this.error = 0;
            this.success = 0;
            // The header is buffered and flushed at once, so the start marker reaches the file
            // before the run begins.
            this.log.WriteToBuffer("\n---------------------------------------------------------------------------");
            this.log.WriteToBuffer(DateTime.Now + ": Import has been started...");
            this.log.WriteLine("Import from:" + sourceFile+ Environment.NewLine);
            this.log.WriteLine(string.Empty);
            this.log.FlushToFile();
        }

        private void ImportFinished()
        {
            // Example: 950 successes and 50 errors give Total:1000, so statements are counted by
            // outcome rather than by the loop counter.
            this.total = success + error;
            this.log.WriteLine(string.Empty);
            this.log.WriteToBuffer("+-----------------------------Import Summary-------------------------+");
            this.log.WriteToBuffer("+");
            this.log.WriteToBuffer("+ " + string.Format("Total:{0} Success:{1} Failed:{2}", this.total, this.success, this.error));
            this.log.WriteToBuffer("+");
            this.log.WriteToBuffer("+---------------------------------------------------------------------------+");

            this.log.WriteToBuffer(DateTime.Now + ": Import has been finished.");
            this.log.FlushToFile();
            // backWorker_RunWorkerCompleted flushes, closes and disposes the logger afterwards.
        }

    }//end of ScriptImportManager
}//end of namespace
