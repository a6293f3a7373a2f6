/*
 * Dialog that reads a line number counted from 1 and, on OK, moves the caret of the given
 * SyntaxEditor to that line and focuses the editor.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// Asks a line number (from 1) and moves the editor's caret to it.
    /// </summary>
    public class GoToLineForm : Form
    {
        private readonly SyntaxEditor editor;
        /// <summary>
        /// Minimum 1 keeps the index passed to GoToLine at 0 or above.
        /// </summary>
        private readonly NumericUpDown nudLine = new NumericUpDown { Minimum = 1, Maximum = int.MaxValue, Left = 90, Top = 12, Width = 150 };

        public GoToLineForm(SyntaxEditor editor)
        {
            this.editor = editor;
            Text = "Go To Line";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(255, 80);
            // DialogResult on each button closes the dialog after its Click handlers run.
            var btnOK = new Button { Text = "OK", Left = 84, Top = 45, Width = 75, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", Left = 165, Top = 45, Width = 75, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { new Label { Text = "Line number:", Left = 10, Top = 15, Width = 80 }, nudLine, btnOK, btnCancel });
            // Enter acts as OK and Escape as Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Subtracts 1 from the entry before calling GoToLine: entering 10 passes 9.
            editor.SelectedView.GoToLine((int)nudLine.Value - 1);
            editor.Focus();
        }
    }
}
