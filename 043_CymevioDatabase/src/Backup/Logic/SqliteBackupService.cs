/*
 * Backs up a SQLite database with the SQLite online backup API into a new file, and restores by
 * copying a backup file over the database file. The backup connection reuses the provider's
 * connection string with only the data source changed. Progress from the backup callback goes to
 * the log service kept in a field.
 */
using System.IO;
using Cymevio.Common.IO;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;
using Npgsql;
using System.Data.SQLite;

namespace Cymevio.Database.Backup.Logic
{
    public class SqliteBackupService : IDbBackupService
    {
        #region Private Field

        IDbLogService dblog;

        #endregion

        public void Dispose()
        {
        }

        public string BackupExtension
        {
            get
            {
                return ".sqlite";
            }
        }

        public void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string backupFile, bool fullBackup, string backupDbName)
        {
            this.dblog = dblog;

            // Every other setting of the provider's connection string is kept; only the data
            // source is pointed at backupFile and foreign keys are switched on.
            var backupDbBuilder = new SQLiteConnectionStringBuilder(dbProvider.ConnectionString);
            backupDbBuilder.DataSource = backupFile;
            backupDbBuilder.ForeignKeys = true;
            var backupDbPath = backupDbBuilder.ToString();

            SQLiteConnection backupdDb = new SQLiteConnection(backupDbPath);

            SQLiteBackupCallback callback = SQLiteBackupCallback;

            SQLiteConnection primaryDb = (SQLiteConnection)dbProvider.Connection;
            try
            {
                primaryDb.Open();
                backupdDb.Open();

                // "main" names the database on both sides, and -1 as the page count asks SQLite to
                // copy all remaining pages in one step.
                primaryDb.BackupDatabase(backupdDb, "main", "main", -1, callback, -1);
            }
            finally
            {
                // Closes the provider's connection even if it was already open before the backup
                // began.
                dbProvider.Connection.Close();
                backupdDb.Close();
                backupdDb.Dispose();
            }
        }

        private bool SQLiteBackupCallback(SQLiteConnection source, string sourceName, SQLiteConnection destination, string destinationName, int pages, int remainingPages, int totalPages, bool retry)
        {
            // Percent done from page counts, e.g. 200 total pages with 50 remaining gives (150 *
            // 100) / 200 = 75.
            int complete = ((totalPages - remainingPages) * 100) / totalPages;
            this.dblog.Log(complete, "Backup continue...");

            // Returning true lets the backup continue.
            return true;
        }

        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string backupFile, string targetDbName)
        {
            this.dblog = dblog;

            var orgDbFile = dbProvider.CurrentDatabase.DatabasePath;
            // The provider is disconnected before the copy overwrites its database file.
            dbProvider.Disconnect();

            try
            {
                File.Copy(backupFile, orgDbFile, true);
            }
            finally
            {
                // Reconnects with the same connection string whether or not the copy succeeded.
                dbProvider.Connect(dbProvider.ConnectionString, false);
            }
        }
    }

}
