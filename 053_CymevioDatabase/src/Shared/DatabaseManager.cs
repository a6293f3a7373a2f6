/*
 * Loads the tables, foreign tables and views of a data source on a background worker and reports
 * the outcome through OnEvent. ConnectToDatasource packs the connection string and provider type
 * into a WrapperData and starts the worker. DoWork then runs DoGetTableList off the calling
 * thread; it connects, loads the objects, stores them in TableList and reports progress 100 with
 * the collection. The progress handler stores that collection again, and the completion handler
 * turns an error, a cancellation or success into one OnEvent call. The constructor wires these
 * handlers, so no further setup call is needed.
 */
using System;
using System.ComponentModel;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Shared
{
    /// <summary>
    /// A manager to handle common database functionalities
    /// </summary>
    public class DatabaseManager
    {
        private BackgroundWorker exportWorker = new BackgroundWorker();


        public DatabaseManager()
        {
            // Handlers are attached here once; calling InitBackWorker again would subscribe them a
            // second time, so each worker event would run its handler twice.
            InitBackWorker();
        }

        public DbObjectCollection<DbObject> TableList { get; set; }

        public void ConnectToDatasource(String connStr, ProviderType pt)
        {
            WrapperData wData = new WrapperData();

            wData.conStr = connStr;
            wData.providerType = pt;
            // Starting the worker while a previous load is still running throws
            // InvalidOperationException, because a BackgroundWorker allows one run at a time.
            exportWorker.RunWorkerAsync(wData);
        }

        private void DoGetTableList(string connStr, ProviderType providerType)
        {
            // Only an exactly empty string is rejected; the exception surfaces in the completion
            // handler as e.Error.
            if (connStr == String.Empty)
            {
                throw new ArgumentException("Please provide an data source connection.");
            }

            // queue the result here
            DbObjectCollection<DbObject> result = new DbObjectCollection<DbObject>();

            // create provider
            DatabaseProvider provider = ProviderFactory.CreateProvider(providerType);

            exportWorker.ReportProgress(10, "Trying to connect data source...");
            provider.Connect(connStr);
            exportWorker.ReportProgress(50, "Retrieving database information...");
            provider.LoadDatabaseList(true);

            exportWorker.ReportProgress(70, "Retrieving Objects...");
            // Tables and foreign tables are loaded first and views after them, and the result
            // keeps that order.
            provider.GetDbObjects(DbObjectType.Table, provider.CurrentDatabase, false);
            provider.GetDbObjects(DbObjectType.ForeignTable, provider.CurrentDatabase, false);


            exportWorker.ReportProgress(80, "Retrieving Objects...");
            provider.GetDbObjects(DbObjectType.View, provider.CurrentDatabase, false);

            // views are included in the list as well


            // table list

            foreach (DbTable item in provider.CurrentDatabase[DbObjectType.Table])
            {
                result.Add(item);
            }

            foreach (DbTable item in provider.CurrentDatabase[DbObjectType.ForeignTable])
            {
                result.Add(item);
            }

            foreach (DbView item in provider.CurrentDatabase[DbObjectType.View])
            {
                result.Add(item);
            }

            TableList = result;

            // At 100 the user state is the collection rather than a message string; the progress
            // handler relies on this.
            exportWorker.ReportProgress(100, result);
        }

        #region event publication for export progress
        // Data exporting event declaration
        public delegate void DataEventHandler(object sender, int step, string msg, Status status);

        // This is the subscribe point should be made public

        public event DataEventHandler OnEvent;

        public void FireEvent(int step, string msg, Status status)
        {
            if (OnEvent != null)
            {
                OnEvent(this, step, msg, status);
            }
        }
        #endregion

        /// <summary>
        /// Create a background worker for export operation
        /// </summary>
        public void InitBackWorker()
        {

            // Indicate that we wish to be notified of progress updates
            exportWorker.WorkerReportsProgress = true;

            // Indicate that this instance of the background worker supports cancellation
            exportWorker.WorkerSupportsCancellation = true;

            // Link the events
            exportWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            exportWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 100)
            {
                // Lower percentages carry status strings, so only the 100 report is read as the
                // table collection.
                TableList = e.UserState as DbObjectCollection<DbObject>;
            }
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are checked before cancellation, so a failed load is reported as an error
            // with step 100.
            if (e.Error != null)
            {
                FireEvent(100, e.Error.Message, Status.Error);
                return;
            }

            if (e.Cancelled)
            {
                FireEvent(10, "Package export has been canceled", Status.Cancel);
                return;
            }

            FireEvent(100, "", Status.Finished);
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs dwe)
        {
            WrapperData data = dwe.Argument as WrapperData;

            DoGetTableList(data.conStr, data.providerType);
        }

        public class WrapperData
        {
            public string conStr;
            public ProviderType providerType;
        }
    }
}
