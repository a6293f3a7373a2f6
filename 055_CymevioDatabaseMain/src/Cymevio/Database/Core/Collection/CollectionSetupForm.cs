/*
 * A small fixed dialog that asks for a collection name. Create asks the CollectionManager to make
 * the collection on the given provider, and the dialog closes with OK only if that succeeds.
 */
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Collection
{
    /// <summary>
    /// Creates a collection by name through the CollectionManager.
    /// </summary>
    public class CollectionSetupForm : Form
    {
        private readonly TextBox nameText = new TextBox { Width = 260 };

        public CollectionSetupForm(CollectionManager manager, DatabaseProvider dbProvider, IMessageService ims)
        {
            Text = "New Collection";
            Width = 360;
            Height = 140;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(new Label { Text = "Name", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            panel.Controls.Add(nameText);
            var ok = new Button { Text = "Create" };
            ok.Click += delegate
            {
                // An empty name after trimming, or a false result from CreateDbObject, leaves the
                // dialog open so the user can correct the name.
                if (CollectionName.Length > 0 && manager.CreateDbObject(dbProvider, CollectionName))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            // Cancel closes the dialog through its DialogResult. Create has no DialogResult, so
            // only its handler can close the dialog with OK.
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(ok);
            panel.Controls.Add(cancel);
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string CollectionName
        {
            // Leading and trailing spaces are dropped, so "  logs " is created as "logs".
            get { return nameText.Text.Trim(); }
        }
    }
}
