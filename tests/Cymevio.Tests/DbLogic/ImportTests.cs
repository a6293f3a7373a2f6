/*
 * Runs the import managers against real databases and files: CSV files into PostgreSQL tables, an
 * SQL script into MariaDB, a bulk SQL import whose script is missing, an empty package, and
 * table-to-table copies with SQLite providers. Each manager signals through events, so the tests
 * pick out one message or status, a CSV summary starting with Total:, a finish message, or the
 * first status other than Progessing, and Wait returns it. Files and tables are removed in finally
 * blocks. The tests that pass an empty log path check that a run without a log file still
 * finishes.
 */
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Enterprise;
using Cymevio.Database.Enterprise.Package;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Objects;
using Cymevio.Scripting.Engine;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>The CSV and SQL script import dialogs' managers.</summary>
    public class ImportTests : DbLogicTest
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CsvIntoTable(bool tableExists)
        {
            var p = Connect("pg");
            var table = NewName("dl_ci_");
            // The CSV file is named apart from the table, so the target name has to come from
            // TableName rather than from the file name.
            var file = Path.Combine(Path.GetTempPath(), NewName("other_") + ".csv");
            // The header names id, name and note; values are wrapped in single quotes, and the
            // empty last field of the first data row is expected to load as NULL.
            File.WriteAllLines(file, new[] { "id,name,note", "1,'x y',", "2,'two','n'" });
            if (tableExists)
                CreateTable(p, table, false);
            try
            {
                // As CsvImportDialog.StartImport sets them (header row, "," separator).
                var parameters = new CsvImportParameters { Files = new[] { file }, Provider = p, TableName = table, hasHeaders = true, fieldSeperator = ',', logPath = file + ".log" };
                var manager = new CsvImportManager();
                // The summary is the last progress message (progress reaches a test in any order).
                var summary = Wait<string>(done => { manager.OnEIEvent += (s, step, m) => { if (m.StartsWith("Total:")) done(m); }; manager.ImportData(parameters); });
                // Total counts the two data rows but not the header; the same summary is expected
                // whether or not the table existed beforehand.
                Assert.Equal("Total:2 Success:2 Failed:0", summary);
                // Rows are only checked when the test created the table; finally still drops the
                // table if the import made one.
                if (!tableExists)
                    return;
                var t = p.ExecuteQuery($"SELECT name, note FROM {table} ORDER BY id");
                // The single-quote encloser is stripped, so 'x y' loads as x y.
                Assert.Equal("x y", t.Rows[0][0]);
                Assert.Equal(System.DBNull.Value, t.Rows[0][1]);
                Assert.Equal("n", t.Rows[1][1]);
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE IF EXISTS " + table);
                File.Delete(file);
            }
        }

        [Fact]
        public void CsvQuotedFieldKeepsItsSeparator()
        {
            var p = Connect("pg");
            var table = NewName("dl_qci_");
            var file = Path.Combine(Path.GetTempPath(), NewName("dl_qcsv_") + ".csv");
            // In 'a,b' the comma sits inside the enclosers and belongs to the value; the test
            // expects the apostrophe in the middle of O'Brien, which has no enclosers, to be kept
            // as a literal character.
            File.WriteAllLines(file, new[] { "id,name,note", "1,'a,b','m'", "2,O'Brien,'n'" });
            CreateTable(p, table, false);
            try
            {
                var parameters = new CsvImportParameters { Files = new[] { file }, Provider = p, TableName = table, hasHeaders = true, fieldSeperator = ',', logPath = file + ".log" };
                var manager = new CsvImportManager();
                Wait<string>(done => { manager.OnEIEvent += (s, step, m) => { if (m.StartsWith("Total:")) done(m); }; manager.ImportData(parameters); });
                var t = p.ExecuteQuery($"SELECT name, note FROM {table} ORDER BY id");
                Assert.Equal(new object[] { "a,b", "m", "O'Brien", "n" }, new[] { t.Rows[0][0], t.Rows[0][1], t.Rows[1][0], t.Rows[1][1] });
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE IF EXISTS " + table);
                File.Delete(file);
            }
        }

        [Fact]
        public void CsvDoubledEncloserIsReadAsOne()
        {
            var p = Connect("pg");
            var table = NewName("dl_dci_");
            var file = Path.Combine(Path.GetTempPath(), NewName("dl_dcsv_") + ".csv");
            // Inside an enclosed field two single quotes stand for one, so 'it''s' should load as
            // it's.
            File.WriteAllLines(file, new[] { "id,name,note", "1,'it''s','m'" });
            CreateTable(p, table, false);
            try
            {
                var parameters = new CsvImportParameters { Files = new[] { file }, Provider = p, TableName = table, hasHeaders = true, fieldSeperator = ',', logPath = file + ".log" };
                var manager = new CsvImportManager();
                Wait<string>(done => { manager.OnEIEvent += (s, step, m) => { if (m.StartsWith("Total:")) done(m); }; manager.ImportData(parameters); });
                Assert.Equal("it's", p.ExecuteQuery($"SELECT name FROM {table}").Rows[0][0]);
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE IF EXISTS " + table);
                File.Delete(file);
            }
        }

        [Fact]
        public void SqlScriptIntoTable()
        {
            var p = Connect("maria");
            var table = NewName("dl_si_");
            var file = Path.Combine(Path.GetTempPath(), table + ".sql");
            // The script covers a comment line, a statement over two lines, a semicolon inside a
            // string literal, an INSERT into a table that does not exist, and a DELIMITER switch
            // to $$ followed by a two-line statement ended by $$.
            File.WriteAllText(file, $@"-- a comment
CREATE TABLE {table} (id INT PRIMARY KEY,
  name VARCHAR(40));
INSERT INTO {table} VALUES (1, 'a;b');
INSERT INTO {table}_missing VALUES (2, 'lost');
DELIMITER $$
INSERT INTO {table}
  VALUES (3, 'c')$$
");
            try
            {
                var manager = new ScriptImportManager(file + ".log", p, ScriptEngineType.SQL);
                // The progress handler is attached before the import runs, and the event can fire
                // on another thread, so a ManualResetEventSlim records the start message and is
                // waited on after the finish.
                var started = new System.Threading.ManualResetEventSlim();
                manager.OnEIEvent += (s, step, m) => { if (m == "Import has been started...") started.Set(); };
                var finish = Wait<string>(done => { manager.OnEIEventFinished += (s, m) => done(m); manager.DoImportData(p, file, 10, ScriptImportManager.ImportType.SQL); });
                // Four statements are counted, the CREATE and three INSERTs; the comment and
                // DELIMITER lines are not, and the failing INSERT does not stop the one after it.
                Assert.EndsWith("Total:4 Success:3 Error:1", finish);
                // The dialog shows the progress messages in its log.
                Assert.True(started.Wait(System.TimeSpan.FromSeconds(10)));
                var t = p.ExecuteQuery($"SELECT name FROM {table} ORDER BY id");
                // Rows 1 and 3 exist: a;b shows the semicolon in the literal did not split the
                // statement, and c shows the $$ delimiter ended the last one.
                Assert.Equal(new object[] { "a;b", "c" }, new[] { t.Rows[0][0], t.Rows[1][0] });
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE IF EXISTS " + table);
                File.Delete(file);
                File.Delete(file + ".log");
            }
        }

        [Fact]
        public void BulkSqlFailureStillWritesTheSummary()
        {
            var log = Path.Combine(Path.GetTempPath(), NewName("dl_bsi_") + ".log");
            try
            {
                // The script is missing, so reading it throws inside the import.
                var manager = new BulkSqlImportManager(log, Connect("sqlite"));
                // log + ".sql" names a file that is never created; the finish event must still
                // fire.
                Wait<string>(done => { manager.OnEIEventFinished += (s, m) => done(m); manager.DoImportData(log + ".sql", 10); });
                // Even after the failure the summary header is expected in the log file.
                Assert.Contains("SQL Import Summary Report", File.ReadAllText(log));
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void PackageWithoutLogFinishes()
        {
            var zip = Path.Combine(Path.GetTempPath(), NewName("dl_pi_") + ".zip");
            // The package holds only a METAINFO entry with an empty MetaInfo root, leaving nothing
            // to import.
            new PackageManager().AddFile(zip, "METAINFO", "<?xml version=\"1.0\"?>\n<MetaInfo></MetaInfo>");
            try
            {
                // An empty log path means no log file.
                var manager = new PackageImportManager("");
                // Progessing statuses are skipped; the first status of any other kind is the
                // result, and it must be Finished rather than an error status.
                var status = Wait<BaseIEManager.Status>(done => { manager.OnEvent += (s, step, m, st) => { if (st != BaseIEManager.Status.Progessing) done(st); }; manager.ImportData(Connect("sqlite"), zip, new Dictionary<string, string>(), null, 10); });
                Assert.Equal(BaseIEManager.Status.Finished, status);
            }
            finally
            {
                File.Delete(zip);
            }
        }

        [Fact]
        public void TablesWithoutLogFinish()
        {
            // An empty log path means no log file; no tables leaves only the run's finish.
            var manager = new DataImportManager("");
            // The empty pairing dictionary gives no tables to copy, so the run's final status is
            // the only thing to observe.
            var status = Wait<BaseIEManager.Status>(done => { manager.OnEvent += (s, step, m, st) => { if (st != BaseIEManager.Status.Progessing) done(st); }; manager.ImportData(Connect("sqlite"), TestDb.Sqlite(), new Dictionary<DbObject, DbObject>(), null, 10); });
            Assert.Equal(BaseIEManager.Status.Finished, status);
        }

        [Fact]
        public void TableWithoutLogIsCopied()
        {
            var cd = TestDb.Sqlite();
            // ImportData takes the source as connection details, cd, while the table is created on
            // a provider opened from those same details.
            var source = TestDb.Connect(cd);
            var target = Connect("sqlite");
            var table = NewName("dl_di_");
            CreateTable(source, table);
            CreateTable(target, table, false);
            // As DataImportDialog2 pairs them, with no log file.
            var manager = new DataImportManager("");
            // The dictionary pairs the source table with the target table, mirroring the pairing
            // the import dialog passes in.
            var status = Wait<BaseIEManager.Status>(done => { manager.OnEvent += (s, step, m, st) => { if (st != BaseIEManager.Status.Progessing) done(st); }; manager.ImportData(target, cd, new Dictionary<DbObject, DbObject> { { Table(source, table), Table(target, table) } }, null, 10); });
            Assert.Equal(BaseIEManager.Status.Finished, status);
            // The target table must end up with exactly the two rows the source table was expected
            // to hold.
            Assert.Equal(2, target.ExecuteQuery($"SELECT id FROM {table}").Rows.Count);
        }
    }
}
