/*
 * Runs the maintenance and search logic against real database engines and against in-memory data.
 * MaintainTable makes a throwaway table on MariaDB or PostgreSQL, runs the engine's maintenance
 * calls on it, and drops it in finally. SearchTable builds a SearchDefinition over a SQLite
 * "items" table and runs SearchManager.DoSearch. It then blocks in Wait until the result event
 * delivers the found rows. The last two tests call SearchEngine directly: one on a hand-filled
 * DataTable, one on a single date comparison.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Logic.Maintenance;
using Cymevio.Database.Search;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>Maintenance (the Maintenance controls' calls) and search (the search controls' calls).</summary>
    public class ToolTests : DbLogicTest
    {
        /// <summary>
        /// Runs once per server engine, on a table named by NewName with the "dl_mt_" prefix.
        /// </summary>
        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        public void MaintainTable(string engine)
        {
            var p = Connect(engine);
            var table = NewName("dl_mt_");
            CreateTable(p, table);
            try
            {
                    var tables = new List<string> { table };
                    // MariaDB's Check returns a result table whose first row's Msg_text must read
                    // "OK". PostgreSQL runs VACUUM FULL with ANALYZE and then a reindex over the
                    // same list.
                    if (engine == "maria")
                        Assert.Equal("OK", new MySQLMaintenance(null).Check(p, tables).Rows[0]["Msg_text"]);
                    else
                    {
                        // A null result means the maintenance showed an error.
                        Assert.NotNull(new PostgreMaintenance(null).DoVacuum(p, PostgreMaintenance.VacuumTypes.FULL, "ANALYZE", tables));
                        Assert.NotNull(new PostgreMaintenance(null).DoReIndex(p, tables));
                    }
            }
            finally
            {
                // Dropping in finally removes the table even when an assertion above fails.
                p.ExecuteNonQuery("DROP TABLE " + table);
            }
        }

        /// <summary>
        /// Covers three cases: a single Contains condition, a full-text search for "colon", and two
        /// conditions joined with AND. Every case must return exactly the row whose id is 2.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        [InlineData(false, true)]
        public void SearchTable(bool fullText, bool chained = false)
        {
            var p = Connect("sqlite");
            CreateTable(p, "items");
            try
            {
            // Full-text mode is chosen twice, once through SearchType and once through the
            // FullTextSearch flag on the next line.
            var sd = new SearchDefinition { TableName = "items", SearchType = fullText ? SearchFunction.FullTextSearch : SearchFunction.Search };
            sd.FullTextSearch = fullText;
            if (fullText)
                sd.Search.SearchText = "colon";
            else if (chained)
            {
                // Both names hold an "l"; only the note "x" passes the condition joined with AND.
                sd.Conditions.Add(new SearchCondition { Id = 1, FieldName = "name", FieldType = typeof(string), Operator = SearchOperator.IndexOfAny, SearchValueAsText = "l" });
                // GroupOperator And joins this condition to the one before it, so a row must
                // satisfy both.
                sd.Conditions.Add(new SearchCondition { Id = 2, FieldName = "note", FieldType = typeof(string), Operator = SearchOperator.Equals, SearchValueAsText = "x", GroupOperator = AndOrOperator.And });
            }
            else
                sd.Conditions.Add(new SearchCondition { Id = 1, FieldName = "name", FieldType = typeof(string), Operator = SearchOperator.Contains, SearchValueAsText = "colon" });
            // SearchControl.DoSearch
            var schema = p.ExecuteQuery("items", p.GetSelectCmd(sd.Schema, "items", null), 1, 1).Clone();
            // The schema is taken from a query limited to one row, then Clone copies only its
            // columns, giving DoSearch an empty table with the right shape.
            var manager = new SearchManager();
            // Both handlers are attached before DoSearch starts. The result handler hands the
            // table and any exception to done as one Tuple, which Wait returns.
            var found = Wait<Tuple<DataTable, Exception>>(done => { manager.OnSearchEvent += (s, step, m) => { }; manager.OnSearchResultEvent += (s, r, e) => done(Tuple.Create(r, e)); manager.DoSearch(p, schema, sd); });
            Assert.Null(found.Item2);
            // Assert.Single fails unless exactly one row came back. Convert.ToInt64 accepts
            // whatever integer type SQLite returns for id.
            Assert.Equal(2L, Convert.ToInt64(((DataRow)Assert.Single(found.Item1.Rows))["id"]));
            }
            finally
            {
                // Deletes the SQLite database file once the test ends, pass or fail.
                System.IO.File.Delete(p.DataSource);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SearchConditions(bool chained)
        {
            // Two rows have name "colon", and only one of them has note "x".
            var table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("note");
            table.Rows.Add("plain", "x");
            table.Rows.Add("colon", "x");
            table.Rows.Add("colon", "y");
            var sd = new SearchDefinition();
            sd.Conditions.Add(new SearchCondition { FieldName = "name", FieldType = typeof(string), Operator = SearchOperator.Equals, SearchValueAsText = "colon" });
            if (chained)
                sd.Conditions.Add(new SearchCondition { FieldName = "note", FieldType = typeof(string), Operator = SearchOperator.Equals, SearchValueAsText = "x", GroupOperator = AndOrOperator.And });
            // The Equals condition alone matches 2 rows; adding the AND on note "x" leaves 1.
            Assert.Equal(chained ? 1 : 2, new SearchEngine().Search(table, sd).Rows.Count);
        }

        [Theory]
        [InlineData(SearchOperator.DateTimeEarlier, 2019, true)]
        [InlineData(SearchOperator.DateTimeEarlier, 2021, false)]
        [InlineData(SearchOperator.DateTimeLater, 2021, true)]
        [InlineData(SearchOperator.DateTimeLater, 2019, false)]
        public void SearchDateOperator(SearchOperator op, int year, bool match)
        {
            // Compares against 2020-01-01: DateTimeEarlier matches a 2019 value but not 2021, and
            // DateTimeLater the reverse.
            var sc = new SearchCondition { FieldName = "d", FieldType = typeof(DateTime), Operator = op, SearchValueDate = new DateTime(2020, 1, 1) };
            Assert.Equal(match, new SearchEngine().CompareDateTimeValues(sc, new DateTime(year, 1, 1)));
        }
    }
}
