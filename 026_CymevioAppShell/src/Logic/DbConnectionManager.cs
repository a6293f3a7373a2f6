/*
 * Opens a database connection on a background worker and reports progress while doing so. The
 * public DoConnect queues a ConnectionData. The DoWork handler then marks the provider as freemium
 * from the license status, connects, forces the connection open, and loads either the database
 * list or the current database. The outcome comes back in the worker's result as the
 * ConnectionData, the string "Cancelled" or the caught exception, so a completion handler must
 * check its type.
 */
using System;
using System.ComponentModel;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Utility.Wpf;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

using Cymevio.Framework.Data;
using System.Windows.Controls;
namespace Cymevio.App.Shell.Logic
{
    public class DbConnectionManager
    {
        public BackgroundWorker ConnectionWorker { get; set; }
        public DbConnectionManager()
        {
            this.ConnectionWorker = new BackgroundWorker();
            this.ConnectionWorker.WorkerSupportsCancellation = true;
            this.ConnectionWorker.WorkerReportsProgress = true;
            this.ConnectionWorker.DoWork += new DoWorkEventHandler(DoConnect);
        }
        public bool DoConnect(ConnectionData cd)
        {
            // Only one connection can run per manager, and a second request while the worker is
            // busy is refused with false.
            if (this.ConnectionWorker.IsBusy)
            {
                return false;
            }

            this.ConnectionWorker.RunWorkerAsync(cd);

            return true;
        }

        private void DoConnect(object sender, DoWorkEventArgs e)
        {
            ConnectionData cd = e.Argument as ConnectionData;
            try
            {
                this.ConnectionWorker.ReportProgress(20, "Connecting");
                // The script engines check the provider for the freemium statement limit.
                cd.DbProvider.IsFreemium = Cymevio.App.LicenseManager.Logic.NLicenseManager.NLicenseStatus == Cymevio.Common.Framework.Data.NLicenseStatus.Freemium;
                cd.DbProvider.Connect(cd.DbProvider.ConnectionString, true);

                this.ConnectionWorker.ReportProgress(25, "Connecting");
                cd.DbProvider.ForceOpenConnection();

                cd.IsConnected = true;
                // Cancellation is checked only here, after IsConnected is already set, so a
                // cancelled run leaves the connection open.
                if (this.ConnectionWorker.CancellationPending)
                {
                    e.Result = "Cancelled";
                    return;
                }

                this.ConnectionWorker.ReportProgress(40, "LoadingDatabase");
                if (cd.LoadDbListOnConnection == true)
                {
                    cd.DbProvider.LoadDatabaseList();
                }
                else
                {
                    cd.DbProvider.LoadCurrentDatabase();
                }

                e.Result = cd;
            }
            catch (Exception ae)
            {
                e.Result = ae;
            }
        }
    }
}
