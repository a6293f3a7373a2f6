/*
 * Builds throwaway modal forms that create a database through the given DatabaseManager. The name
 * dialog passes a trimmed name to CreateDbObject, and the editor passes the full SQL text to
 * BaseCreateDbObject. Both forms come from NewForm. Its caller keeps a reference to the input box
 * and reads it after ShowDialog returns, but before the using block disposes the form.
 */
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Core.Db;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Gui.Database
{
    /// <summary>
    /// The forms that create a database through the DatabaseManager: by name, or by running a
    /// CREATE DATABASE statement edited from the snippet.
    /// </summary>
    public class DatabaseSetupUIService
    {
        public void GetDatabaseSetupDialog(IFrameworkServiceProvider ifsp, DatabaseProvider dbProvider, IMessageService ims, DatabaseManager dbmng, Form mainForm, Form owner)
        {
            var nameText = new TextBox { Width = 260 };
            using (var form = NewForm("New Database", nameText, 360, 130))
            {
                // Only an OK close with a non-blank name creates anything; Cancel or a blank name
                // does nothing.
                if (form.ShowDialog(owner) == DialogResult.OK && nameText.Text.Trim().Length > 0)
                {
                    var name = nameText.Text.Trim();
                    // SQLite's manager connects to what it is given: the new file beside the open one.
                    if (dbmng is SQLiteDatabaseManager)
                        name = "Data Source=" + System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dbProvider.DataSource), name);
                    dbmng.CreateDbObject(dbProvider, name);
                }
            }
        }

        /// <summary>
        /// fname is the snippet file; without one the editor starts from a plain CREATE DATABASE.
        /// </summary>
        public void GetDatabaseSetupEditor(IFrameworkServiceProvider ifsp, DatabaseProvider dbProvider, IMessageService ims, DatabaseManager dbmng, Form mainForm, Form owner, string fname)
        {
            var sqlText = new TextBox { Multiline = true, Width = 540, Height = 260, ScrollBars = ScrollBars.Both, AcceptsReturn = true };
            // A missing or empty fname, or a file that does not exist, falls back to the default
            // statement.
            sqlText.Text = !string.IsNullOrEmpty(fname) && System.IO.File.Exists(fname) ? System.IO.File.ReadAllText(fname) : "CREATE DATABASE new_database";
            using (var form = NewForm("Create Database", sqlText, 580, 360))
            {
                if (form.ShowDialog(owner) == DialogResult.OK && sqlText.Text.Trim().Length > 0)
                    dbmng.BaseCreateDbObject(dbProvider, sqlText.Text);
            }
        }

        private static Form NewForm(string title, Control input, int width, int height)
        {
            var form = new Form { Text = title, Width = width, Height = height, StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.Add(input);
            // The OK button's DialogResult closes the form and makes ShowDialog return OK, so
            // callers need no click handler.
            var ok = new Button { Text = "Create", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            panel.Controls.Add(buttons);
            form.Controls.Add(panel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return form;
        }
    }
}
