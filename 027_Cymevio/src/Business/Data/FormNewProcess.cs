/*
 * A fixed-size modal dialog with one path box, prefilled from the given ShellSetting's ShellPath.
 * The user can type a path or fill the box with the browse button, and after ShowDialog the caller
 * reads FileName.
 */
using System;
using System.Windows.Forms;
using Cymevio.Database.Shared.Win;

namespace Cymevio.Business.Data
{
    /// <summary>
    /// Asks the program a console runs (the database's command-line shell), starting from the
    /// one set before.
    /// </summary>
    public class FormNewProcess : Form
    {
        /// <summary>
        /// FileName reads this box, so whatever it holds when the dialog closes is the result.
        /// </summary>
        private readonly TextBox tbFile = new TextBox { Left = 10, Top = 30, Width = 330 };

        public FormNewProcess(ShellSetting shellset)
        {
            Text = "Console Program";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(390, 100);
            // shellset must not be null, because it is dereferenced here.
            tbFile.Text = shellset.ShellPath;
            var btnBrowse = new Button { Text = "...", Left = 345, Top = 29, Width = 35 };
            var btnOK = new Button { Text = "OK", Left = 224, Top = 65, Width = 75, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", Left = 305, Top = 65, Width = 75, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += btnBrowse_Click;
            Controls.AddRange(new Control[] { new Label { Text = "Program:", Left = 10, Top = 10, AutoSize = true }, tbFile, btnBrowse, btnOK, btnCancel });
            // Enter and Esc press OK and Cancel, and their DialogResult closes the dialog.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string FileName
        {
            // Cancel leaves the text as typed, so the caller must check the dialog result before
            // using it.
            get { return tbFile.Text; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog { Filter = "Programs (*.exe;*.bat;*.cmd)|*.exe;*.bat;*.cmd|All files (*.*)|*.*", FileName = tbFile.Text })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    tbFile.Text = dlg.FileName;
            }
        }
    }
}
