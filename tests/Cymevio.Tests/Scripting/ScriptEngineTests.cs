/*
 * Runs the script engines that ScriptEngineFactory builds, each synchronously, and checks what
 * they report. Before a script runs, Results subscribes to the engine's
 * ExecuteWorker.ProgressChanged, so every BaseQueryInfo the engine reports is collected in a list
 * the test reads afterwards. Row-returning SQL statements also fill the DataSet passed in, one
 * table per statement. Some tests run against MariaDB, PostgreSQL or SQLite through TestDb. Others
 * need no database and check the parsers, the factory's choice of engine, and the DataTable XML
 * and CSV export helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Scripting.Engine;
using Cymevio.Scripting.Extensions;
using Xunit;

namespace Cymevio.Tests.Scripting
{
    using Language = Cymevio.Language.Framework.Language;

    // The engines as the query editors make them: ScriptEngineFactory (061), results through the engine's worker.
    public class ScriptEngineTests
    {
        /// <summary>
        /// Must be called before ExecuteScriptSynch, or no reports are collected. Reports are kept
        /// in the order they arrive, so results.Last() in the tests below is the final report, the
        /// one whose TotalInfo holds the counters.
        /// </summary>
        static List<BaseQueryInfo> Results(IScriptEngine engine)
        {
            var list = new List<BaseQueryInfo>();
            engine.ExecuteWorker.ProgressChanged += (s, e) => list.Add((BaseQueryInfo)e.UserState);
            return list;
        }

        /// <summary>
        /// First column of the first row as text; this throws if the table has no rows.
        /// </summary>
        static string Cell(DataTable t) => t.Rows[0][0].ToString();

        [Fact]
        public void SqlScriptRunsEachStatement()
        {
            var provider = TestDb.Connect(TestDb.MariaDb());
            // A fresh name for each run, so separate runs never share a table.
            string table = "q_" + Guid.NewGuid().ToString("N");
            provider.ExecuteNonQuery($"CREATE TABLE {table} (id INT, name VARCHAR(10))");
            try
            {
                var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, provider);
                var results = Results(engine);
                var ds = new DataSet();
                // Three statements. The INSERT is statement Id 1 and reports "2 rows affected".
                // Each SELECT adds a table to ds, so the tables read "b" and then "2", the count
                // taken after the insert.
                engine.ExecuteScriptSynch(provider, new List<DataSet> { ds }, null,
                    $"INSERT INTO {table} VALUES (1, 'a'), (2, 'b');\nSELECT name FROM {table} WHERE id = 2;\nSELECT COUNT(*) FROM {table};", null);
                Assert.Equal("2 rows affected", results.Single(r => r.Id == 1).Description);
                Assert.Equal(new[] { "b", "2" }, ds.Tables.Cast<DataTable>().Select(Cell));
            }
            finally
            {
                // In finally, so the table is dropped even when an assertion fails.
                provider.ExecuteNonQuery($"DROP TABLE {table}");
            }
        }

        // A PostgreSQL function body between $$ keeps its inner semicolons (BaseLangParser, PostgreParser).
        [Fact]
        public void PostgreSqlFunctionBodyIsOneStatement()
        {
            var provider = TestDb.Connect(TestDb.PostgreSql());
            string fn = "f_" + Guid.NewGuid().ToString("N");
            try
            {
                var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, provider);
                var ds = new DataSet();
                // The $$ body holds two semicolons. If the script were split there, CREATE
                // FUNCTION would fail and no table holding 7 would come back.
                engine.ExecuteScriptSynch(provider, new List<DataSet> { ds }, null,
                    $"CREATE FUNCTION {fn}() RETURNS int AS $$ BEGIN RETURN 7; END; $$ LANGUAGE plpgsql;\nSELECT {fn}();", null);
                Assert.Equal("7", Cell(ds.Tables[0]));
            }
            finally
            {
                // IF EXISTS because the function is missing when the create step failed.
                provider.ExecuteNonQuery($"DROP FUNCTION IF EXISTS {fn}()");
            }
        }

        [Fact]
        public void CSharpScriptRunsOverDataSet()
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            var engine = (BaseNetScriptEngine)ScriptEngineFactory.CreateEngine(ScriptEngineType.LinqToDataSet, Language.CSharp, null, null, provider);
            // AllCode turns the script body into the code the engine compiles. The query returns 2
            // and 3, so the sum is 5.
            string code = engine.AllCode("DataSet ds = Query(\"SELECT 2 AS a UNION SELECT 3\");\nreturn ds.Tables[0].AsEnumerable().Sum(r => Convert.ToInt32(r[\"a\"]));\n");
            var result = engine.ExecuteScriptSynch(provider, null, (Dictionary<string, string>)null, code, null);
            Assert.Empty(result.Errors);
            Assert.Equal(5, result.QueryResult[0]);
        }

        [Theory]
        [InlineData(true, 5)]
        [InlineData(false, 7)]
        public void FreemiumStopsAfterFiveStatements(bool freemium, int run)
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            provider.IsFreemium = freemium;
            var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.JQL, Language.Jql, null, null, provider);
            var results = Results(engine);
            // Seven print statements. In freemium mode five run and a report whose Value starts
            // with "FREEMIUM" is added; otherwise all seven run and no such report appears.
            engine.ExecuteScriptSynch(provider, null, null, string.Join("\n", Enumerable.Range(1, 7).Select(i => $"print(\"{i}\")")), null);
            Assert.Equal(run, results.Count(r => r.QueryType == QueryCommandType.Print));
            Assert.Equal(freemium, results.Any(r => (r.Value as string)?.StartsWith("FREEMIUM") == true));
        }

        [Fact]
        public void SqlErrorIsReportedAndNextStatementRuns()
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, provider);
            var results = Results(engine);
            // Statement 1 fails on the unknown table and statement 2 still runs. The totals are
            // therefore 2 run, 1 succeeded and 1 failed.
            engine.ExecuteScriptSynch(provider, null, null, "SELECT * FROM no_such_table; SELECT 2", null);
            Assert.Contains("no_such_table", results.Single(r => r.Id == 1 && r.QueryStatus == QueryStatus.Error).Description);
            var total = results.Last().TotalInfo;
            Assert.Equal(new[] { 2, 1, 1 }, new[] { total.TotalCounter, total.SuccessCounter, total.ErrorCounter });
        }

        // The SQL parser's statement types (Scripting SqlParser.ParseCommand): an unclosed comment at the end.
        [Fact]
        public void SqlScriptEndingInUnclosedCommentRunsItsStatements()
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, provider);
            var ds = new DataSet();
            // The block comment is never closed, but the statement before it still runs and fills
            // ds.
            engine.ExecuteScriptSynch(provider, new List<DataSet> { ds }, null, "SELECT 5; /* the rest", null);
            Assert.Equal("5", Cell(ds.Tables[0]));
        }

        [Fact]
        public void CSharpCompileErrorIsReported()
        {
            var engine = (BaseNetScriptEngine)ScriptEngineFactory.CreateEngine(ScriptEngineType.LinqToDataSet, Language.CSharp, null, null, null);
            var results = Results(engine);
            // Assigning a string to an int is C# compiler error CS0029. It shows up in
            // result.Errors and also as an Error report from the worker.
            var result = engine.ExecuteScriptSynch(null, null, (Dictionary<string, string>)null, engine.AllCode("int x = \"text\";"), null);
            Assert.Contains(result.Errors, e => e.ErrorNumber == "CS0029");
            Assert.Contains(results, r => r.QueryStatus == QueryStatus.Error);
        }

        [Fact]
        public void OneColumnQueryAndEmptyFilterBecomeTables()
        {
            // A query of plain strings becomes a one-column table named "Value". An empty filtered
            // sequence gives a table with no rows from both ObjectToDataTable converters.
            var strings = (DataTable)new Cymevio.Database.Query.Engine.Linq.ObjectToDataTable().ConvertObject(new[] { "a", "b" }.AsQueryable(), "");
            Assert.Equal("b", strings.Rows[1]["Value"]);
            var none = new DataTable().AsEnumerable().Where(r => false);
            Assert.Empty(((DataTable)new Cymevio.Database.Query.Engine.Linq.ObjectToDataTable().ConvertObject(none, "")).Rows);
            Assert.Empty(((DataTable)new Cymevio.Scripting.Engine.Net.ObjectToDataTable().ConvertObject(none, "")).Rows);
        }

        [Fact]
        public void FileNameChoosesTheEngineAndNeedsNoProvider()
        {
            // The engine is picked from the file extension. A .txt file gets the SQL engine even
            // with a null provider.
            Assert.IsType<SqlQueryEngine>(ScriptEngineFactory.CreateEngine("notes.txt", null, null, null));
            Assert.IsType<WorkflowQueryEngine>(ScriptEngineFactory.CreateEngine("load.wfl", null, null, TestDb.Connect(TestDb.Sqlite())));
        }

        /// <summary>
        /// Ignores the script text and returns two extension commands. The first names "noext.Run"
        /// directly; the second wraps it in SubQueryInfo as an ExtCommandName.
        /// </summary>
        class StepParser : BaseLangParser
        {
            public override List<BaseQueryInfo> ParseQuery(string sqlText, ProviderType pt) => new List<BaseQueryInfo>
            {
                new BaseQueryInfo { QueryType = QueryCommandType.ExtUssdCommand, Query = "noext.Run" },
                new BaseQueryInfo { QueryType = QueryCommandType.ExtUssdCommand, SubQueryInfo = new BaseQueryInfo { QueryType = QueryCommandType.ExtCommandName, Query = "noext.Run" } },
            };
        }

        class StepWorkflow : WorkflowQueryEngine
        {
            /// <summary>
            /// Swaps in StepParser through the engine's queryParser field, so the workflow runs
            /// exactly those two steps.
            /// </summary>
            public StepWorkflow() : base(null, null, null) { queryParser = new StepParser(); }
        }

        // A workflow's extension commands whose extension reports failure through its flag (WorkflowQueryEngine).
        [Fact]
        public void FailedExtensionCommandsCountAsErrors()
        {
            IScriptEngine engine = new StepWorkflow();
            var results = Results(engine);
            // Both steps report failure, so the totals are 2 run, 0 succeeded and 2 failed.
            engine.ExecuteScriptSynch(null, null, null, "noext.Run", null);
            var total = results.Last().TotalInfo;
            Assert.Equal(new[] { 2, 0, 2 }, new[] { total.TotalCounter, total.SuccessCounter, total.ErrorCounter });
        }

        [Fact]
        public void TypeWithNoEngineOfItsOwnGetsTheSqlEngine()
        {
            // LinqToSql has no engine of its own, so on a SQL Server provider the factory returns
            // the SQL engine.
            var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.LinqToSql, Language.Sql, null, null, ProviderFactory.CreateProvider(ProviderType.SQLServer));
            Assert.IsType<SqlQueryEngine>(engine);
        }

        /// <summary>
        /// Expected statements are joined with "|". Semicolons inside single- or double-quoted text
        /// or inside comments do not split a statement, and comments are left out of the
        /// statements. In the last case the ";" on the next line is what ends SELECT 1.
        /// </summary>
        [Theory]
        [InlineData("SELECT 'a;b' AS x; SELECT 2", "SELECT 'a;b' AS x|SELECT 2")]
        [InlineData("SELECT 'it''s; here';\nSELECT \"q;x\"", "SELECT 'it''s; here'|SELECT \"q;x\"")]
        [InlineData("-- first; line\nSELECT 1; /* two; */ SELECT 2;", "SELECT 1|SELECT 2")]
        [InlineData("SELECT 1 -- no split;\n; SELECT 2", "SELECT 1|SELECT 2")]
        public void SqlScriptIsSplitAtSemicolonsOutsideStringsAndComments(string script, string statements)
        {
            var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, TestDb.Connect(TestDb.Sqlite()));
            Assert.Equal(statements, string.Join("|", engine.ParseScript(script).Select(q => q.Query)));
        }

        // The SQL shell's Format (SqlShellQueryControl, 061 Database/Core/SQL parser).
        [Fact]
        public void SqlFormatKeepsAStatementEndingInAKeyword()
        {
            // The formatted text must keep the final word "color" intact and end with a semicolon.
            var text = new Cymevio.Database.Core.SQL.SqlParser().FormatQuery("SELECT id FROM t ORDER BY color", Cymevio.Database.Provider.ProviderType.System_Sqlite);
            Assert.EndsWith("ORDER BY color;", text.TrimEnd());
        }

        // The SQL shell's engine (061 Database/Query/Engine) on a PostgreSQL connection keeps a $$ function body whole.
        [Fact]
        public void SqlShellKeepsPostgreSqlFunctionBodyWhole()
        {
            // This is the SQL shell's own engine, separate from the factory's. On a PostgreSQL
            // provider the $$ body must stay a single statement.
            var engine = new Cymevio.Database.Query.Engine.SqlQueryEngine(ProviderFactory.CreateProvider(ProviderType.PostgreSQL));
            Assert.Single(engine.ParseQuery("CREATE FUNCTION f() RETURNS int AS $$ BEGIN RETURN 1; END; $$ LANGUAGE plpgsql;"));
        }

        /// <summary>
        /// Each subclass exposes its parser's IndexOf from position 0 as End, so all three parsers
        /// can be compared on the same text.
        /// </summary>
        class CoreSplit : Cymevio.Database.Core.SQL.SqlParser { public int End(string s) => IndexOf(s, 0); }
        class ProviderSplit : Cymevio.Database.Provider.Parser.SqlParser { public int End(string s) => IndexOf(s, 0); }
        class ScriptSplit : Cymevio.Scripting.Engine.Sql.SqlParser { public int End(string s) => IndexOf(s, 0); }

        // The three SQL parsers' statement end (IsSqlDelimiter): an UPDATE ends at the ';' before an EXEC.
        [Fact]
        public void UpdateEndsAtSemicolonBeforeExec()
        {
            const string script = "UPDATE t SET a = 1; EXEC p;";
            // In "UPDATE t SET a = 1; EXEC p;" the first ';' is at index 18 (0-based), so all
            // three parsers must end the UPDATE there.
            Assert.Equal(new[] { 18, 18, 18 }, new[] { new CoreSplit().End(script), new ProviderSplit().End(script), new ScriptSplit().End(script) });
        }

        [Fact]
        public void InsertWithCommaInTextBecomesOneDocument()
        {
            // The comma inside 'x, y' stays part of the value for b instead of starting a third
            // value.
            var insert = new Cymevio.Scripting.Engine.Sql.ParseInsertSql("INSERT INTO t (a, b) VALUES (1, 'x, y')");
            Assert.Equal("{'a':1,'b': 'x, y'}", insert.ToJson(false));
        }

        [Fact]
        public void SqlServerStatementEndingInGoLettersKeepsThem()
        {
            var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, ProviderFactory.CreateProvider(ProviderType.SQLServer));
            // The statement ends in the letters "go", which must not be taken for a SQL Server
            // batch separator and cut off.
            Assert.Equal("TRUNCATE TABLE cargo", engine.ParseScript("TRUNCATE TABLE cargo").Single().Query);
        }

        [Fact]
        public void TableWrittenToXmlIsReadBack()
        {
            var file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".xml");
            var table = new DataTable("T");
            table.Columns.Add("name");
            table.Rows.Add("a");
            DataTableExtension.WriteToXml(table, "T", file);
            // Round trip: the single cell written as "a" is read back unchanged from the same
            // file.
            Assert.Equal("a", Cell((DataTable)DataTableExtension.ReadFromXml("T", file)));
            File.Delete(file);
        }

        [Fact]
        public void TableWrittenToCsvKeepsTheSeparatorInAValue()
        {
            var file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".csv");
            var table = new DataTable("T");
            table.Columns.Add("name");
            table.Columns.Add("note");
            table.Rows.Add("a,b", "c");
            DataTableExtension.WriteToCsv(table, file);
            // Read back with ',' as the separator and '"' as the quote. "a,b" has to come back as
            // one field, not split into two.
            var read = new Cymevio.Database.Engine.Csv.CsvFileManager().ReadCsv(file, "utf-8", 1, 0, true, ',', '"');
            Assert.Equal(new object[] { "a,b", "c" }, read.Rows[0].ItemArray);
            File.Delete(file);
        }
    }
}
