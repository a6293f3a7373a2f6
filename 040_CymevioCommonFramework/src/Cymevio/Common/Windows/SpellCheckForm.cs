using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// Lists the words of the editor's text that the spelling dictionary does not hold. The
    /// dictionary is a word list, one word a line, named after the UI culture in the
    /// Dictionaries folder of the application, e.g. "Dictionaries\en-US.dic".
    /// </summary>
    public class SpellCheckForm : Form
    {
        private readonly SyntaxEditor editor;
        private readonly ListBox lbWords = new ListBox { Dock = DockStyle.Fill };

        public SpellCheckForm(SyntaxEditor editor)
        {
            this.editor = editor;
            Text = "Spelling";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 300);
            Controls.Add(lbWords);
        }

        public void CheckSpelling()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionaries", CultureInfo.CurrentUICulture.Name + ".dic");
            if (!File.Exists(path))
            {
                MessageBox.Show(editor, "No spelling dictionary found: " + path, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var known = new HashSet<string>(File.ReadAllLines(path).Select(w => w.Trim()), StringComparer.OrdinalIgnoreCase);
            var unknown = Regex.Matches(editor.Document.Text, @"\b[^\W\d_]+\b").Cast<Match>()
                .Select(m => m.Value).Where(w => !known.Contains(w)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            if (unknown.Length == 0)
            {
                MessageBox.Show(editor, "The spelling check is complete.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            lbWords.Items.AddRange(unknown);
            Show(editor.FindForm());
        }
    }
}
