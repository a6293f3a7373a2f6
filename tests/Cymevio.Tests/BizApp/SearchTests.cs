using System;
using System.Data;
using System.Threading;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.Search;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class SearchTests
    {
        /// <summary>
        /// A saved search (.dsearch) opened in the search module's view control (SearchControl) and run on the
        /// item's connection: a full-text search takes the rows with a word in any column, a search the rows
        /// its conditions (compiled to code) accept.
        /// </summary>
        [Theory]
        [InlineData(SearchFunction.FullTextSearch, "ber", new[] { 2, 3 })]
        [InlineData(SearchFunction.FullTextSearch, "xyz", new int[0])]
        [InlineData(SearchFunction.Search, "Be", new[] { 3 })]
        public void SavedSearchResults(SearchFunction type, string words, int[] ids)
        {
            var provider = TestDb.Connect(TestDb.Sqlite());
            string t = "cust_" + Guid.NewGuid().ToString("N");
            provider.ExecuteNonQuery("CREATE TABLE " + t + " (id INTEGER, name VARCHAR(30), city VARCHAR(30))");
            provider.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1, 'Ann', 'Oslo'), (2, 'Bob', 'Bergen'), (3, 'Bert', 'Rome')");
            var sd = new SearchDefinition { TableName = t, SearchType = type };
            sd.Search.SearchText = words;
            if (type == SearchFunction.Search)
                sd.Conditions.Add(new SearchCondition { Id = 1, FieldName = "name", FieldType = typeof(string), Operator = SearchOperator.StartsWith, SearchValueAsText = words });
            var item = new ProjectItem { Name = "Customers.dsearch", ModuleName = "Searches", Data = sd, DbProvider = provider };
            item.DataAsStream = item.Serialize<SearchDefinition>();
            item.Data = null;

            DataTable found = null;
            Exception error = null;
            var done = new ManualResetEventSlim();
            using (var control = new SearchControl())
            {
                control.InitControl(null, null, null, Fake<IFrameworkServiceProvider>.Of((method, args) => null), item);
                control.Searched += (result, ex) => { found = result; error = ex; done.Set(); };
                // Mono posts a WinForms context's completions to the thread that first made one, which in a
                // full run is another test's: the worker here reports through a plain context instead.
                var previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
                try { control.DoSearch(); }
                finally { SynchronizationContext.SetSynchronizationContext(previous); }
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)));
            }

            Assert.Null(error);
            Assert.Equal(ids, System.Linq.Enumerable.Select(found.Select("", "id"), r => Convert.ToInt32(r["id"])));
        }
    }
}
