/*
 * Backs up and restores PostgreSQL databases by running pg_dump and pg_restore through
 * ProcessHelper. Host, port and user come from NpgsqlConnectionStringBuilder, while the password
 * is read by splitting the raw connection string on semicolons and is handed to ProcessHelper as
 * its own argument instead of appearing in the parameters. Backups are written in tar format, the
 * same format the restore reads back.
 */
using Npgsql;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;
using System;
using System.Data;

namespace Cymevio.Database.Backup.Logic
{
    public class PostgreSQLBackupService : IDbBackupService
    {
        public void Dispose()
        {
        }

        public string BackupExtension
        {
            get
            {
                return ".sql";
            }
        }

        public void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string backupFile, bool fullBackup, string backupDbName)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(dbProvider.ConnectionString);
            ProcessHelper p = new ProcessHelper();

            string[] connParts = dbProvider.ConnectionString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops the empty segment a trailing semicolon would produce before
            // the Password key is looked up.
            string pass = SqlUtil.GetValue("Password", connParts);

            // --clean adds drop statements ahead of each create, and --blobs includes large
            // objects; the database name goes through QuoteArg while the file path is only wrapped
            // in quotes.
            string parameters = string.Format("--host={0} --port={1} --username={2} --file=\"{3}\" --clean --format=tar --blobs --verbose {4} ",
                builder.Host, builder.Port, builder.Username, backupFile, QuoteArg(backupDbName));

            p.StartProcess(dblog, "pg_dump.exe", parameters, pass, "");
        }

        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string backupFile, string targetDbName)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(dbProvider.ConnectionString);
            ProcessHelper p = new ProcessHelper();

            string[] connParts = dbProvider.ConnectionString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string pass = SqlUtil.GetValue("Password", connParts);

            // --clean with --if-exists drops existing objects before recreating them without
            // failing on absent ones; --dbname connects to the target, so that database has to
            // exist already.
            string parameters = string.Format("--host={0} --port={1} --username={2} --dbname={3} --clean --if-exists --format=tar --verbose \"{4}\" ",
                builder.Host, builder.Port, builder.Username, QuoteArg(targetDbName), backupFile);

            p.StartProcess(dblog, "pg_restore.exe", parameters, pass, "");
        }

        /// <summary>
        /// Wraps a value in double quotes and backslash-escapes embedded quotes, e.g. my"db becomes
        /// "my\"db"; null becomes a pair of empty quotes.
        /// </summary>
        private static string QuoteArg(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }
    }
}
