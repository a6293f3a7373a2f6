/*
 * Gives the DbUi tests a throwaway table and checks the table data view's paging. WithTable
 * connects to SQLite or MariaDB, fills a uniquely named table with 1500 rows, runs the test body
 * and drops the table even when the body throws. Open hosts a TableDataView in a shown form with
 * the first 1000 rows, and Ids reads the id column of every grid row. The tests step through pages
 * with Next, Back and Last.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataView;
using Xunit;

namespace Cymevio.Tests.DbUi
{
    public class TableDataViewTests
    {
        // A table of 1500 rows (id, id*2) for the test body; dropped afterwards.
        internal static void WithTable(string engine, Action<ConnectionData, DbTable> body)
        {
            // Any engine name other than "maria" gets SQLite.
            var cd = engine == "maria" ? TestDb.MariaDb() : TestDb.Sqlite();
            var p = TestDb.Connect(cd);
            cd.DbProvider = p;
            // Twelve hex digits of a new GUID keep the table name unique per run.
            var name = "dbui_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            p.ExecuteCommand($"CREATE TABLE {name} (id INT PRIMARY KEY, val INT)");
            try
            {
                // c counts n from 0 to 39, and the cross join gives 1600 pairs. a.n*40+b.n covers
                // 0 to 1599, the filter keeps 0 to 1499, and adding 1 gives ids 1 to 1500 with val
                // = id*2. For example a.n=37, b.n=19 gives 1499, which yields id 1500 and val
                // 3000.
                p.ExecuteCommand($"INSERT INTO {name} WITH RECURSIVE c(n) AS (SELECT 0 UNION ALL SELECT n+1 FROM c WHERE n<39) SELECT a.n*40+b.n+1, (a.n*40+b.n+1)*2 FROM c a, c b WHERE a.n*40+b.n<1500");
                body(cd, new DbTable(name, p));
            }
            finally
            {
                // For SQLite the database file is deleted too. Its path is the connection string
                // after "Data Source=" with the trailing ';' trimmed off.
                p.ExecuteCommand("DROP TABLE " + name);
                if (engine == "sqlite")
                    System.IO.File.Delete(cd.ConnectionString.Substring("Data Source=".Length).TrimEnd(';'));
            }
        }

        // Opens the view as DbTableViewCmd does (first 1000 rows, the document keeps its table) in a shown form.
        static TableDataView Open(Form form, ConnectionData cd, DbTable dbo)
        {
            // The document holds only the first 1000 rows; the later rows are reached by paging.
            var doc = dbo.SelectData(1000);
            doc.Dbo = dbo;
            var view = new TableDataView { Dock = DockStyle.Fill };
            form.Controls.Add(view);
            form.Show();
            view.InitControl(null, cd, form, null, new UiServices(), null, doc);
            return view;
        }

        static int[] Ids(TableDataView view) => view.Grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells[0].Value)).ToArray();

        [Theory]
        [InlineData("sqlite")]
        [InlineData("maria")]
        public void ShowsTheTableAndItsNextPage(string engine)
        {
            WithTable(engine, (cd, dbo) =>
            {
                using (var form = new Form())
                {
                    var view = Open(form, cd, dbo);
                    Assert.Equal(Enumerable.Range(1, 1000), Ids(view));
                    Assert.Equal(2000, Convert.ToInt32(view.Grid.Rows[999].Cells[1].Value));
                    view.Next();
                    // The second page starts at row 1001 and holds only the 500 rows left.
                    Assert.Equal(Enumerable.Range(1001, 500), Ids(view));
                }
            });
        }

        [Fact]
        public void PagingStaysWithinTheTable()
        {
            WithTable("sqlite", (cd, dbo) =>
            {
                using (var form = new Form())
                {
                    var view = Open(form, cd, dbo);
                    // Back on the first page stays at row 1.
                    view.Back();
                    Assert.Equal(1, Ids(view)[0]);
                    view.Last();
                    // Last shows the final 1000 rows, 501 to 1500.
                    Assert.Equal(Enumerable.Range(501, 1000), Ids(view));
                    view.Next();
                    // Next past the end sets the start to 1501, one past the last row, and shows
                    // an empty grid.
                    Assert.Equal(1501, view.Start);
                    Assert.Empty(Ids(view));
                }
            });
        }
    }
}
