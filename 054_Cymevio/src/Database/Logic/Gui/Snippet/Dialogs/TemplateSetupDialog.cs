/*
 * A modal form that shows the code passed in beside a name box. Save checks the name, creates the
 * folder if needed and writes the code there. Only a successful write sets DialogResult.OK and
 * closes the form; a rejected name or a failed write is reported through the message service and
 * keeps the form open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.Gui.Snippet.Dialogs
{
    /// <summary>
    /// Saves selected code as a snippet: the user names it and the code is written to the snippet
    /// folder as name + extension.
    /// </summary>
    public class TemplateSetupDialog : Form
    {
        private readonly TextBox name = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox code = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

        public TemplateSetupDialog(IMessageService ims, string codetext, string path, string ext)
        {
            Text = "Add Snippet";
            Size = new Size(500, 400);
            StartPosition = FormStartPosition.CenterParent;
            code.Text = codetext;
            var ok = new Button { Text = "Save", Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            ok.Click += (s, e) =>
            {
                // The blank test trims, and the name is trimmed again when saved. Example: " Loop
                // " with ext ".sql" writes path\Loop.sql, and WriteAllText replaces any file of
                // that name.
                if (name.Text.Trim().Length == 0 || name.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    ims.ShowErrorDialog("Please enter a valid snippet name.");
                    return;
                }
                try
                {
                    Directory.CreateDirectory(path);
                    System.IO.File.WriteAllText(Path.Combine(path, name.Text.Trim() + ext), code.Text);
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            };
            // Docking is laid out from the last added control to the first. So the buttons take
            // the bottom, the label and then the name box stack at the top, and code, added first,
            // fills what remains.
            Controls.Add(code);
            Controls.Add(name);
            Controls.Add(new Label { Text = "Snippet name:", Dock = DockStyle.Top });
            Controls.Add(buttons);
            CancelButton = cancel;
        }
    }
}
