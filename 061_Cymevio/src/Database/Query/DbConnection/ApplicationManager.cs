/*
 * Runs a database connect on a BackgroundWorker and reports its progress through the OnConnect
 * event. ConnectToHost packs the connection data and provider into a WorkItem and starts the
 * worker. The worker runs DoConnect off the calling thread, which connects, opens the connection
 * and loads the database list, reporting steps 30 and 50. The completion handler then raises
 * OnConnect once with step 100, as Error or Finished. Disconnect is separate and does not use the
 * worker.
 */
using System;
using System.ComponentModel;
using Cymevio.Database.Objects;
using Cymevio.Language.Framework;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Query.DbConnection
{
    public class ApplicationManager
    {
        /// <summary>
        /// Continue marks the progress steps; Error or Finished is sent exactly once, at
        /// completion.
        /// </summary>
        public enum ConnectionStatus
        {
            Continue = 1,
            Error = 2,
            Finished = 3
        };

        /// <summary>
        /// step is the progress percentage: 30 and 50 while connecting, 100 at completion.
        /// </summary>
        public delegate void ConnectionEventHandler(int step, ConnectionStatus status, string msg, Exception exp);

        public event ConnectionEventHandler OnConnect;

        /// <summary>
        /// BackgroundWorker raises ProgressChanged and RunWorkerCompleted through the
        /// synchronization context captured by RunWorkerAsync, so when the connect is started from
        /// a UI thread the OnConnect handlers run on it.
        /// </summary>
        readonly BackgroundWorker connectionWorker = new BackgroundWorker();

        public ApplicationManager()
        {
            InitConnectionWorker();
        }
        public void FireConnectionEvent(int step, ConnectionStatus status, string msg, Exception exp)
        {
            if (OnConnect != null)
                OnConnect(step, status, msg, exp);
        }

        #region Connecion Event

        /// <summary>
        /// ReportProgress throws InvalidOperationException unless WorkerReportsProgress is true, so
        /// the flag must be set before any connect runs.
        /// </summary>
        void InitConnectionWorker()
        {
            connectionWorker.WorkerReportsProgress = true;
            connectionWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
            connectionWorker.ProgressChanged += backWorker_ProgressChanged;
            connectionWorker.DoWork += backWorker_DoWork;
        }

        void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkItem wi = e.Argument as WorkItem;
            DoConnect(wi, e);
        }

        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnConnect(e.ProgressPercentage, ConnectionStatus.Continue, e.UserState.ToString(), null);
        }

        void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown inside DoConnect does not escape the worker thread;
            // BackgroundWorker passes it here as e.Error.
            if (e.Error != null)
                OnConnect(100, ConnectionStatus.Error, e.Error.Message, e.Error);
            else
                OnConnect(100, ConnectionStatus.Finished, "", null);
        }

        public class WorkItem
        {
            public ConnectionData condata;
            public DatabaseProvider provider;
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if a previous connect is still running
        /// on this worker.
        /// </summary>
        public void ConnectToHost(ConnectionData cd, DatabaseProvider provider)
        {
            WorkItem wi = new WorkItem();
            wi.condata = cd;
            wi.provider = provider;

            connectionWorker.RunWorkerAsync(wi);
        }

        /// <summary>
        /// Steps run in order, and each can throw and end the run. IsConnected is set only after
        /// provider.Connect returns, so a failed Connect leaves the flag unchanged.
        /// </summary>
        public bool DoConnect(WorkItem wi, DoWorkEventArgs e)
        {
            ConnectionData condata = wi.condata;

            DatabaseProvider provider = wi.provider;
            provider.Connect(condata.ConnectionString, true);
            // The text given to ReportProgress becomes the msg argument of OnConnect.
            connectionWorker.ReportProgress(30, "The connection to '" + condata.DefaultDatabase + "' database was successfully");
            condata.IsConnected = true;
            provider.ForceOpenConnection();
            connectionWorker.ReportProgress(50, "Retrieving database information. Please wait...");
            provider.LoadDatabaseList(true);

            return true;
        }

        #endregion
        #region Disconnect

        /// <summary>
        /// A null provider is a no-op, and any exception from provider.Disconnect is swallowed, so
        /// the caller gets no failure signal.
        /// </summary>
        public void Disconnect(DatabaseProvider provider)
        {
            try
            {
                if (provider == null)
                    return;

                provider.Disconnect();
            }
            catch (Exception) { }
        }

        #endregion
    }
}
