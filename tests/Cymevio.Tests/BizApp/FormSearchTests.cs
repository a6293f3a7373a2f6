/*
 * Runs the data-entry form's search on the same table under MariaDB and PostgreSQL. The rows are
 * loaded into an EntityEditorManager, SearchData gets a criteria row with only name filled, and
 * the ids of the returned rows are checked. The table's name is GUID-based, and it is dropped in
 * finally.
 */
using System;
using System.Data;
using System.Linq;
using Cymevio.Business.Editing;
using Cymevio.Database.Objects;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class FormSearchTests
    {
        /// <summary>
        /// A data-entry form's search (MainEditorControl.SearchDataOnDb): a row of the form's table with one field
        /// filled in gives only the rows with that value.
        /// </summary>
        [Theory]
        [InlineData("maria")]
        [InlineData("postgres")]
        public void SearchGivesTheRowsMatchingTheFilledInField(string engine)
        {
            var provider = TestDb.Connect(engine == "maria" ? TestDb.MariaDb() : TestDb.PostgreSql());
            string t = "bizapp_form_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            provider.ExecuteNonQuery("CREATE TABLE " + t + " (id INT PRIMARY KEY, name VARCHAR(30))");
            try
            {
                // Two rows share the name Cy, so matching on name must give ids 2 and 4 and leave
                // out 1 and 3.
                provider.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1, 'Ann'), (2, 'Cy'), (3, 'Bo'), (4, 'Cy')");
                var dbo = new DbTable(t, provider);
                DataTable dt = provider.ExecuteQuery(dbo.Name, provider.GetSelectCmd(dbo.Schema, dbo.Name, null));
                dt.TableName = dbo.Name;
                var editor = new EntityEditorManager(null, null);
                editor.Init(provider, dt, dbo);
                DataRow criteria = dt.NewRow();
                criteria["name"] = "Cy";

                DataTable found = editor.SearchData(dt, criteria, "<html></html>");

                // The ids are sorted before the comparison, so the search may return rows in any
                // order.
                Assert.Equal(new[] { 2, 4 }, found.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["id"])).OrderBy(i => i));
            }
            finally
            {
                provider.ExecuteNonQuery("DROP TABLE " + t);
            }
        }
    }
}
