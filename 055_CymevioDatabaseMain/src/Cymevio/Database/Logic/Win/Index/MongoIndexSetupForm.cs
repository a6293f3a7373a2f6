/*
 * Dialog that creates an index on one MongoDB collection by building a createIndex shell command
 * from its fields and running it through the MongoProvider. The Create button closes the dialog
 * with OK only when CreateIndex returns true. Errors reach the user through the message service
 * instead of being thrown.
 */
using System;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Logic.Win.Index
{
    /// <summary>
    /// New index on a MongoDB collection: name, keys as a JSON document (e.g. { "name": 1 }) and
    /// unique; runs createIndex on the collection.
    /// </summary>
    public class MongoIndexSetupForm : Form
    {
        private readonly MongoProvider provider;
        private readonly DbCollection collection;
        private readonly IMessageService ims;
        private readonly TextBox nameText = new TextBox { Width = 250 };
        private readonly TextBox keysText = new TextBox { Width = 250, Text = "{ }" };
        private readonly CheckBox uniqueCheck = new CheckBox { Text = "Unique", AutoSize = true };

        public MongoIndexSetupForm(MongoProvider mongoProvider, DbCollection parent, IMessageService ims)
        {
            provider = mongoProvider;
            collection = parent;
            this.ims = ims;
            // The title names the collection when one is given; with null it is just New Index.
            Text = "New Index" + (parent != null ? " - " + parent.Name : string.Empty);
            Width = 380;
            Height = 180;
            StartPosition = FormStartPosition.CenterParent;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(new Label { Text = "Name", Width = 50 });
            panel.Controls.Add(nameText);
            panel.Controls.Add(new Label { Text = "Keys", Width = 50 });
            panel.Controls.Add(keysText);
            panel.Controls.Add(uniqueCheck);
            var create = new Button { Text = "Create" };
            create.Click += delegate
            {
                if (CreateIndex())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            panel.Controls.Add(create);
            Controls.Add(panel);
        }

        public bool CreateIndex()
        {
            // With no collection there is nothing to index, so it returns false at once.
            if (collection == null)
                return false;
            try
            {
                // The options document always carries unique and adds name only when one was
                // typed, escaped as a JSON string. For example, unique checked and name idx give {
                // unique: true, name: "idx" }.
                string options = "{ unique: " + (uniqueCheck.Checked ? "true" : "false") +
                    (nameText.Text.Trim().Length > 0 ? ", name: " + Newtonsoft.Json.JsonConvert.ToString(nameText.Text.Trim()) : string.Empty) + " }";
                // The keys text goes into the command exactly as typed, so it has to be a valid
                // key document such as { "name": 1 }. Any exception from ExecuteQuery is shown and
                // yields false.
                provider.ExecuteQuery("db." + collection.Name + ".createIndex(" + keysText.Text + ", " + options + ")");
                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
                return false;
            }
        }
    }
}
