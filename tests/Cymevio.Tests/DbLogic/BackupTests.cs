/*
 * Exercises backup and restore end to end on MariaDB, PostgreSQL and SQLite. WithDatabase gives
 * each test a fresh database holding the items table and a temporary zip path, runs the test's
 * backup-then-restore action, then checks the restored rows and removes the database, the zip and
 * its log. The managers report completion through events, so each test passes Wait a callback that
 * the finish handler invokes and carries on with the value handed to it. Further tests cover the
 * services that run the server's own tools, a failing pg_dump run reaching the error log, and the
 * zip helper placing a file under an archive folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Compress;
using Cymevio.Database.Backup.Logic;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Provider;
using Xunit;
using BackupExportManager = Cymevio.Database.Backup.BackupExportManager;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>Backup and restore of a database.</summary>
    public class BackupTests : DbLogicTest
    {
        /// <summary>The backup module's dialogs: BackupExportManager writes the backup, BackupImportManager restores it.</summary>
        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        [InlineData("sqlite")]
        public void BackupAndRestore(string engine)
        {
            WithDatabase(engine, (p, file) =>
            {
                var backup = new BackupExportManager();
                // The handler is attached before BackupDatabase starts, so a finish raised during
                // the call is still seen; the event's third argument is the error, expected to be
                // null.
                var error = Wait<Exception>(done => { backup.OnExportFinishedEvent += (s, m, e) => done(e); backup.BackupDatabase(p, p.CurrentDatabaseName, new BackupExportSettings { FilePath = file }); });
                Assert.Null(error);
                // On SQLite the restore loads the data only (BackupImportManager).
                p.ExecuteNonQuery(engine == "sqlite" ? "DELETE FROM items" : "DROP TABLE items");
                var restore = new BackupImportManager(file + ".log", p);
                // The finish message is awaited but not inspected; whether the restore worked is
                // judged by WithDatabase's row checks after this action returns.
                Wait<string>(done => { restore.OnEIEventFinished += (s, m) => done(m); restore.DoImportData(file, p.CurrentDatabaseName, 10); });
            });
        }

        /// <summary>The restore dialog's target database: the backup goes into the database named there.</summary>
        [Fact]
        public void RestoreGoesIntoTheTargetDatabase()
        {
            WithDatabase("maria", (p, file) =>
            {
                var backup = new BackupExportManager();
                Assert.Null(Wait<Exception>(done => { backup.OnExportFinishedEvent += (s, m, e) => done(e); backup.BackupDatabase(p, p.CurrentDatabaseName, new BackupExportSettings { FilePath = file }); }));
                // The target is a second database, separate from the one backed up, so the restore
                // has to honour the name it is given rather than the name stored in the backup.
                var target = NewName("dl_bk_");
                p.ExecuteNonQuery("CREATE DATABASE " + target);
                try
                {
                    var restore = new BackupImportManager(file + ".log", p);
                    Wait<string>(done => { restore.OnEIEventFinished += (s, m) => done(m); restore.DoImportData(file, target, 10); });
                    // The count query qualifies items with the target database name, which MariaDB
                    // accepts as a schema prefix; two rows there show the backup landed in the
                    // target.
                    Assert.Equal(2, Convert.ToInt32(p.ExecuteQuery("SELECT COUNT(*) FROM " + target + ".items").Rows[0][0]));
                }
                finally
                {
                    // Dropped in finally so a failed restore or assertion does not leave the extra
                    // database behind.
                    p.ExecuteNonQuery("DROP DATABASE " + target);
                }
            });
        }

        /// <summary>043's engine services that run the server's own tools (mysqldump and mysql, pg_dump and pg_restore).</summary>
        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        public void BackupAndRestoreWithServerTools(string engine)
        {
            WithDatabase(engine, (p, file) =>
            {
                // The cast on the first branch gives the conditional expression a common type,
                // IDbBackupService.
                IDbBackupService service = engine == "maria" ? (IDbBackupService)new MySQLBackupService() : new PostgreSQLBackupService();
                var log = new ToolLog();
                service.BackupDatabase(p, log, new BackupExportSettings(), file, true, p.CurrentDatabaseName);
                p.ExecuteNonQuery("DROP TABLE items");
                service.RestoreDatabase(p, log, file, p.CurrentDatabaseName);
                // These services report through the log rather than an event, so an empty error
                // list is the success check here; the row checks still come from WithDatabase.
                Assert.Empty(log.Errors);
            });
        }

        [Fact]
        public void FailedServerToolIsReported()
        {
            var p = Connect("pg");
            var log = new ToolLog();
            var file = Path.Combine(Path.GetTempPath(), NewName("dl_bk_") + ".tar");
            // Backing up a database name that was never created makes pg_dump fail; no try/catch
            // surrounds the call, so the test expects the nonzero exit to reach LogError as a
            // message rather than an exception.
            new PostgreSQLBackupService().BackupDatabase(p, log, new BackupExportSettings(), file, true, NewName("missing_"));
            Assert.Contains(log.Errors, m => m.Contains("pg_dump exited with code 1"));
            // Removes any partial output; File.Delete does nothing when the file does not exist.
            File.Delete(file);
        }

        /// <summary>The zip the backup managers write through puts a file from disk into a folder of the archive.</summary>
        [Fact]
        public void ZipUpdatesAFileIntoAFolder()
        {
            var zipFile = Path.Combine(Path.GetTempPath(), NewName("dl_zip_") + ".zip");
            var file = Path.Combine(Path.GetTempPath(), NewName("dl_zip_") + ".txt");
            File.WriteAllText(file, "x");
            try
            {
                var zip = new IonicZip();
                // The zip does not exist beforehand, so UpdateFile is expected to create it and
                // store the file under the data folder.
                zip.UpdateFile(zipFile, file, "data");
                // Entry names carry the folder and a forward slash, e.g. a file named a.txt is
                // listed as data/a.txt.
                Assert.Equal(new[] { "data/" + Path.GetFileName(file) }, zip.GetFiles(zipFile, "data"));
            }
            finally
            {
                File.Delete(zipFile);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Collects error messages from the backup services and discards plain progress messages.
        /// </summary>
        private class ToolLog : IDbLogService
        {
            public readonly List<string> Errors = new List<string>();
            public void Log(int step, string msg) { }
            /// <summary>
            /// The lock serialises additions in case the service logs from more than one thread,
            /// since List&lt;T&gt; is not safe for concurrent writes.
            /// </summary>
            public void LogError(int step, string msg) { lock (Errors) Errors.Add(msg); }
        }

        /// <summary>A new database (a new file for SQLite) with the table items; the action backs it up to the
        /// given file and restores it; the rows must be back.</summary>
        private static void WithDatabase(string engine, Action<DatabaseProvider, string> backupAndRestore)
        {
            // admin connects to the engine's shared test database; for SQLite it is also the
            // provider the test works on.
            var admin = Connect(engine);
            var db = NewName("dl_bk_");
            var p = admin;
            if (engine != "sqlite")
            {
                // For server engines a new database is created, and a second provider is connected
                // to it by swapping cymevio_test in the connection string, so the backup covers
                // only this test's database.
                admin.ExecuteNonQuery("CREATE DATABASE " + db);
                var cd = engine == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql();
                cd.ConnectionString = cd.ConnectionString.Replace("cymevio_test", db);
                p = TestDb.Connect(cd);
            }
            var file = Path.Combine(Path.GetTempPath(), db + ".zip");
            try
            {
                CreateTable(p, "items");
                backupAndRestore(p, file);
                // The checks expect two rows in id order: the second name mixes a semicolon, a
                // comma, double quotes and an apostrophe, and the first note is NULL, so a restore
                // that mangles quoting or turns NULL into text fails here.
                var t = p.ExecuteQuery("SELECT name, note FROM items ORDER BY id");
                Assert.Equal(2, t.Rows.Count);
                Assert.Equal("semi;colon, \"q\" it's", t.Rows[1][0]);
                Assert.Equal(DBNull.Value, t.Rows[0][1]);
            }
            finally
            {
                // A SQLite database is a single file, so deleting its DataSource is the cleanup.
                if (engine == "sqlite")
                    File.Delete(p.DataSource);
                else
                {
                    p.Disconnect();
                    // The per-test provider disconnects first; on PostgreSQL WITH (FORCE) also
                    // ends any sessions still open on the database, which would otherwise block
                    // DROP DATABASE.
                    admin.ExecuteNonQuery("DROP DATABASE " + db + (engine == "pg" ? " WITH (FORCE)" : ""));
                }
                File.Delete(file);
                // The restore manager wrote its log beside the zip.
                File.Delete(file + ".log");
            }
        }
    }
}
