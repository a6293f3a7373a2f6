/*
 * Checks on SQLite and MariaDB that the advanced data editor writes a grid edit back to its table.
 * A shown form hosts the editor with the table as its data, and the grid holds the first 1000 of
 * the 1500 rows WithTable creates. The test changes one value, clicks the toolbar's Save, and then
 * queries the table directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Shared.Win.Editor;
using Xunit;

namespace Cymevio.Tests.DbUi
{
    public class AdvancedDataEditorTests
    {
        [Theory]
        [InlineData("sqlite")]
        [InlineData("maria")]
        public void SavesAnEditedRowBackToTheTable(string engine)
        {
            TableDataViewTests.WithTable(engine, (cd, dbo) =>
            {
                using (var form = new Form())
                {
                    // As DbTableDataEditorCmd opens it: the table is the editor's data.
                    var editor = new AdvancedDataEditor { Dock = DockStyle.Fill };
                    form.Controls.Add(editor);
                    form.Show();
                    editor.InitControl(null, cd, form, null, new UiServices(), null, dbo);
                    var grid = editor.Controls.OfType<DataGridView>().Single();
                    // The minus one drops the grid's extra row for new entries, leaving exactly
                    // the 1000 loaded rows.
                    Assert.Equal(1000, grid.Rows.Count - 1);
                    // Row index 4 is id 5, since ids start at 1; its val was 10. Column 1 is val.
                    grid.Rows[4].Cells[1].Value = 77;
                    editor.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().First(i => i.Text == "Save").PerformClick();
                }
                // This runs after the form is disposed and goes straight through the provider, so
                // it sees only what Save stored.
                Assert.Equal(77, Convert.ToInt32(dbo.DbProvider.ExecuteQuery($"SELECT val FROM {dbo.Name} WHERE id = 5").Rows[0][0]));
            });
        }
    }
}
