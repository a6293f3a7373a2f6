using System;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Logic.Win.Dialogs
{
    /// <summary>
    /// SQL editor window for creating or altering a database object: it opens with the provider's
    /// CREATE template for the object type, or with the statement given, and Execute runs the
    /// (possibly edited) script against the connection.
    /// </summary>
    public static class DbObjectEditorDialog
    {
        public static void Show(IFrameworkServiceProvider ifsp, ConnectionData connection, DbObjectType dbObjectType)
        {
            Show(ifsp, connection, "New " + dbObjectType, connection.DbProvider.GetCreateObjectString(dbObjectType));
        }

        // A new object of the type (e.g. "Topic") from the template given.
        public static void Show(IFrameworkServiceProvider ifsp, ConnectionData connection, DbObjectType dbObjectType, string typeName, string script)
        {
            Show(ifsp, connection, "New " + typeName, script);
        }

        public static void Show(IFrameworkServiceProvider ifsp, ConnectionData connection, string title, string script)
        {
            // The functions and triggers modules give their commands no services: the error then
            // shows only in the status line.
            var ims = ifsp?.GetService<IMessageService>();
            using (var form = new Form { Text = title, Size = new Size(800, 600), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                var editor = new ScriptEditor { Dock = DockStyle.Fill };
                editor.SetContent(script);
                var execute = new Button { Text = "Execute", Dock = DockStyle.Right, Width = 90 };
                var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 90 };
                var status = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
                buttons.Controls.AddRange(new Control[] { status, execute, close });
                execute.Click += (s, e) =>
                {
                    try
                    {
                        connection.DbProvider.ExecuteCommand(editor.Selection);
                        status.Text = "Executed.";
                    }
                    catch (Exception ex)
                    {
                        status.Text = ex.Message;
                        ims?.ShowErrorDialog(ex);
                    }
                };
                form.Controls.Add(editor);
                form.Controls.Add(buttons);
                form.CancelButton = close;
                form.ShowDialog();
            }
        }
    }
}
