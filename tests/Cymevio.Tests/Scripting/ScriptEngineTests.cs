using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;
using Xunit;
namespace Cymevio.Tests.Scripting
{
    using Language = Cymevio.Language.Framework.Language;

    public class ScriptEngineTests
    {
        // What an editor shows: every result the engine reports through its worker.
        static List<BaseQueryInfo> Results(IScriptEngine engine)
        {
            var list = new List<BaseQueryInfo>();
            engine.ExecuteWorker.ProgressChanged += (s, e) => list.Add((BaseQueryInfo)e.UserState);
            return list;
        }

        [Fact]
        public void SqlScriptRunsBothStatements()
        {
            var provider = TestDb.Connect(TestDb.MariaDb());
            string table = "q_" + Guid.NewGuid().ToString("N");
            provider.ExecuteNonQuery($"CREATE TABLE {table} (id INT, name VARCHAR(10))");
            try
            {
                var engine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, provider);
                var results = Results(engine);
                var ds = new DataSet();
                engine.ExecuteScriptSynch(provider, new List<DataSet> { ds }, null,
                    $"INSERT INTO {table} VALUES (1, 'a'), (2, 'b');\nSELECT name FROM {table} ORDER BY id;", null);
                var done = results.Where(r => r.QueryStatus == Cymevio.Database.Query.QueryStatus.Completed).ToList();
                Assert.Equal(2, done.Count);
                Assert.Equal("2 rows affected", done[0].Description);
                Assert.Equal(new[] { "a", "b" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            }
            finally
            {
                provider.ExecuteNonQuery($"DROP TABLE {table}");
            }
        }

        [Fact]
        public void CSharpScriptRunsOverDataSet()
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            var engine = (BaseNetScriptEngine)ScriptEngineFactory.CreateEngine(ScriptEngineType.LinqToDataSet, Language.CSharp, null, null, provider);
            var results = Results(engine);
            string code = engine.AllCode("DataSet ds = Query(\"SELECT 2 AS a UNION SELECT 3\");\nreturn ds.Tables[0].AsEnumerable().Sum(r => Convert.ToInt32(r[\"a\"]));\n");
            var result = engine.ExecuteScriptSynch(provider, null, (Dictionary<string, string>)null, code, null);
            Assert.Empty(result.Errors);
            Assert.Equal(5, result.QueryResult[0]);
        }
    }
}
