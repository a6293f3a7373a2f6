using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Database.Logic.Gui.Snippet.Dialogs;
using Xunit;

namespace Cymevio.Tests.Stubs
{
    public class DotNetBarDialogTests
    {
        /// <summary>
        /// The template dialog (DotNetBar ButtonX, ListViewEx, TextBoxX) lists the folder's
        /// templates; OK takes the preselected one with the typed name and closes the dialog.
        /// </summary>
        [Fact]
        public void TemplateDialogPicksTheTemplateAndCloses()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Select.sql"), "SELECT * FROM $Name");
            try
            {
                var dlg = new TemplateSelectionDialog(folder, false, "Templates", "*.sql");
                dlg.Show();
                dlg.Controls.Find("tbName", true)[0].Text = "Orders";
                ((IButtonControl)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
                Assert.Equal("SELECT * FROM Orders", dlg.TemplateContent);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.True(dlg.IsDisposed);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
