/*
 * Runs a database connection on a BackgroundWorker and reports its progress through the OnConnect
 * event. ConnectToHost packs the connection data and provider into a WorkItem and starts the
 * worker. DoWork passes that item to DoConnect, which connects, opens the connection and loads the
 * database list, reporting progress at 30 and at 50. Each progress report reaches listeners as a
 * Continue event. When the worker completes, it raises one last event at step 100 with either
 * Error or Finished. Because one worker instance is shared, a new connection can start only after
 * the previous one has completed.
 */
using System;
using System.ComponentModel;

using Cymevio.Database.Objects;
using Cymevio.Business.Framework;
using Cymevio.Database.Provider;

namespace Cymevio.Scripting.Engine.DbConnection
{
    [Obsolete]
    public class ApplicationManager
    {
        private readonly BackgroundWorker connectionWorker = new BackgroundWorker();

        public enum ConnectionStatus
        {
            Continue = 1,
            Error = 2,
            Finished = 3
        }

        /// <summary>
        /// In the worker flow, step takes the values 30, 50 and 100, and exp is non-null only for
        /// an Error event.
        /// </summary>
        public delegate void ConnectionEventHandler(int step, ConnectionStatus status, string msg, Exception exp);
        public event ConnectionEventHandler OnConnect;

        public ApplicationManager()
        {
            InitConnectionWorker();
        }

        public void FireConnectionEvent(int step, ConnectionStatus status, string msg, Exception exp)
        {
            if (OnConnect != null)
            {
                OnConnect(step, status, msg, exp);
            }
        }

        private void InitConnectionWorker()
        {
            // This must be true, or the ReportProgress calls in DoConnect throw
            // InvalidOperationException.
            connectionWorker.WorkerReportsProgress = true;

            connectionWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
            connectionWorker.ProgressChanged += backWorker_ProgressChanged;

            connectionWorker.DoWork += backWorker_DoWork;
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var wi = e.Argument as WorkItem;            
            DoConnect(wi, e);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnConnect(e.ProgressPercentage, ConnectionStatus.Continue, e.UserState.ToString(), null);
        }

        /// <summary>
        /// An exception thrown anywhere in DoConnect is captured by the worker and arrives here as
        /// e.Error, so listeners get it as an Error event at step 100.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnConnect(100, ConnectionStatus.Error, e.Error.Message, e.Error);
            }
            else
            {
                OnConnect(100, ConnectionStatus.Finished, "", null);
            }
        }

        public void ConnectToHost(ConnectionData cd, DatabaseProvider provider)
        {
            var wi = new WorkItem();
            wi.condata = cd;
            wi.provider = provider;
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
            // earlier connection.
            connectionWorker.RunWorkerAsync(wi);
        }

        public bool DoConnect(WorkItem wi, DoWorkEventArgs e)
        {
            var cd = wi.condata;
            var provider = wi.provider;

            // connect to database server
            provider.Connect(cd.ConnectionString, true);

            connectionWorker.ReportProgress(30, "The connection to '" + cd.DefaultDatabase + "' database was successfully");
            // IsConnected is set after Connect returns, but before the database list is loaded. If
            // a later step throws, the flag stays true while the Error event is raised.
            cd.IsConnected = true;

            // load database list
            provider.ForceOpenConnection();

            connectionWorker.ReportProgress(50, "Retrieving database information. Please wait...");

            provider.LoadDatabaseList(true);

            return true;
        }

        /// <summary>
        /// Returns quietly for a null provider. Any exception from provider.Disconnect is caught
        /// and discarded, so callers get no failure signal.
        /// </summary>
        public void Disconnect(DatabaseProvider provider)
        {
            try
            {
                if (provider == null)
                    return;

                provider.Disconnect();
            }
            catch (Exception)
            {

            }
        }

        public class WorkItem
        {
            public ConnectionData condata;
            public DatabaseProvider provider;
        }
    }

  
}
