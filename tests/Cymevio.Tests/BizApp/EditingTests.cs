/*
 * Drives the data-entry form's editing manager against a throwaway MariaDB table. A helper loads
 * the table's rows into an EntityEditorManager, and each test saves a new row through it, then
 * reads the table back with a plain query. Each table gets a GUID-based name and is dropped in
 * finally, so runs share no rows.
 */
using System;
using System.Data;
using Cymevio.Business.Editing;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.BizApp
{
    public class EditingTests
    {
        /// <summary>The form's table as the editing module loads it, behind the form's EntityEditorManager.</summary>
        static EntityEditorManager Form(DatabaseProvider provider, string table)
        {
            var dbo = new DbTable(table, provider);
            // Loads the current rows with the provider's own SELECT for that schema and name, then
            // names the DataTable after the DbTable.
            DataTable dt = provider.ExecuteQuery(dbo.Name, provider.GetSelectCmd(dbo.Schema, dbo.Name, null));
            dt.TableName = dbo.Name;
            var editor = new EntityEditorManager(null, null);
            editor.Init(provider, dt, dbo);
            return editor;
        }

        /// <summary>A new row of a data-entry form saved to its table (the form's Save of a new item).</summary>
        [Fact]
        public void FormSavesNewRow()
        {
            var provider = TestDb.Connect(TestDb.MariaDb());
            string t = "form_" + Guid.NewGuid().ToString("N");
            provider.ExecuteNonQuery("CREATE TABLE " + t + " (id INT PRIMARY KEY, name VARCHAR(30), created DATETIME)");
            try
            {
                var editor = Form(provider, t);
                DataRow row = editor.GetNewRow();
                row["id"] = 1;
                row["name"] = "Ann";
                editor.SaveDataRow(editor.Data, row, "<html></html>");

                DataTable saved = provider.ExecuteQuery("SELECT id, name, created FROM " + t);
                Assert.Equal(new object[] { 1, "Ann" }, new[] { Convert.ToInt32(saved.Rows[0]["id"]), saved.Rows[0]["name"] });
                // The test never sets created, so a non-null value shows that the save filled it
                // in.
                Assert.NotEqual(DBNull.Value, saved.Rows[0]["created"]);
                // A successful save accepts the row, so it no longer counts as Added.
                Assert.Equal(DataRowState.Unchanged, row.RowState);
            }
            finally
            {
                provider.ExecuteNonQuery("DROP TABLE " + t);
            }
        }

        /// <summary>A row the database rejects (a key already there) is not added to the form's table.</summary>
        [Fact]
        public void RejectedRowStaysOutOfForm()
        {
            var provider = TestDb.Connect(TestDb.MariaDb());
            string t = "form_" + Guid.NewGuid().ToString("N");
            provider.ExecuteNonQuery("CREATE TABLE " + t + " (id INT PRIMARY KEY, name VARCHAR(30))");
            try
            {
                // Row 1 exists before the form loads, so the form's table starts with one row, and
                // the new id 1 collides with the primary key.
                provider.ExecuteNonQuery("INSERT INTO " + t + " VALUES (1, 'Ann')");
                var editor = Form(provider, t);
                DataRow row = editor.GetNewRow();
                row["id"] = 1;
                row["name"] = "Bob";

                Assert.ThrowsAny<Exception>(() => editor.SaveDataRow(editor.Data, row, "<html></html>"));
                // Still one row: the failed save must not leave the new row in the form's table.
                Assert.Single(editor.Data.Rows);
                Assert.Equal("Ann", provider.ExecuteQuery("SELECT name FROM " + t).Rows[0][0]);
            }
            finally
            {
                provider.ExecuteNonQuery("DROP TABLE " + t);
            }
        }
    }
}
