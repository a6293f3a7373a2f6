using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Objects;

namespace Cymevio.App.Shell.Dialogs
{
    /// <summary>
    /// Asks the name for a new folder, a copy or a renamed item. The name must be a valid file
    /// name not used by another item of the list (case-insensitive); OK stays open otherwise.
    /// </summary>
    public class TemplateCopyDialog : Form
    {
        private readonly IEnumerable<DbObject> items;
        private readonly TextBox tbName = new TextBox();

        public TemplateCopyDialog(string name, IEnumerable<DbObject> items, RefactoringType refoption)
        {
            this.items = items;
            Text = refoption == RefactoringType.Create ? "New Folder" : refoption.ToString();
            // A copy is offered as "Name_Copy.ext"; a rename or a new folder starts from the name.
            tbName.Text = refoption == RefactoringType.Copy
                ? Path.GetFileNameWithoutExtension(name) + "_Copy" + Path.GetExtension(name)
                : name;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 90);
            var label = new Label { Text = "Name:", Left = 12, Top = 15, AutoSize = true };
            tbName.SetBounds(70, 12, 278, 20);
            var btnOK = new Button { Text = "OK", Left = 192, Top = 52, Width = 75 };
            var btnCancel = new Button { Text = "Cancel", Left = 273, Top = 52, Width = 75, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { label, tbName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string NewFileName
        {
            get { return tbName.Text.Trim(); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = NewFileName;
            string error = null;
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                error = "Please enter a valid name.";
            else if (items != null && items.Any(i => name.Equals(i.Name, StringComparison.OrdinalIgnoreCase)))
                error = "'" + name + "' already exists.";

            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
