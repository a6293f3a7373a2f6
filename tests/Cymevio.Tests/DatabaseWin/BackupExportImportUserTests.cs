/*
 * Integration tests for Database Master against live MariaDB, PostgreSQL and SQLite servers
 * reached through TestDb. Each test builds a command with Shell.Command and clicks it, as the UI
 * would. RunDialog then works the modal dialog the click opens from a WinForms timer: it starts
 * the job once, closes any progress window when its OK button is enabled, and closes the dialog
 * when a test-given condition holds. Results are checked with plain SQL or by reading the written
 * file. Databases, tables, users and files created along the way are removed in finally blocks,
 * even when an assert fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Dialogs;
using Cymevio.Common.Utility.Controls;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.User;
using Cymevio.Database.Logic.Win.User.MySQL;
using Cymevio.Database.Main;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Xunit;
using Forms = System.Windows.Forms;

namespace Cymevio.Tests.DatabaseWin
{
    /// <summary>Database Master's backup, CSV import, file exports and user edit, each from its module's command and dialog.</summary>
    public class BackupExportImportUserTests
    {
        /// <summary>
        /// Ten hex digits after a letter prefix keep the name unique per run and usable unquoted as
        /// a SQL identifier.
        /// </summary>
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Fails at once when the server cannot be reached, and returns the same object so the call
        /// can be chained.
        /// </summary>
        private static ConnectionData Connected(ConnectionData cd)
        {
            Assert.True(cd.Connect());
            return cd;
        }

        /// <summary>
        /// Clicks a command whose OnClick shows the modal dialog T: start runs once on the open dialog, which closes when
        /// finished says so. A progress window is closed once its OK is on (or after two minutes, so that a stuck run fails
        /// instead of hanging); its text is returned, or null if OK never came on.
        /// </summary>
        private static string RunDialog<T>(Func<bool> click, Action<T> start, Func<T, bool> finished) where T : Forms.Form
        {
            // Ensures start is queued only once, even though the timer keeps ticking while the
            // dialog is open.
            var started = false;
            string progress = null;
            // Keeps only the first exception, since the dialog it closes may raise more on later
            // ticks.
            Exception error = null;
            var deadline = DateTime.Now.AddMinutes(2);
            // An exception thrown inside the modal loop would not reach the test. It is stored
            // instead, and the dialog is closed so the blocked click returns.
            Action<Forms.Form, Action> guard = (dlg, act) =>
            {
                try
                {
                    act();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                    dlg?.Close();
                }
            };
            // A Forms.Timer ticks on the UI thread, including inside the modal loop that click
            // enters. Disposing it once click returns stops further ticks.
            using (var timer = new Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dlg = Forms.Application.OpenForms.OfType<T>().FirstOrDefault();
                    var pbar = Forms.Application.OpenForms.OfType<ProgressBarDialog>().FirstOrDefault();
                    guard(dlg, () =>
                    {
                        // The progress window is checked first, since it is open over the dialog
                        // while a job runs.
                        if (pbar != null)
                        {
                            // The OK button is enabled only at the end of the job, so its state is
                            // what marks completion.
                            var ok = pbar.Controls.OfType<Forms.Button>().First(b => b.Text == "OK").Enabled;
                            if (ok || DateTime.Now > deadline)
                            {
                                progress = ok ? pbar.Controls.OfType<Forms.Label>().First().Text : null;
                                // Setting DialogResult closes a modal form and returns control to
                                // the code that showed it.
                                pbar.DialogResult = Forms.DialogResult.OK;
                            }
                        }
                        else if (dlg != null && !started)
                        {
                            started = true;
                            // From the message loop, not in this tick: Mono's timer doesn't tick again while its handler runs (a progress window's loop).
                            dlg.BeginInvoke(new Action(() => guard(dlg, () => start(dlg))));
                        }
                        else if (dlg != null && (finished(dlg) || DateTime.Now > deadline))
                            dlg.Close();
                    });
                };
                timer.Start();
                // Blocks inside the dialog's modal loop until the timer closes the dialog.
                Assert.True(click());
            }
            // Rethrown only after the dialog has closed and the timer is disposed, wrapping the
            // dialog's own exception as the inner one.
            if (error != null)
                throw new Exception("In the dialog", error);
            return progress;
        }

        /// <summary>
        /// Reads a private instance field from the given declared type. Reflection on the runtime
        /// type does not return private fields that a base class declares, such as those of
        /// FileImportDialog.
        /// </summary>
        private static T Field<T>(object owner, Type type, string name) => (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Calls a private event handler with a null sender and empty event args, as a button click
        /// would.
        /// </summary>
        private static void Press(Forms.Form dlg, string handler) =>
            dlg.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });

        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        public void BackupFromTheModuleAndRestore(string engine)
        {
            // The admin connection stays on the test database and is used only to create and drop
            // the scratch database.
            var admin = Connected(engine == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql());
            var db = Unique("backup_");
            admin.DbProvider.ExecuteCommand("CREATE DATABASE " + db);
            var cd = engine == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql();
            // Points the second connection at the scratch database. This works only while the test
            // connection string names cymevio_test.
            cd.ConnectionString = cd.ConnectionString.Replace("cymevio_test", db);
            string file = null;
            try
            {
                Connected(cd).DbProvider.ExecuteCommand("CREATE TABLE items (id INT PRIMARY KEY, name VARCHAR(20))");
                cd.DbProvider.ExecuteCommand("INSERT INTO items VALUES (1, 'a'), (2, 'b')");
                var shell = new Shell();
                BackupExportDialog backup = null;
                // The dialog is saved in the start action so the assertions after the dialog
                // closes can read its file and result.
                RunDialog<BackupExportDialog>(() => shell.Command(new BackupModule(), cd, "DbBackupNew").OnClick(shell, (object)null), d => (backup = d).Backup(), d => !d.IsRunning);
                file = backup.BackupFile;
                Assert.True(backup.BackupSuccess);
                // Backups go to the user's Personal folder, under "Database Backups" and then the
                // provider's first name.
                Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Database Backups", cd.DbProvider.ProviderType.FirstName()), Path.GetDirectoryName(file));
                // Dropping the table means the restore must recreate it, not just leave the
                // existing rows in place.
                cd.DbProvider.ExecuteCommand("DROP TABLE items");
                // DbRestore takes the backup file as a ProjectItem whose FullPath is that file.
                RunDialog<BackupImportDialog>(() => shell.Command(new BackupModule(), cd, "DbRestore").OnClick(shell, new ProjectItem { FullPath = file }), d => d.Import(), d => !d.IsImporting);
                Assert.Equal(new object[] { "a", "b" }, cd.DbProvider.ExecuteQuery("SELECT name FROM items ORDER BY id").Rows.Cast<DataRow>().Select(r => r[0]));
            }
            finally
            {
                // Disconnected before the drop so that this connection does not keep the scratch
                // database in use.
                cd.Disconnect();
                // For PostgreSQL, WITH (FORCE) ends any other sessions still attached so the drop
                // can succeed.
                admin.DbProvider.ExecuteCommand("DROP DATABASE " + db + (engine == "pg" ? " WITH (FORCE)" : ""));
                admin.Disconnect();
                if (file != null)
                    File.Delete(file);
            }
        }

        [Theory]
        [InlineData("maria", false)]
        [InlineData("maria", true)]
        [InlineData("pg", false)]
        [InlineData("pg", true)]
        public void CsvWithHeaderImportsEveryRow(string engine, bool tableExists)
        {
            var cd = Connected(engine == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql());
            var table = Unique("import_csv_");
            var file = Path.Combine(Path.GetTempPath(), table + ".csv");
            // A header row and two data rows. The amounts mix a decimal and an integer.
            File.WriteAllLines(file, new[] { "id,name,amount", "1,a,1.5", "2,b,2" });
            // Without a prepared table, the rows found below show that the import created the
            // table itself.
            if (tableExists)
                cd.DbProvider.ExecuteCommand($"CREATE TABLE {table} (id INT, name VARCHAR(20), amount NUMERIC(10,2))");
            try
            {
                var shell = new Shell();
                // The import's log once it has finished.
                Func<string> import = () =>
                {
                    string log = null;
                    RunDialog<CsvImportDialog>(() => shell.Command(new DataExportImportModule(), cd, "CsvImport").OnClick(shell, (object)null), d =>
                    {
                        d.FilePath = file;
                        // tableText is a private field declared on the FileImportDialog base, so
                        // it is read through that type.
                        Field<Forms.TextBox>(d, typeof(FileImportDialog), "tableText").Text = table;
                        d.Import();
                    }, d => (log = Field<Forms.TextBox>(d, typeof(FileImportDialog), "logText").Text) != null && !d.IsImporting);
                    return log;
                };
                import();
                Assert.Equal(new object[] { "a", "b" }, cd.DbProvider.ExecuteQuery($"SELECT name FROM {table} ORDER BY id").Rows.Cast<DataRow>().Select(r => r[0]));
                // The mismatched-header case needs a table whose columns can differ from the file,
                // so it runs only with a prepared table.
                if (!tableExists)
                    return;
                // A header naming a column the table lacks (product, and none for name or amount) is refused: no row is added.
                File.WriteAllLines(file, new[] { "id,product,price", "20,c,3" });
                // Total:1 Success:0 Failed:1 means the one data row was counted and rejected.
                Assert.Contains("Total:1 Success:0 Failed:1", import());
                // The two rows from the first import remain and nothing was added.
                Assert.Equal(2L, Convert.ToInt64(cd.DbProvider.ExecuteQuery($"SELECT COUNT(*) FROM {table}").Rows[0][0]));
                // Saved as the CSV's own string table, the same rows fail on the column the table lacks.
                var csv = new DataTable(table);
                foreach (var c in new[] { "id", "product", "price" })
                    csv.Columns.Add(c);
                csv.Rows.Add("20", "c", "3");
                // ThrowsAny accepts any exception type. Only the message is checked, and it must
                // name the column name.
                Assert.Contains("Missing the DataColumn 'name'", Assert.ThrowsAny<Exception>(() => cd.DbProvider.SaveTable(csv, new DbTable(csv, cd.DbProvider))).Message);
            }
            finally
            {
                // IF EXISTS covers a run where the import never created the table.
                cd.DbProvider.ExecuteCommand("DROP TABLE IF EXISTS " + table);
                cd.Disconnect();
                File.Delete(file);
            }
        }

        /// <summary>A new SQLite file with the tables a (two rows) and b (one row), selected as the explorer lists them; the file goes after.</summary>
        private static void WithSqliteTables(Action<ConnectionData, List<object>> job)
        {
            var cd = Connected(TestDb.Sqlite());
            try
            {
                cd.DbProvider.ExecuteCommand("CREATE TABLE a (id INTEGER, label TEXT)");
                cd.DbProvider.ExecuteCommand("INSERT INTO a VALUES (1, 'x'), (2, 'y')");
                cd.DbProvider.ExecuteCommand("CREATE TABLE b (id INTEGER)");
                cd.DbProvider.ExecuteCommand("INSERT INTO b VALUES (3)");
                // The tables are passed as a list of objects, the form in which the export
                // commands receive the explorer's selection.
                job(cd, cd.DbProvider.GetDbObjects(DbObjectType.Table, cd.DbProvider.CurrentDatabase, true).Cast<object>().ToList());
            }
            finally
            {
                cd.Disconnect();
                // The file path is recovered from the connection string's Data Source key and
                // deleted after Disconnect has released it.
                File.Delete(new System.Data.Common.DbConnectionStringBuilder { ConnectionString = cd.ConnectionString }["Data Source"].ToString());
            }
        }

        /// <summary>The script export dialog of a DataExportImportModule command, into a new file: its Export button, then OK on the progress window.</summary>
        private static void ScriptExport(ConnectionData cd, string command, List<object> tables, string file)
        {
            var shell = new Shell();
            // NotNull requires that the progress window's OK came on before the two-minute
            // deadline.
            Assert.NotNull(RunDialog<ScriptExportDialog>(() => shell.Command(new DataExportImportModule(), cd, command).OnClick(shell, tables), d =>
            {
                // The search covers nested controls, and Single fails if the name matches no
                // control or more than one.
                d.Controls.Find("tbFileName", true).Single().Text = file;
                Press(d, "brnExport_Click");
            }, d => true));
        }

        [Fact]
        public void JsonExportIsValidJson()
        {
            WithSqliteTables((cd, tables) =>
            {
                var file = Path.Combine(Path.GetTempPath(), Unique("export_") + ".json");
                try
                {
                    ScriptExport(cd, "btnJsonFIleExport", tables, file);
                    // A strict reader: Json.NET would take the trailing commas.
                    var json = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file)).RootElement;
                    // Each table becomes a property holding an array of row objects, with the rows
                    // in insert order.
                    Assert.Equal(new[] { "x", "y" }, json.GetProperty("a").EnumerateArray().Select(r => r.GetProperty("label").GetString()));
                    Assert.Equal(3, json.GetProperty("b").EnumerateArray().Single().GetProperty("id").GetInt32());
                }
                finally
                {
                    File.Delete(file);
                }
            });
        }

        [Fact]
        public void SqliteExportWritesADatabaseFile()
        {
            WithSqliteTables((cd, tables) =>
            {
                var file = Path.Combine(Path.GetTempPath(), Unique("export_") + ".sqlite");
                try
                {
                    ScriptExport(cd, "SqliteFileExport", tables, file);
                    // A separate connection to the exported file shows that the file is a
                    // standalone SQLite database.
                    var copy = TestDb.Connect(new ConnectionData { ProviderType = ProviderType.SQLite, ConnectionString = "Data Source=" + file + ";" });
                    Assert.Equal(new object[] { "x", "y" }, copy.ExecuteQuery("SELECT label FROM a ORDER BY id").Rows.Cast<DataRow>().Select(r => r[0]));
                    // The value is converted to Int64 because SQLite's integer comes back as a
                    // 64-bit value.
                    Assert.Equal(3L, Convert.ToInt64(copy.ExecuteQuery("SELECT id FROM b").Rows.Cast<DataRow>().Single()[0]));
                    copy.Disconnect();
                }
                finally
                {
                    File.Delete(file);
                }
            });
        }

        [Fact]
        public void PackageExportEnablesOk()
        {
            WithSqliteTables((cd, tables) =>
            {
                var file = Path.Combine(Path.GetTempPath(), Unique("export_") + ".datapack");
                try
                {
                    var shell = new Shell();
                    var progress = RunDialog<PackageExportDialog>(() => shell.Command(new DataExportImportModule(), cd, "btnPackageExport").OnClick(shell, (object)null), d =>
                    {
                        d.Controls.Find("tbFileName", true).Single().Text = file;
                        // Every table in the dialog's list is ticked so that all of them are
                        // exported.
                        foreach (Forms.ListViewItem item in ((DataSourceListView)d.Controls.Find("listViewTables", true).Single()).ListViewEx.Items)
                            item.Checked = true;
                        Press(d, "brnExport_Click");
                    }, d => true);
                    Assert.NotNull(progress);
                    // A non-empty file, together with the OK seen, is what counts as a successful
                    // package export.
                    Assert.True(new FileInfo(file).Length > 0);
                }
                finally
                {
                    File.Delete(file);
                }
            });
        }

        [Theory]
        [InlineData("maria")]
        [InlineData("mysql")]
        [InlineData("pg")]
        public void EditChangesOnlyWhatTheFormChanges(string engine)
        {
            var pg = engine == "pg";
            var cd = pg ? TestDb.PostgreSql() : TestDb.MariaDb();
            if (engine == "mysql")
                cd.ProviderType = ProviderType.MySQL; // the MySQL provider on the MariaDB server: its own form and manager
            Connected(cd);
            var name = Unique("user_");
            // PostgreSQL takes WITH PASSWORD, while MariaDB and MySQL take IDENTIFIED BY.
            cd.DbProvider.ExecuteCommand($"CREATE USER {name} {(pg ? "WITH PASSWORD" : "IDENTIFIED BY")} 'p'");
            // With a null password the edit changes only a flag or privilege; otherwise it changes
            // only the password.
            Action<string> edit = password =>
            {
                // The user is fetched again for each edit, so the form opens on the server's
                // current state.
                var user = cd.DbProvider.CurrentDatabase.GetObjects((DbObjectCategory)null, DbObjectType.User, cd.DbProvider.CurrentDatabase, true).First(u => u.Name == name);
                var shell = new Shell();
                RunDialog<UserManagerForm>(() => shell.Command(new UsersModule(), cd, "EditUser").OnClick(shell, user), d =>
                {
                    // The title confirms that the form opened in edit mode, not create mode.
                    Assert.Equal("Edit User", d.Text);
                    if (password != null)
                        d.Password = password;
                    else if (pg)
                        AllChecks(d).OfType<Forms.CheckBox>().First(c => c.Text == "Can create databases").Checked = true;
                    else if (engine == "mysql")
                        ((MySQLUserManagerForm)d).SetPrivileges("cymevio_test", false, "SELECT");
                    // Under Mono no IMessageService can exist (a WPF type in its signatures): the success message then fails.
                    Assert.Throws<NullReferenceException>(() => d.SaveUser());
                }, d => true);
            };
            // Opens a raw connection as the user. Pooling=false makes every call authenticate
            // again instead of reusing a pooled session.
            Func<string, bool> logsIn = password =>
            {
                var cs = $"Server={TestDb.Host};Port={(pg ? 5432 : 3306)};User ID={name};Password={password};Pooling=false;" + (pg ? "Database=cymevio_test;" : "");
                using (var c = pg ? (System.Data.Common.DbConnection)new Npgsql.NpgsqlConnection(cs) : new MySql.Data.MySqlClient.MySqlConnection(cs))
                    try { c.Open(); return true; } catch (Exception) { return false; }
            };
            try
            {
                // A flag (a privilege with the MySQL provider; MariaDB's form has none) alone keeps the password; the password alone keeps the flag.
                edit(null);
                // The old password must still work after the edit that changed only the flag.
                Assert.True(logsIn("p"));
                edit("q");
                Assert.True(logsIn("q"));
                // The flag set by the first edit must have survived the later password edit.
                if (pg)
                    Assert.True((bool)cd.DbProvider.ExecuteQuery($"SELECT rolcreatedb FROM pg_roles WHERE rolname = '{name}'").Rows[0][0]);
                else if (engine == "mysql")
                    Assert.Contains(cd.DbProvider.ExecuteQuery($"SHOW GRANTS FOR '{name}'@'%'").Rows.Cast<DataRow>(), r => r[0].ToString().StartsWith("GRANT SELECT ON `cymevio_test`.*"));
            }
            finally
            {
                // Runs even when an assert fails, so no test account is left on the server.
                cd.DbProvider.ExecuteCommand($"DROP USER {name}");
                cd.Disconnect();
            }
        }

        [Fact]
        public void DropUserDropsTheListedAccount()
        {
            var cd = TestDb.MariaDb();
            cd.ProviderType = ProviderType.MySQL;
            Connected(cd);
            var name = Unique("dropuser_");
            // The host part 'localhost' must match the account that DeleteUser removes and that
            // the cleanup drops.
            cd.DbProvider.ExecuteCommand($"CREATE USER '{name}'@'localhost' IDENTIFIED BY 'p'");
            try
            {
                // DropUser.OnClick, once its question is answered Yes (no IMessageService under Mono).
                var user = cd.DbProvider.CurrentDatabase.GetObjects((DbObjectCategory)null, DbObjectType.User, cd.DbProvider.CurrentDatabase, true).First(u => u.Name == name);
                Assert.True(Cymevio.Database.Logic.User.UserManagerFactory.GetUserManager(cd.DbProvider, null).DeleteUser((Cymevio.Database.Data.User.DbUser)user));
                // No row left in mysql.user shows that the account itself is gone.
                Assert.Empty(cd.DbProvider.ExecuteQuery($"SELECT * FROM mysql.user WHERE User = '{name}'").Rows);
            }
            finally
            {
                // IF EXISTS keeps the cleanup from failing once DeleteUser has already removed the
                // account.
                cd.DbProvider.ExecuteCommand($"DROP USER IF EXISTS '{name}'@'localhost'");
                cd.Disconnect();
            }
        }

        /// <summary>
        /// Flattens the control tree depth first, listing each control before its descendants, so
        /// nested checkboxes can be found.
        /// </summary>
        private static IEnumerable<Forms.Control> AllChecks(Forms.Control c) => c.Controls.Cast<Forms.Control>().SelectMany(x => new[] { x }.Concat(AllChecks(x)));
    }
}
