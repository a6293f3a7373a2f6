/*
 * Drives Database Master's design and scripting features against live MariaDB, PostgreSQL and
 * SQLite connections. Most tests build a Shell, ask it for a module's command, and run that
 * command's OnClick or Execute as the shell would. They then check the database, the opened
 * control or the saved project. Helpers open a connection and close it again, deleting the SQLite
 * file, and make collision-free names. Another helper drives modal dialogs through a WinForms
 * timer that finds the form once it is open. Each test creates its objects before its try block
 * and drops them in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Cymevio.App.Shell.Logic;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Logic;
using Cymevio.Database.Logic;
using Cymevio.Database.Logic.CodeFactory;
using Cymevio.Database.Logic.Win.UI;
using Cymevio.Database.Main;
using Cymevio.Database.Main.Commands;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Procedure;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;
using Xunit;
using Forms = System.Windows.Forms;

namespace Cymevio.Tests.DatabaseWin
{
    /// <summary>
    /// Database Master's table designer, object editor, drops, procedure calls, information schema, "Script
    /// table as", tools, code factory, diagrams and database creation, each from its module as the shell runs it.
    /// </summary>
    public class DesignAndScriptTests
    {
        /// <summary>
        /// The prefix plus the first 10 hex digits of a new GUID, e.g. "design_t" + "3f9a0c1b2d",
        /// so repeated or overlapping runs never reuse a table, function or file name; the "N"
        /// format has only hex digits, so the result stays an unquoted SQL identifier.
        /// </summary>
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        private static ConnectionData Connect(string engine)
        {
            // Any engine string other than "maria" or "pg" falls through to SQLite, so an
            // unexpected value still connects, but to SQLite.
            var cd = engine == "maria" ? TestDb.MariaDb() : engine == "pg" ? TestDb.PostgreSql() : TestDb.Sqlite();
            // Tests call this before their try block, so a failed connect stops the test before
            // any finally tries to drop objects on it.
            Assert.True(cd.Connect());
            return cd;
        }

        private static void Close(ConnectionData cd)
        {
            // Disconnect comes first so the connection is closed before its SQLite file is
            // removed; the file path is read back from the connection string's "Data Source" key.
            cd.Disconnect();
            if (cd.ProviderType == ProviderType.SQLite)
                File.Delete(new System.Data.Common.DbConnectionStringBuilder { ConnectionString = cd.ConnectionString }["Data Source"].ToString());
        }

        /// <summary>
        /// Pre-order flattening of every descendant (the root itself excluded), recursing through
        /// each child's Controls, so lookups below also reach controls nested in panels or group
        /// boxes.
        /// </summary>
        private static IEnumerable<Forms.Control> All(Forms.Control control) =>
            control.Controls.Cast<Forms.Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// Matches either the designer name (e.g. "btnAdd") or the caption (e.g. "Execute"); First
        /// throws if no button in the tree matches.
        /// </summary>
        private static void Click(Forms.Control form, string text) =>
            All(form).OfType<Forms.Button>().First(b => b.Name == text || b.Text == text).PerformClick();

        /// <summary>Runs show (a command opening a modal form); work gets the form once it is up, then it closes.</summary>
        private static void Modal<T>(Action show, Func<T, bool> match, Action<T> work) where T : Forms.Form
        {
            // Holds an exception thrown by work, so it can be rethrown on the test's own path
            // after show() returns instead of escaping from a timer tick inside the dialog's
            // message loop.
            Exception error = null;
            var shown = false;
            // A WinForms timer ticks on the UI thread through whatever message loop is running,
            // including the modal form's, which is the only place code can run while show() is
            // blocked.
            var timer = new Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Polls every 100 ms; until a form of type T that passes match is open, the tick
                // simply returns and the next one tries again.
                var form = Forms.Application.OpenForms.OfType<T>().FirstOrDefault(match);
                if (form == null)
                    return;
                // Stopped before work runs so a later tick cannot start work a second time while
                // this one is still working or closing the form.
                timer.Stop();
                shown = true;
                // Close in finally ends the modal loop even when work throws, which is what lets
                // show() return.
                try { work(form); }
                catch (Exception ex) { error = ex; }
                finally { form.Close(); }
            };
            // Started before show() because show does not return until the form has closed.
            timer.Start();
            try { show(); }
            finally { timer.Dispose(); }
            // If show() returned without any tick finding the form, nothing was exercised, so the
            // test fails here rather than passing empty.
            Assert.True(shown, "the dialog did not open");
            // Capture keeps work's original stack trace; this runs only after show() returned
            // normally, so an exception thrown by show() itself reaches the caller first.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        [InlineData("sqlite")]
        public void TableDesignerCreatesTheTable(string engine)
        {
            var cd = Connect(engine);
            var name = Unique("design_t");
            try
            {
                var shell = new Shell();
                // "DbTableNew" groups several sub-commands; the one named "DbTableNewWithEditor"
                // is the one that opens TableSetupForm.
                var cmd = shell.Command(new TableModule(), cd, "DbTableNew").SubCommands.First(c => c.Name == "DbTableNewWithEditor");
                // Under Mono no IMessageService can exist: the success message then fails.
                Assert.Throws<NullReferenceException>(() => Modal<TableSetupForm>(() => cmd.OnClick(shell, (object)null), f => true, form =>
                {
                    // Two clicks add two column rows, which is where the expected column count of
                    // 2 comes from.
                    Click(form, "btnAdd");
                    Click(form, "btnAdd");
                    // The name is set after the rows exist and before apply, which reads it.
                    All(form).Single(c => c.Name == "tbTableName").Text = name;
                    Click(form, "btnApply");
                }));
                // The new table has no rows, but SELECT * still returns its column definitions, so
                // Columns.Count is 2 only if the create ran with both columns.
                Assert.Equal(2, cd.DbProvider.ExecuteQuery("SELECT * FROM " + name).Columns.Count);
            }
            finally
            {
                // IF EXISTS keeps cleanup from throwing when the designer never created the table,
                // which would replace the real failure with a cleanup error.
                cd.DbProvider.ExecuteNonQuery("DROP TABLE IF EXISTS " + name);
                Close(cd);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TableDesignerKeepsTheUniqueFlag(bool autoIncrement)
        {
            // No connection is made: the provider serves for its capability flags, and the form is
            // built with CanCreateTable false, so the result is read from the in-memory
            // newDbTable.
            var provider = ProviderFactory.CreateProvider(ProviderType.SQLite);
            provider.SupportUniqueColumn = true;
            // The theory runs with auto-increment support both on and off, so the Unique flag is
            // checked in each layout of the grid.
            provider.SupportAutoIncrement = autoIncrement;
            using (var form = new TableSetupForm("t", null, provider) { CanCreateTable = false })
            {
                // Show, not ShowDialog, leaves the form non-modal, so the test clicks its buttons
                // directly on this thread with no timer.
                form.Show();
                Click(form, "btnAdd");
                // Row 0 is the column btnAdd just added; the test checks its "uniqueColumn" cell
                // and expects Unique on the single resulting DbColumn.
                All(form).OfType<Forms.DataGridView>().Single().Rows[0].Cells["uniqueColumn"].Value = true;
                All(form).Single(c => c.Name == "tbTableName").Text = "t";
                Click(form, "btnApply");
                Assert.True(form.newDbTable.Columns.OfType<DbColumn>().Single().Unique);
            }
        }

        [Theory]
        [InlineData("pg", "function")]
        [InlineData("maria", "trigger")]
        public void NewFunctionOrTriggerIsCreatedInTheEditor(string engine, string kind)
        {
            var cd = Connect(engine);
            var table = Unique("design_t");
            // kind[0] gives the "design_f" or "design_t" prefix.
            var name = Unique("design_" + kind[0]);
            // Created for both kinds although only the trigger uses it; the cleanup drops it in
            // every case.
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {table} (id INT)");
            try
            {
                var shell = new Shell();
                var cmd = kind == "function" ? shell.Command(new FunctionsModule(), cd, "DbFunctionNew") : shell.Command(new TriggersModule(), cd, "DbTriggerNew");
                // The PostgreSQL function returns 1 from a single-quoted SQL body; the MariaDB
                // trigger adds 1 to each inserted id before the row is stored.
                var sql = kind == "function" ? $"CREATE FUNCTION {name}() RETURNS int AS 'SELECT 1' LANGUAGE sql"
                    : $"CREATE TRIGGER {name} BEFORE INSERT ON {table} FOR EACH ROW SET NEW.id = NEW.id + 1";
                string status = null;
                // The editor window is a plain Form, so it is found by its title starting with
                // "New " rather than by type.
                Modal<Forms.Form>(() => cmd.OnClick(shell, (object)null), f => f.Text.StartsWith("New "), form =>
                {
                    // The editor's text is replaced by the statement, Execute is matched by its
                    // caption, and the status label's text is copied out before Modal closes the
                    // form.
                    All(form).OfType<ScriptEditor>().Single().SetContent(sql);
                    Click(form, "Execute");
                    status = All(form).OfType<Forms.Label>().Single().Text;
                });
                Assert.Equal("Executed.", status);
                // Inserting 1 reads back as 2 only if the BEFORE INSERT trigger ran: 1 + 1 = 2.
                if (kind == "function")
                    Assert.Equal(1, Convert.ToInt32(cd.DbProvider.ExecuteScaler($"SELECT {name}()")));
                else
                {
                    cd.DbProvider.ExecuteNonQuery($"INSERT INTO {table} VALUES (1)");
                    Assert.Equal(2, Convert.ToInt32(cd.DbProvider.ExecuteScaler($"SELECT id FROM {table}")));
                }
            }
            finally
            {
                // Only the PostgreSQL case has a function to drop; the MariaDB trigger goes away
                // with its table.
                cd.DbProvider.ExecuteNonQuery((kind == "function" ? $"DROP FUNCTION IF EXISTS {name}(); " : string.Empty) + $"DROP TABLE {table}");
                Close(cd);
            }
        }

        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        public void DropRemovesTheColumnAndTheIndex(string engine)
        {
            var cd = Connect(engine);
            var name = Unique("design_t");
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {name} (id INT PRIMARY KEY, a INT, b INT)");
            // The index is named after the table with "_b", which is how it is found again below.
            cd.DbProvider.ExecuteNonQuery($"CREATE INDEX {name}_b ON {name} (b)");
            try
            {
                var shell = new Shell();
                // The DbTable found here is the parent item the columns and indexes modules list
                // their items under.
                var table = (DbTable)shell.Module(new TableModule(), cd).GetItems(true, null, DbObjectType.TABLE).First(t => t.Name == name);
                // The drop command drops each selected item of the columns and indexes modules.
                shell.Module(new ColumnsModule(), cd).GetItems(true, table, (string)null).First(c => c.Name == "a").Drop();
                shell.Module(new IndexModule(), cd).GetItems(true, table, (string)null).First(i => i.Name == name + "_b").Drop();
                // With "a" gone the remaining columns in order are id and b.
                Assert.Equal(new[] { "id", "b" }, cd.DbProvider.ExecuteQuery("SELECT * FROM " + name).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // The index module is asked again so the list reflects the database after the
                // drop.
                Assert.DoesNotContain(shell.Module(new IndexModule(), cd).GetItems(true, table, (string)null), i => i.Name == name + "_b");
            }
            finally
            {
                cd.DbProvider.ExecuteNonQuery("DROP TABLE " + name);
                Close(cd);
            }
        }

        [Fact]
        public void DropRemovesThePostgreSqlTrigger()
        {
            var cd = Connect("pg");
            var name = Unique("drop_");
            // The trigger function must exist before the trigger that calls it; every object
            // shares the unique prefix so cleanup can name them.
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {name} (id INT); CREATE FUNCTION {name}_f() RETURNS trigger AS 'BEGIN RETURN NEW; END' LANGUAGE plpgsql; " +
                $"CREATE TRIGGER {name}_tr BEFORE INSERT ON {name} FOR EACH ROW EXECUTE PROCEDURE {name}_f()");
            try
            {
                // The drop command drops each selected item of the triggers module; a failing drop's error reaches it.
                var trigger = new Shell().Module(new TriggersModule(), cd).GetItems(true, null, (string)null).First(t => t.Name == name + "_tr");
                trigger.Drop();
                // PostgreSQL's COUNT(*) is bigint, which comes back as a long, hence 0L.
                Assert.Equal(0L, cd.DbProvider.ExecuteScaler($"SELECT COUNT(*) FROM information_schema.triggers WHERE trigger_name = '{name}_tr'"));
                // The trigger is already gone, so a second drop of the same item must fail and its
                // error must reach the caller rather than be swallowed.
                Assert.ThrowsAny<Exception>(() => trigger.Drop());
            }
            finally
            {
                // Dropping the table removes its trigger; the function is a separate object and is
                // dropped by name.
                cd.DbProvider.ExecuteNonQuery($"DROP TABLE {name}; DROP FUNCTION {name}_f()");
                Close(cd);
            }
        }

        [Theory]
        [InlineData("procedure")]
        [InlineData("function")]
        public void PostgreSqlCallPassesTheParameter(string kind)
        {
            var cd = Connect("pg");
            var name = Unique("design_" + kind[0]);
            // Both objects double their argument: the procedure through its INOUT parameter, the
            // function through its return value, so 21 becomes 42 either way.
            cd.DbProvider.ExecuteNonQuery(kind == "procedure"
                ? $"CREATE PROCEDURE {name}(INOUT n int) LANGUAGE plpgsql AS $$ BEGIN n := n * 2; END $$"
                : $"CREATE FUNCTION {name}(n int) RETURNS int AS 'SELECT n * 2' LANGUAGE sql");
            try
            {
                // A saved call opened from the project: the project service has loaded its executer and provider.
                var shell = new Shell();
                // The item's extension (.spexec or .funexec) and Data match the command that opens
                // it, with the provider already set.
                if (kind == "procedure")
                    shell.Execute(shell.Command(new SProcedureExecuterModule(), cd, "OpenDbProcedureExecuteWithEditor"),
                        new ProjectItem { Name = name + ".spexec", ModuleName = "ProcedureExecuter", Data = new SProcedureExecuter { DbObjectName = name }, DbProvider = cd.DbProvider });
                else
                    shell.Execute(shell.Command(new FunctionExecuterModule(), cd, "OpenDbFunctionExecuteWithEditor"),
                        new ProjectItem { Name = name + ".funexec", ModuleName = "FunctionExecuter", Data = new FunctionExecuter { DbObjectName = name }, DbProvider = cd.DbProvider });
                // Both kinds open the same SPExecuteControl type.
                var control = Assert.IsType<SPExecuteControl>(shell.Opened.Single());
                // True means the control found a parameter named "n" and took the value.
                Assert.True(control.SetParameterValue("n", 21));
                // The first cell of the first row holds the doubled value, 21 × 2 = 42, for the
                // procedure's INOUT result as for the function's return.
                Assert.Equal(42, Convert.ToInt32(control.Execute().Rows[0][0]));
            }
            finally
            {
                // kind is literally "procedure" or "function", so it forms DROP PROCEDURE or DROP
                // FUNCTION as written.
                cd.DbProvider.ExecuteNonQuery($"DROP {kind} {name}");
                Close(cd);
            }
        }

        [Theory]
        [InlineData("maria", "TABLES")]
        [InlineData("pg", "tables")]
        [InlineData("sqlite", "sqlite_master")]
        public void InformationSchemaViewOpensWithItsRows(string engine, string view)
        {
            var cd = Connect(engine);
            try
            {
                // A fresh SQLite file has an empty sqlite_master; creating t gives it the row the
                // final count needs.
                if (engine == "sqlite")
                    cd.DbProvider.ExecuteNonQuery("CREATE TABLE t (id INTEGER)");
                // The database explorer lists the category's objects.
                var category = cd.DbProvider.GetSchemaObjects().Single(c => c.DbObjectType == DbObjectType.InfoSchema);
                cd.DbProvider.CurrentDatabase.GetObjects(category, category.DbObjectType, cd.DbProvider.CurrentDatabase, false);
                var shell = new Shell();
                var item = shell.Module(new InfoSchemaModule(), cd).GetItems(false, null, (string)null).Single(i => i.Name == view);
                // The module's "DbTableView" command opens the chosen view as a TableDataView,
                // whose grid must show rows.
                Assert.True(shell.Command(new InfoSchemaModule(), cd, "DbTableView").OnClick(shell, item));
                Assert.NotEqual(0, Assert.IsType<TableDataView>(shell.Opened.Single()).Grid.Rows.Count);
            }
            finally
            {
                Close(cd);
            }
        }

        [Fact]
        public void ScriptTableAsUpdateRuns()
        {
            var cd = Connect("sqlite");
            try
            {
                cd.DbProvider.ExecuteNonQuery("CREATE TABLE t (id INTEGER, label TEXT)");
                var shell = new Shell();
                // Single works because the fresh file holds only table t.
                var table = shell.Module(new TableModule(), cd).GetItems(true, null, DbObjectType.TABLE).Single();
                string sql = null;
                Modal<TableSqlCodeDialog>(() => shell.Command(new TableModule(), cd, "GenerateSqlCmd").OnClick(shell, table), f => true, dialog =>
                {
                    // "Update" selects the UPDATE template; its text is read from Sql before Modal
                    // closes the dialog.
                    dialog.ShowStatement("Update");
                    sql = dialog.Sql;
                });
                // The user fills in the WHERE condition.
                Assert.Equal(0, cd.DbProvider.ExecuteNonQuery(sql.Replace("..", "id")));
            }
            finally
            {
                Close(cd);
            }
        }

        [Fact]
        public void SavedToolKeepsItsSql()
        {
            var cd = Connect("maria");
            // The project file goes in the temp folder under a unique name and is deleted in
            // finally.
            var file = Path.Combine(Path.GetTempPath(), Unique("design_") + ".dmproj");
            try
            {
                var project = new ProjectService(new AppInfo(), null);
                project.NewProject(file, string.Empty);
                var shell = new Shell();
                // The item passed in supplies the module, the ".stool" extension and the provider
                // the new tool runs on.
                Assert.True(shell.Command(new ToolsModule(), cd, "ToolNew").OnClick(shell, new ProjectItem { ModuleName = "Tools", Extension = ".stool", DbProvider = cd.DbProvider }));
                var editor = Assert.IsType<ToolEditor>(shell.Opened.Single());
                var boxes = All(editor).OfType<Forms.TextBox>().ToList();
                // The editor's single-line box holds the tool's name and its multiline box the
                // SQL.
                boxes.First(t => !t.Multiline).Text = "Answer";
                boxes.Single(t => t.Multiline).Text = "SELECT 42 AS answer";
                // Pointing the editor at a FileSystemService over the new project makes Save write
                // into that project file.
                editor.fileSys = new FileSystemService(project, null);
                Assert.True(editor.Save());

                var reopened = new ProjectService(new AppInfo(), null);
                reopened.OpenProject(file, string.Empty);
                // The first tool saved in a new project is named from the module, a counter
                // starting at 1 and the extension: "Tools1.stool".
                var item = reopened.GetProjectItem("Tools", "Tools1.stool");
                Assert.True(reopened.LoadItem(item, typeof(DbTool)));
                // The provider is set on the loaded item here before the execute command is run on
                // it.
                item.DbProvider = cd.DbProvider;
                Assert.True(shell.Command(new ToolsModule(), cd, "DbToolExecute").OnClick(shell, item));
                // Opened.Last is the editor opened by "DbToolExecute"; Run returns a DataSet whose
                // first table's "answer" column must hold 42.
                Assert.Equal(42, Convert.ToInt32(Assert.IsType<ToolEditor>(shell.Opened.Last()).Run().Tables[0].Rows[0]["answer"]));
            }
            finally
            {
                File.Delete(file);
                Close(cd);
            }
        }

        /// <summary>
        /// A query the SQL editor saved and one the JQL editor saved (its text as the item's Data, through the shell's file
        /// system) opened from the reopened project as ExecuteItem runs the Scripts module's open command: each item is
        /// loaded for the command's data type, and OpenScript hands its Data to the editor as the text.
        /// </summary>
        [Fact]
        public void SavedScriptReopensWithItsText()
        {
            var file = Path.Combine(Path.GetTempPath(), Unique("design_") + ".dmproj");
            try
            {
                var project = new ProjectService(new AppInfo(), null);
                project.NewProject(file, string.Empty);
                // Both items are saved under the Scripts module, and both get the number 1 though
                // they differ only in extension, as the two names looked up below show.
                new FileSystemService(project, null).Save<string>(new ProjectItem { ModuleName = "Scripts", Extension = ".sql", Data = "SELECT 25" });
                new FileSystemService(project, null).Save<string>(new ProjectItem { ModuleName = "Scripts", Extension = ".jql", Data = "$.items[0]" });

                var reopened = new ProjectService(new AppInfo(), null);
                reopened.OpenProject(file, string.Empty);
                var item = reopened.GetProjectItem("Scripts", "Scripts1.sql");
                // OpenScript is ScriptsModule's ExecuteCommand (the module itself makes WPF sub-modules, which Mono can't load).
                Assert.True(reopened.LoadItem(item, new OpenScript().DataType));
                Assert.Equal("SELECT 25", item.Data);
                var jql = reopened.GetProjectItem("Scripts", "Scripts1.jql");
                Assert.True(reopened.LoadItem(jql, new OpenScript().DataType));
                Assert.Equal("$.items[0]", jql.Data);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CodeFactoryWritesEachTablesFields()
        {
            var cd = Connect("pg");
            var tables = new[] { Unique("design_a"), Unique("design_b") };
            // The folder is named after the first table, so it is unique, and holds the template,
            // its zip and the output.
            var dir = Path.Combine(Path.GetTempPath(), tables[0]);
            Directory.CreateDirectory(Path.Combine(dir, "tpl"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            // The file name and body use the _TableName and _FieldName placeholders, and
            // foreachfield repeats its body per column; for table design_a… the output is
            // "Entitydesign_a….cs".
            File.WriteAllText(Path.Combine(dir, "tpl", "Entity_TableName.cs"), "class _TableName {\n<foreachfield>_FieldName;</foreachfield>\n}");
            ZipFile.CreateFromDirectory(Path.Combine(dir, "tpl"), Path.Combine(dir, "tpl.zip"));
            // Both tables share id but each has one column of its own, so a field leaking from one
            // table's file into the other's would show.
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {tables[0]} (id INT, only_a INT); CREATE TABLE {tables[1]} (id INT, only_b INT)");
            try
            {
                // CodeFactoryDialog's Generate with both tables checked.
                var settings = new CodeFactorySettings { ProjectName = "Shop", OutputFolder = Path.Combine(dir, "out"), TemplateFile = Path.Combine(dir, "tpl.zip"), TargetLanguage = Cymevio.Database.Logic.CodeFactory.Language.CSharp };
                settings.TableList.AddRange(tables);
                var manager = new CodeFactoryManager();
                var done = new ManualResetEventSlim();
                manager.OnCodeEvent += (s, step, m) => { };
                // Completion is signalled through this event, not by GenerateCode returning.
                manager.OnCodeResultEvent += (s, m, e) => done.Set();
                // The worker reports through a plain context (Mono posts a WinForms context's to the thread that made it).
                var previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                try { manager.GenerateCode(cd.DbProvider, settings); }
                finally { SynchronizationContext.SetSynchronizationContext(previous); }
                // Waits up to one minute for the result event before reading the generated files.
                Assert.True(done.Wait(TimeSpan.FromMinutes(1)));
                var a = File.ReadAllText(Path.Combine(dir, "out", "Entity" + tables[0] + ".cs"));
                var b = File.ReadAllText(Path.Combine(dir, "out", "Entity" + tables[1] + ".cs"));
                Assert.Contains("only_a;", a);
                Assert.DoesNotContain("only_b", a);
                Assert.Contains("only_b;", b);
                Assert.DoesNotContain("only_a", b);
            }
            finally
            {
                cd.DbProvider.ExecuteNonQuery($"DROP TABLE {tables[0]}; DROP TABLE {tables[1]}");
                // Removes the template, zip and output folders together.
                Directory.Delete(dir, true);
                Close(cd);
            }
        }

        [Fact]
        public void NewDiagramItemIsNamedWithItsExtension()
        {
            var cd = Connect("sqlite");
            var file = Path.Combine(Path.GetTempPath(), Unique("design_") + ".dmproj");
            try
            {
                // The active connection is what the project service's connection service hands new
                // items.
                var shell = new Shell { ActiveConnection = cd };
                var project = new ProjectService(new AppInfo(), null) { ConnectionService = shell.As<Cymevio.Common.Framework.IConnectionService>() };
                project.NewProject(file, string.Empty);
                // The project service adds the new command's item with the command's extension, on the active connection its OnClick opens.
                var cmd = shell.Command(new DiagramModule(), cd, "New");
                // AddItem gets the module name, data type, data source option and file extension
                // from the command itself.
                var item = project.AddItem(cmd.ModuleName, cmd.DataType, null, string.Empty, cmd.DataSourceOption, cmd.FileExtension, null);
                // Module "Diagrams", counter 1 and the command's ".erd" extension give
                // "Diagrams1.erd".
                Assert.Equal("Diagrams1.erd", item.Name);
                Assert.Same(cd.DbProvider, item.DbProvider);
                // The designer's save writes the diagram's zip; ViewDiagram reopens it from the loaded stream.
                project.SaveFile(cmd.ModuleName, item.Name, new DiagramData { Name = "Sales" }.Serialize(), null, null);
                var reopened = new ProjectService(new AppInfo(), null);
                reopened.OpenProject(file, string.Empty);
                var again = reopened.GetProjectItem("Diagrams", "Diagrams1.erd");
                Assert.True(reopened.LoadItem(again, typeof(DiagramData)));
                // The reopened item exposes its loaded data as a stream, from which DiagramData is
                // rebuilt with its name.
                Assert.Equal("Sales", new DiagramData(again.DataAsStream).Name);
            }
            finally
            {
                File.Delete(file);
                Close(cd);
            }
        }

        /// <summary>
        /// The table designer's alter on MySQL (here the MariaDB server): a table rename, a column renamed and
        /// retyped, and a column dropped in one apply; the column keeps NOT NULL and its default.
        /// </summary>
        [Fact]
        public void AlterRenamesRetypesAndDropsOnMySql()
        {
            // The MySQL provider type is set explicitly while the MariaDB server's connection
            // string is reused.
            var cd = ConnectionData.NewConnectionData();
            cd.ProviderType = ProviderType.MySQL;
            cd.ConnectionString = TestDb.MariaDb().ConnectionString;
            Assert.True(cd.Connect());
            var name = Unique("alter_t");
            // Column a is NOT NULL with default 5, which the altered column must keep.
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {name} (id INT PRIMARY KEY, a INT NOT NULL DEFAULT 5, b INT)");
            try
            {
                var current = new Cymevio.Database.Provider.Data.Database.TableData(name, cd.DbProvider);
                var changed = new Cymevio.Database.Provider.Data.Database.TableData(name + "x", cd.DbProvider);
                // Each tuple is (name, type, default, not-null, primary key), describing the table
                // as it exists.
                foreach (var c in new[] { ("id", "INT", "", true, true), ("a", "INT", "5", true, false), ("b", "INT", "", false, false) })
                    current.Columns.Items.Add(new Cymevio.Database.Provider.Data.Database.ColumnData { Name = c.Item1, ColumnTypeName = c.Item2, DefaultValue = c.Item3, NotNull = c.Item4, IsPrimaryKey = c.Item5 });
                // id and a carry their current column's Identity; b has no entry here, and the
                // expected columns afterward are id and a2 only.
                changed.Columns.Items.Add(new Cymevio.Database.Provider.Data.Database.ColumnData { Identity = current.Columns.Items[0].Identity, Name = "id", ColumnTypeName = "INT", NotNull = true, IsPrimaryKey = true });
                changed.Columns.Items.Add(new Cymevio.Database.Provider.Data.Database.ColumnData { Identity = current.Columns.Items[1].Identity, Name = "a2", ColumnTypeName = "BIGINT", DefaultValue = "5", NotNull = true });
                // Under Mono no IMessageService can exist: the closing message then fails, so the table tells.
                var manager = new Cymevio.Database.Core.Database.Table.TableManager(cd.DbProvider, null);
                Assert.Throws<NullReferenceException>(() => manager.AlterTable(current, changed));
                // Only id is given, so a2 must be filled from its kept default, 5.
                cd.DbProvider.ExecuteNonQuery($"INSERT INTO {name}x (id) VALUES (1)");
                var row = cd.DbProvider.ExecuteQuery($"SELECT * FROM {name}x");
                Assert.Equal(new[] { "id", "a2" }, row.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(5L, Convert.ToInt64(row.Rows[0]["a2"]));
                // DATA_TYPE "bigint" shows the retype and IS_NULLABLE "NO" shows NOT NULL was
                // kept.
                Assert.Equal("bigint NO", cd.DbProvider.ExecuteScaler($"SELECT CONCAT(DATA_TYPE, ' ', IS_NULLABLE) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '{name}x' AND COLUMN_NAME = 'a2'").ToString());
            }
            finally
            {
                // Both names are listed with IF EXISTS because the rename may or may not have
                // happened when the test stops.
                cd.DbProvider.ExecuteNonQuery($"DROP TABLE IF EXISTS {name}, {name}x");
                cd.Disconnect();
            }
        }

        /// <summary>
        /// The table designer's alter on PostgreSQL, with the primary-key mark taken off a column, drops the key.
        /// </summary>
        [Fact]
        public void AlterDropsThePrimaryKeyOnPostgreSql()
        {
            var cd = Connect("pg");
            var name = Unique("alter_pk");
            cd.DbProvider.ExecuteNonQuery($"CREATE TABLE {name} (id INT PRIMARY KEY)");
            try
            {
                // Both objects name the same existing table; they differ only in the primary-key
                // mark on id.
                var current = new DbTable("public", name, cd.DbProvider);
                var changed = new DbTable("public", name, cd.DbProvider);
                current.Columns.Add(new DbColumn(current) { Name = "id", ColumnTypeName = "integer", NotNull = true, IsPrimaryKey = true });
                changed.Columns.Add(new DbColumn(changed) { Name = "id", ColumnTypeName = "integer", NotNull = true });
                // Under Mono no IMessageService can exist: the closing message then fails, so the table tells.
                var manager = new Cymevio.Database.Core.Table.TableManager(cd.DbProvider, null);
                Assert.Throws<NullReferenceException>(() => manager.AlterTable(current, changed));
                // contype 'p' counts primary-key constraints; the regclass cast resolves the table
                // name to its id.
                Assert.Equal(0L, Convert.ToInt64(cd.DbProvider.ExecuteScaler($"SELECT COUNT(*) FROM pg_constraint WHERE contype = 'p' AND conrelid = '{name}'::regclass")));
            }
            finally
            {
                cd.DbProvider.ExecuteNonQuery($"DROP TABLE IF EXISTS {name}");
                Close(cd);
            }
        }

        [Fact]
        public void CreateWithEditorMakesTheSqliteFile()
        {
            var cd = Connect("sqlite");
            // The new database file goes beside the test's own SQLite file, under a unique name.
            var created = Path.Combine(Path.GetDirectoryName(cd.DbProvider.DataSource), Unique("design_") + ".db");
            try
            {
                var shell = new Shell();
                var cmd = shell.Command(new DatabasesModule(), cd, "DatabaseNew").SubCommands.First(c => c.Name == "DatabaseNewEditor");
                // Under Mono no IMessageService can exist: the manager's success message then fails.
                Assert.Throws<NullReferenceException>(() => Modal<Forms.Form>(() => cmd.OnClick(shell, (object)null), f => f.Text == "New Database", form =>
                {
                    // The dialog's only text box takes the file name, without a folder.
                    All(form).OfType<Forms.TextBox>().Single().Text = Path.GetFileName(created);
                    Click(form, "Create");
                }));
                Assert.True(File.Exists(created));
            }
            finally
            {
                // File.Delete does not throw for a missing file, so cleanup works even when the
                // create failed.
                File.Delete(created);
                Close(cd);
            }
        }
    }
}
