/*
 * Backs up and restores a Firebird database through the Firebird services API classes FbBackup and
 * FbRestore, using the provider's connection string. Both operations run synchronously inside
 * Execute. Verbose service output is forwarded line by line to the log service, and that service
 * is kept in a field because the output handlers need it.
 */
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Backup.Logic
{
    public class FirebirdBackupService : IDbBackupService
    {
        #region Private Field

        /// <summary>
        /// Set at the start of each backup or restore, before Execute, because the output handlers
        /// read it.
        /// </summary>
        IDbLogService dblog;

        #endregion

        public void Dispose()
        {
        }

        public string BackupExtension
        {
            get
            {
                return ".fdb";
            }
        }

        public void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string backupFile, bool fullBackup, string backupDbName)
        {
            this.dblog = dblog;

            FbBackup backupSvc = new FbBackup();
            backupSvc.ConnectionString = dbProvider.ConnectionString;
            backupSvc.BackupFiles.Add(new FbBackupFile(backupFile, 2048));
            backupSvc.Verbose = true;
            // IgnoreLimbo makes the backup skip transactions in limbo instead of stopping on them.
            backupSvc.Options = FbBackupFlags.IgnoreLimbo;
            backupSvc.ServiceOutput += backupSvc_ServiceOutput;
            backupSvc.Execute();
        }

        void backupSvc_ServiceOutput(object sender, ServiceOutputEventArgs e)
        {
            // Every output line is reported with step 60, so the reported progress stays at 60 for
            // the whole backup.
            dblog.Log(60, e.Message);
        }

        void restoreSvc_ServiceOutput(object sender, ServiceOutputEventArgs e)
        {
            dblog.Log(60, e.Message);
        }

        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string backupFile, string targetDbName)
        {
            this.dblog = dblog;

            FbRestore restoreSvc = new FbRestore();
            restoreSvc.ConnectionString = dbProvider.ConnectionString;
            restoreSvc.BackupFiles.Add(new FbBackupFile(backupFile, 2048));
            restoreSvc.Verbose = true;
            restoreSvc.PageSize = 4096;
            // Create lets the restore make a new database, and Replace lets it overwrite an
            // existing one.
            restoreSvc.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
            restoreSvc.ServiceOutput += restoreSvc_ServiceOutput;
            restoreSvc.Execute();
        }
    }
}
