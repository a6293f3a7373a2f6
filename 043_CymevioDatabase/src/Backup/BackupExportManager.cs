/*
 * Runs one database backup on a BackgroundWorker and turns the worker's callbacks into this
 * class's two events. BackupDatabase packs the provider, name and settings into a SqlThreadInfo
 * and starts the worker. DoWork asks DbBackupServiceFactory for a service and hands it this object
 * as its IDbLogService, so the service's Log calls become ReportProgress calls that surface as
 * OnExportEvent. When the worker ends, RunWorkerCompleted raises OnExportFinishedEvent with an
 * error, a cancel message or an empty message. One backup can run at a time per instance.
 */
using Cymevio.Common.Framework.Settings;
using Cymevio.Database.Backup.Logic;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Settings;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace Cymevio.Database.Backup
{
    public class BackupExportManager : IDisposable, IDbLogService
    {

        /// <summary>
        /// Handlers receive the value passed to ReportProgress as step and the progress message
        /// text as msg.
        /// </summary>
        public delegate void ExportEventHandler(object source, int step, string msg);
        /// <summary>
        /// msg is empty on success, and exp is non-null only when the backup threw.
        /// </summary>
        public delegate void ExportFinishedEventHandler(object source, string msg, Exception exp);

        public event ExportEventHandler OnExportEvent;
        public event ExportFinishedEventHandler OnExportFinishedEvent;

        private CultureInfo cultureInfo;
        private BackgroundWorker backWorker;

        public void Dispose()
        {
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }
        private int stepValue = 5;

        public BackupExportManager()
        {
            cultureInfo = Thread.CurrentThread.CurrentCulture;
            InitBackWorker();
        }

        private void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                // ReportProgress throws InvalidOperationException unless this is true, and Log and
                // DoWork both call it.
                backWorker.WorkerReportsProgress = true;
                // Required for CancelAsync in CancelBackup to be accepted.
                backWorker.WorkerSupportsCancellation = true;

                backWorker.DoWork += backWorker_DoWork;
                backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
                backWorker.ProgressChanged += backWorker_ProgressChanged;
            }
        }

        /// <summary>
        ///  Thread end Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown by the backup service in DoWork does not propagate;
            // BackgroundWorker catches it and delivers it here as e.Error, whose message and
            // exception go to the finished event.
            if (e.Error != null)
            {
                if (OnExportFinishedEvent != null)
                {
                    this.OnExportFinishedEvent(this, e.Error.Message, e.Error);
                }
            }
            else if (e.Cancelled)
            {
                if (OnExportFinishedEvent != null)
                {
                    this.OnExportFinishedEvent(this, "Backup export has been canceled.", null);
                }
            }
            else
            {
                if (OnExportFinishedEvent != null)
                {
                    // Success is signalled by an empty message and a null exception.
                    this.OnExportFinishedEvent(this, "", null);
                }
            }
        }

        /// <summary>
        /// Export  Progress change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnExportEvent != null)
            {
                // UserState holds the msg given to ReportProgress, converted back to text for
                // listeners.
                this.OnExportEvent(this, e.ProgressPercentage, e.UserState.ToString());
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; e.Argument is the SqlThreadInfo built by BackupDatabase.
        /// </summary>
        void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SqlThreadInfo info = e.Argument as SqlThreadInfo;

            DatabaseProvider provider = info.provider;

            ScriptExportSettings setting = info.setting;
            string dbName = provider.CurrentDatabaseName;

            try
            {
                IDbBackupService backupService = DbBackupServiceFactory.CreateService(provider);
                // The backup runs synchronously here, always as a full backup, with the target
                // path taken from the settings; passing this as the log service routes progress
                // through Log.
                backupService.BackupDatabase(info.provider, this, info.setting, info.setting.FilePath, true, info.dbName);

                // Cancellation is only checked after the service returns, so CancelBackup does not
                // stop a backup midway; it only marks the finished run as cancelled.
                if (backWorker.CancellationPending)
                {
                    e.Cancel = true;
                }

            }
            finally
            {
                // Runs whether the backup succeeded or threw, so listeners see a 100 step before
                // the finished event.
                backWorker.ReportProgress(100, "Backup export has been finished.");
            }

            e.Result = "Backup Finished.";
        }

        public void CancelBackup()
        {
            // Sets CancellationPending; see DoWork for when it takes effect.
            backWorker.CancelAsync();
        }

        /// <summary>
        /// Export Database
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="dbName"></param>
        /// <param name="setting"></param>
        public void BackupDatabase(DatabaseProvider provider, string dbName, ScriptExportSettings setting)
        {
            SqlThreadInfo info = new SqlThreadInfo();

            info.cultureInfo = setting.ExportCultureInfo;
            info.dbName = dbName;
            info.setting = setting;
            info.provider = provider;

            // RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
            // earlier backup.
            backWorker.RunWorkerAsync(info);
        }

        /// <summary>
        /// Called by the backup service on the worker thread; ReportProgress forwards step and msg
        /// to OnExportEvent through the worker's ProgressChanged event.
        /// </summary>
        public void Log(int step, string msg)
        {

            this.stepValue += 5;
            if (this.stepValue >= 100)
            {
                this.stepValue = 5;
            }
            this.backWorker.ReportProgress(step, msg);
        }

        public void LogError(int step, string msg)
        {
            this.stepValue += 5;
            if (this.stepValue >= 100)
            {
                this.stepValue = 5;
            }

            this.backWorker.ReportProgress(step, "");
        }

        /// <summary>
        /// SQL Thread Info
        /// </summary>
        public class SqlThreadInfo
        {
            public CultureInfo cultureInfo;

            public string dbName;

            public ScriptExportSettings setting;

            public DatabaseProvider provider;

            public SqlThreadInfo()
            {
            }
        }
    }
}
