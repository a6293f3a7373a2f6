using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Backup.Logic
{
    /// <summary>
    /// Backs up and restores one database; DbBackupServiceFactory picks the service for a provider.
    /// </summary>
    public interface IDbBackupService : IDisposable
    {
        string BackupExtension { get; }

        void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string filePath, bool fullBackup, string backupDbName);

        void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string filePath, string targetDbName);
    }
}
