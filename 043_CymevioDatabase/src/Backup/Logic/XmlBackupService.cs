/*
 * Packs a file-based database into a zip archive at options.FilePath. The database file is copied
 * to a temporary file and stored as Data/db.backup. A serialized MetaInfo recording the engine,
 * version and backup type is added at the root under MetaInfo.MetaInfoFile. Both entries go
 * through BaseDbBackupService.AddFile, which reopens and saves the archive on each call, so the
 * empty archive has to be written first.
 */
using System;
using System.IO;
using System.Text;
using Cymevio.Common.IO;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;
using Npgsql;
using System.Data.SQLite;
using Ionic.Zip;

namespace Cymevio.Database.Backup.Logic
{
    public class XmlBackupService : BaseDbBackupService, IDbBackupService
    {
        public void Dispose()
        {
        }

        public string BackupExtension
        {
            get
            {
                return ".zip";
            }
        }

        public void BackupDatabase(DatabaseProvider provider, IDbLogService dblog, ScriptExportSettings options, string filePath, bool fullBackup, string backupDbName)
        {
            //Create Zip File
            using (ZipFile zip = new ZipFile(Encoding.UTF8))
            {
                // Writes the empty archive that the AddFile calls below open.
                zip.Save(options.FilePath);
            }

            var appConnString = provider.ConnectionString;
            var srcDbFile = provider.CurrentDatabase.DatabasePath;

            // Each GetTempFileName call creates an empty file on disk, which is why all three are
            // deleted in the finally block.
            var orgDbFile = Path.GetTempFileName();
            var backupDbFile = Path.GetTempFileName();
            var backupDbFile2 = Path.GetTempFileName();

            try
            {
                var info = new MetaInfo();
                info.Datasource = provider.ServerInfo;
                info.DbVersion = provider.DbEngineVersion.ToString();
                info.DbEngine = provider.ProviderType;
                info.BackupType = MetaInfo.DbBackupType.File;
                // Must match the directory and name given to the AddFile call for the database
                // copy below.
                info.BackupFile = "Data/db.backup";

                dblog.Log(30, "DB-Backup continue...");

                // Overwrites the empty temporary file with a copy of the database file; the copy,
                // not the database file itself, goes into the archive.
                File.Copy(srcDbFile, backupDbFile, true);

                AddFile(options.FilePath, "db.backup", "Data", backupDbFile);
                
                dblog.Log(95, "DB-Backup continue...");

                // Serialize returns a stream, which goes in through the Stream overload of
                // AddFile.
                var fs = info.Serialize();
                AddFile(options.FilePath, MetaInfo.MetaInfoFile, "", fs);
            }
            finally
            {
                // Delete failures are caught so they do not replace an exception thrown by the
                // backup.
                try
                {
                    File.Delete(backupDbFile2);
                    File.Delete(backupDbFile);
                    File.Delete(orgDbFile);
                }
                catch
                {
                }
            }
        }

        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string filePath, string targetDbName)
        {
            throw new NotImplementedException();
        }
    }

}
