/*
 * Backs up a file-based database by copying its database file, as given by the provider's current
 * database path, to options.FilePath from the export settings.
 */
using Ionic.Zip;
using Cymevio.Common.IO;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace Cymevio.Database.Backup.Logic
{
    public class FileBackupService : BaseDbBackupService, IDbBackupService
    {
        public void Dispose()
        {
        }

        public string BackupExtension
        {
            get
            {
                return "";
            }
        }
        public void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string filePath, bool fullBackup, string backupDbName)
        {
            // File.Copy without the overwrite flag throws IOException if a file already exists at
            // options.FilePath.
            File.Copy(dbProvider.CurrentDatabase.DatabasePath, options.FilePath);
        }


        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string filePath, string targetDbName)
        {
            throw new NotImplementedException();
        }
    }
}
