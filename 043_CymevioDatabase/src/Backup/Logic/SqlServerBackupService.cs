/*
 * Backs up and restores SQL Server databases by running T-SQL BACKUP DATABASE and RESTORE DATABASE
 * statements through the provider. The database name is bracket-quoted, and the file path is
 * placed in a string literal with its quotes doubled. The path is resolved by the server, so it
 * names a location on the server machine.
 */
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Settings;
using System;

namespace Cymevio.Database.Backup.Logic
{
    public class SqlServerBackupService : IDbBackupService
    {
        public void Dispose()
        {
        }

        public string BackupExtension
        {
            get
            {
                return ".bak";
            }
        }

        public void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string backupFile, bool fullBackup, string backupDbName)
        {
            // WITH STATS makes the server report progress messages, by default at every ten
            // percent.
            string sql = string.Format("BACKUP DATABASE {0} TO DISK = '{1}' WITH STATS", QuoteName(backupDbName), QuoteLiteral(backupFile));
            dbProvider.ExecuteNonQuery(sql);
        }

        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string backupFile, string targetDbName)
        {
            string sql = string.Format("RESTORE DATABASE {0} FROM DISK = '{1}'", QuoteName(targetDbName), QuoteLiteral(backupFile));

            dbProvider.ExecuteNonQuery(sql);
        }

        private static string QuoteName(string name)
        {
            // Doubles closing brackets so the name stays one identifier, e.g. my]db becomes
            // [my]]db]; null gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles single quotes so the path stays inside the literal, e.g. o'k.bak becomes
            // o''k.bak.
            return (value ?? string.Empty).Replace("'", "''");
        }

    }
}
