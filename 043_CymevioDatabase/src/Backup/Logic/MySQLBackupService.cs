/*
 * Backs up and restores MySQL databases by running mysqldump and mysql from a temporary directory
 * whose name is the current tick count. Server, port, user and password come from
 * MySqlConnectionStringBuilder over the provider's connection string, and the user and database
 * names are quoted with QuoteArg. The temporary directory, and for backups the temporary schema
 * file, are removed in finally blocks whether or not the tools succeed.
 */
using Cymevio.Common.IO;
using Cymevio.Database.Logic.Backup;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Search;
using Cymevio.Database.Shared.Settings;
using MySql.Data.MySqlClient;
using System;
using System.IO;

namespace Cymevio.Database.Backup.Logic
{
    public class MySQLBackupService : IDbBackupService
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
        public void ExtractMySQLFiles(string tempDir)
        {
        }

        public void BackupDatabase(DatabaseProvider dbProvider, IDbLogService dblog, ScriptExportSettings options, string filePath, bool fullBackup, string backupDbName)
        {
            // A tick-based name gives each run its own directory under the system temp path.
            var tempDir = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks.ToString());
            var builder = new MySqlConnectionStringBuilder(dbProvider.ConnectionString);

            // GetTempFileName creates an empty file on disk, so the finally block deletes it even
            // when a step throws.
            var tempSchemaFile = Path.GetTempFileName();
            try
            {
                this.ExtractMySQLFiles(tempDir);

                var p = new ProcessHelper();

                // The two templates differ only in --no-data. {3} is the database and {4} the
                // result file. With -B the dump includes CREATE DATABASE and USE, -e writes
                // multi-row inserts, and --force continues past errors. The password is handed to
                // ProcessHelper, which passes it in MYSQL_PWD instead of on the command line.
                var parameters0 = @"-C -B --host={0} --port={1} --user={2} --force --triggers --events --skip-comments --verbose --no-data --result-file=""{4}"" -e {3}";
                var parameters = @"-C -B --host={0} --port={1} --user={2} --force --triggers --events --skip-comments --verbose --result-file=""{4}"" -e {3}";
                // The first run writes schema only to tempSchemaFile, and the second writes the full
                // dump to filePath.
                var parameters1 = string.Format(parameters0, builder.Server, builder.Port, QuoteArg(builder.UserID), QuoteArg(backupDbName), tempSchemaFile);
                var parameters2 = string.Format(parameters, builder.Server, builder.Port, QuoteArg(builder.UserID), QuoteArg(backupDbName), filePath);

                // The executable is taken from tempDir, the directory just passed to
                // ExtractMySQLFiles.
                var exec = Path.Combine(tempDir, "mysqldump.exe");

                p.StartProcess(dblog, exec, parameters1, builder.Password, tempDir);
                p.StartProcess(dblog, exec, parameters2, builder.Password, tempDir);
            }
            finally
            {
                DeleteDirectory(tempDir);
                File.Delete(tempSchemaFile);
            }
        }

        public void RestoreDatabase(DatabaseProvider dbProvider, IDbLogService dblog, string filePath, string targetDbName)
        {
            var tempDir = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks.ToString());
            var builder = new MySqlConnectionStringBuilder(dbProvider.ConnectionString);

            try
            {
                this.ExtractMySQLFiles(tempDir);

                var p = new ProcessHelper();

                // {3} is used twice, as the default database argument and in --database; -e "\.
                // file" tells the mysql client to run the statements in that file with its source
                // command.
                var parameters0 = @"-C -B --host={0} --port={1} --user={2} --force {3} --database={3} -e ""\. {4}""";
                var parameters1 = string.Format(parameters0, builder.Server, builder.Port, QuoteArg(builder.UserID), QuoteArg(targetDbName), filePath);

                var exec = Path.Combine(tempDir, "mysql.exe");

                p.StartProcess(dblog, exec, parameters1, builder.Password, tempDir);
            }
            finally
            {
                DeleteDirectory(tempDir);
            }
        }

        /// <summary>
        /// Wraps a value in double quotes and escapes embedded quotes with a backslash, e.g. ab"c
        /// becomes "ab\"c"; a null value becomes a pair of empty quotes.
        /// </summary>
        private static string QuoteArg(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Each failed file delete is ignored, and any failure listing files or removing the
        /// directory is swallowed too, such as a missing directory or a leftover subdirectory that
        /// makes the non-recursive Directory.Delete fail.
        /// </summary>
        private void DeleteDirectory(string tempDir)
        {
            try
            {
                foreach (var file in Directory.GetFiles(tempDir))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {
                    }
                }
                Directory.Delete(tempDir);
            }
            catch (Exception)
            {
            }
        }
    }
}
