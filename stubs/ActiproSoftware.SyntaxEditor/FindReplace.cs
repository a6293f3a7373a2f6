// Stand-in for ActiproSoftware.SyntaxEditor.FindReplaceForm and FindReplaceOptions: a plain find/replace dialog.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// MatchCase, MatchWholeWord and SearchUp are internal in this stub but public in the library,
    /// which also offers regular expression and wildcard searches; here the find text is always
    /// escaped and matched literally.
    /// </summary>
    public class FindReplaceOptions
    {
        public string FindText { get; set; } = "";
        public string ReplaceText { get; set; } = "";
        internal bool MatchCase { get; set; }
        internal bool MatchWholeWord { get; set; }
        internal bool SearchUp { get; set; }
    }

    public enum FindReplaceStatusChangeType { Find, PastDocumentEnd, Ready, Replace }

    public class FindReplaceStatusChangeEventArgs : EventArgs
    {
        internal FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType type, FindReplaceOptions options) { ChangeType = type; Options = options; }
        public FindReplaceStatusChangeType ChangeType { get; }
        public FindReplaceOptions Options { get; }
    }

    public delegate void FindReplaceStatusChangeEventHandler(object sender, FindReplaceStatusChangeEventArgs e);

    /// <summary>Find next, replace and replace all in the editor; closing only hides the form so it can be shown again.</summary>
    public class FindReplaceForm : Form
    {
        private readonly SyntaxEditor editor;
        private readonly FindReplaceOptions options;
        private readonly TextBox find = new TextBox(), replace = new TextBox();
        private readonly CheckBox matchCase = new CheckBox { Text = "Match case" }, wholeWord = new CheckBox { Text = "Match whole word" }, up = new CheckBox { Text = "Search up" };

        public FindReplaceForm(SyntaxEditor editor, FindReplaceOptions options)
        {
            this.editor = editor; this.options = options;
            Text = "Find and Replace"; FormBorderStyle = FormBorderStyle.FixedToolWindow; ShowInTaskbar = false; ClientSize = new Size(420, 150);
            find.Text = options.FindText; replace.Text = options.ReplaceText;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(6) };
            layout.Controls.Add(new Label { Text = "Find what:", AutoSize = true }, 0, 0); layout.Controls.Add(find, 1, 0);
            layout.Controls.Add(new Label { Text = "Replace with:", AutoSize = true }, 0, 1); layout.Controls.Add(replace, 1, 1);
            layout.Controls.Add(matchCase, 1, 2); layout.Controls.Add(wholeWord, 1, 3); layout.Controls.Add(up, 1, 4);
            find.Width = replace.Width = 220;
            int row = 0;
            foreach (var (caption, action) in new (string, Action)[] { ("Find Next", FindNext), ("Replace", Replace), ("Replace All", ReplaceAll), ("Close", Hide) })
            {
                var b = new Button { Text = caption, Width = 90 };
                b.Click += (s, e) => action();
                layout.Controls.Add(b, 2, row++);
            }
            Controls.Add(layout);
        }

        public event FindReplaceStatusChangeEventHandler StatusChanged;

        void Status(FindReplaceStatusChangeType type) => StatusChanged?.Invoke(this, new FindReplaceStatusChangeEventArgs(type, options));

        Regex Pattern()
        {
            options.FindText = find.Text; options.ReplaceText = replace.Text;
            options.MatchCase = matchCase.Checked; options.MatchWholeWord = wholeWord.Checked; options.SearchUp = up.Checked;
            string p = Regex.Escape(options.FindText);
            return new Regex(options.MatchWholeWord ? @"\b" + p + @"\b" : p, (options.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase) | (options.SearchUp ? RegexOptions.RightToLeft : RegexOptions.None));
        }

        /// <summary>Selects the next match after (or before) the selection, wrapping once past the document end.</summary>
        void FindNext()
        {
            var rx = Pattern();
            if (options.FindText.Length == 0) return;
            Status(FindReplaceStatusChangeType.Find);
            string text = editor.Document.Text;
            var m = options.SearchUp ? rx.Match(text, 0, editor.SelectionStart) : rx.Match(text, editor.SelectionStart + editor.SelectedText.Length);
            if (!m.Success)
            {
                Status(FindReplaceStatusChangeType.PastDocumentEnd);
                m = rx.Match(text);
            }
            if (m.Success) { editor.Select(m.Index, m.Length); editor.ScrollToCaret(); }
            else MessageBox.Show(this, "The text was not found.", Text);
            Status(FindReplaceStatusChangeType.Ready);
        }

        void Replace()
        {
            var rx = Pattern();
            if (rx.Match(editor.SelectedText) is Match m && m.Success && m.Length == editor.SelectedText.Length && m.Length > 0)
            {
                Status(FindReplaceStatusChangeType.Replace);
                editor.SelectedView.Type(options.ReplaceText);
            }
            FindNext();
        }

        void ReplaceAll()
        {
            var rx = Pattern();
            if (options.FindText.Length == 0) return;
            Status(FindReplaceStatusChangeType.Replace);
            string text = editor.Document.Text;
            int count = rx.Matches(text).Count;
            if (count > 0) editor.Document.Text = rx.Replace(text, options.ReplaceText.Replace("$", "$$"));
            MessageBox.Show(this, count + " occurrence(s) replaced.", Text);
            Status(FindReplaceStatusChangeType.Ready);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); }
            base.OnFormClosing(e);
        }
    }
}
