using System;
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Query;
using Cymevio.Scripting.Engine;
using Xunit;

namespace Cymevio.Tests.Scripting
{
    using Language = Cymevio.Language.Framework.Language;

    public class QueryEditorEventsTests
    {
        /// <summary>
        /// A script run by the engine its editor makes (SqlQueryControlWpf: SQL; the JQL editor: JQL) reports
        /// through the worker as the editor's handler (BaseNetScriptWorkControlWpf.backWorker_ProgressChanged) reads it: a
        /// statement result is a Query event, anything else carries the totals, which start with Start and end with Stop.
        /// </summary>
        [Theory]
        [InlineData(ScriptEngineType.SQL, "SELECT 1 AS a;\nSELECT 2 AS b;")]
        [InlineData(ScriptEngineType.JQL, "print(\"1\")\nprint(\"2\")")]
        public void ResultsAndTotalsReachTheEditorsHandler(ScriptEngineType type, string script)
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            var engine = ScriptEngineFactory.CreateEngine(type, type == ScriptEngineType.SQL ? Language.Sql : Language.Jql, null, null, provider);
            var results = new List<BaseQueryInfo>();
            var totals = new List<QueryProcessStatus>();
            engine.ExecuteWorker.ProgressChanged += (s, e) =>
            {
                var qi = (BaseQueryInfo)e.UserState;
                if (qi.EventDataType == QueryResultType.Query)
                    results.Add(qi);
                else
                    totals.Add(qi.TotalInfo.Status);
            };
            engine.ExecuteScriptSynch(provider, null, null, script, null);
            Assert.Equal(2, results.Count);
            Assert.Equal(new[] { QueryProcessStatus.Start, QueryProcessStatus.Stop }, totals.ToArray());
        }
    }
}
