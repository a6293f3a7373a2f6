using System;
using System.IO;
using BackupExportManager = Cymevio.Database.Backup.BackupExportManager;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>DM-15: the backup module's dialogs: BackupExportManager writes the backup, BackupImportManager restores it.</summary>
    public class BackupTests : DbLogicTest
    {
        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        [InlineData("sqlite")]
        public void BackupAndRestore(string engine)
        {
            var admin = Connect(engine);
            var db = NewName("dl_bk_");
            var p = admin;
            if (engine != "sqlite")
            {
                admin.ExecuteNonQuery("CREATE DATABASE " + db);
                var cd = engine == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql();
                cd.ConnectionString = cd.ConnectionString.Replace("cymevio_test", db);
                p = TestDb.Connect(cd);
            }
            var file = Path.Combine(Path.GetTempPath(), db + ".zip");
            try
            {
                CreateTable(p, "items");
                var settings = new BackupExportSettings { FilePath = file };
                var backup = new BackupExportManager();
                var error = Wait<Exception>(done => { backup.OnExportFinishedEvent += (s, m, e) => done(e); backup.BackupDatabase(p, p.CurrentDatabaseName, settings); });
                Assert.Null(error);

                // On SQLite the restore loads the data only (BackupImportManager).
                p.ExecuteNonQuery(engine == "sqlite" ? "DELETE FROM items" : "DROP TABLE items");
                var restore = new BackupImportManager(file + ".log", p);
                Wait<string>(done => { restore.OnEIEventFinished += (s, m) => done(m); restore.DoImportData(file, p.CurrentDatabaseName, 10); });
                var t = p.ExecuteQuery("SELECT name, note FROM items ORDER BY id");
                Assert.Equal(2, t.Rows.Count);
                Assert.Equal("semi;colon, \"q\" it's", t.Rows[1][0]);
                Assert.Equal(DBNull.Value, t.Rows[0][1]);
            }
            finally
            {
                if (engine != "sqlite")
                {
                    p.Disconnect();
                    admin.ExecuteNonQuery("DROP DATABASE " + db + (engine == "pg" ? " WITH (FORCE)" : ""));
                }
                File.Delete(file);
                File.Delete(file + ".log");
            }
        }
    }
}
