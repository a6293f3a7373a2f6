/*
 * Wraps a WinForms RichTextBox as a code editor. Hosts call InitEditor to attach a connection and
 * an IQueryEditor, load text through SetContent or OpenFile, and read it back through Text,
 * Selection or QueryText. Every user edit sets ContentChanged and the view model's IsDirty flag.
 * SetContent brackets its assignment with the loading flag, so loaded text does not count as an
 * edit. Selection changes are turned into line and column reports through OnCaretPositionChanged.
 * Find stores the search term in lastFind, and FindNext reuses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Database.Provider;
using Cymevio.Shared.Wpf.Editor;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// The text editor of the WinForms script and query controls: a plain code editor (monospaced,
    /// multi-level undo) that tracks the file it edits and whether the text changed.
    /// </summary>
    public class ScriptEditor : UserControl
    {
        /// <summary>
        /// Receives the 1-based line and column of the caret and its 0-based index in the whole
        /// text. For the caret just after "ab\n", line index 1 starts at 3, so the report is (2, 1,
        /// 3).
        /// </summary>
        public delegate void CaretPositionChangedHandler(int ln, int col, int ch);

        public event CaretPositionChangedHandler OnCaretPositionChanged;

        /// <summary>
        /// The single inner control; all text, selection, undo and clipboard members delegate to
        /// it.
        /// </summary>
        private readonly RichTextBox editor = new RichTextBox();
        private readonly List<string> references = new List<string>();
        /// <summary>
        /// The last term confirmed in the Find dialog; while it is empty FindNext does nothing.
        /// </summary>
        private string lastFind = string.Empty;
        /// <summary>
        /// True only while SetContent assigns text, so the TextChanged handler skips marking the
        /// content as changed.
        /// </summary>
        private bool loading;

        public ScriptEditor()
        {
            editor.Dock = DockStyle.Fill;
            editor.AcceptsTab = true;
            editor.WordWrap = false;
            editor.DetectUrls = false;
            editor.Font = new Font(FontFamily.GenericMonospace, 10f);
            // Any text change outside SetContent flags both ContentChanged and the view model's
            // dirty state, so AppendText and InsertString count as edits.
            editor.TextChanged += (s, e) =>
            {
                if (loading)
                    return;
                ContentChanged = true;
                TextEditorViewModel.IsDirty = true;
            };
            // Every caret move or selection change recomputes and publishes the caret position.
            editor.SelectionChanged += (s, e) => RaiseCaretPosition();
            // Forwards key presses to the handler the host stored in editor_KeyDown, with this
            // control as sender; nothing is called while the property is null.
            editor.KeyDown += (s, e) => editor_KeyDown?.Invoke(this, e);
            Controls.Add(editor);
        }

        // The WPF script editors wrap an inner editor; this one is its own editor.
        public ScriptEditor TextEditor
        {
            get { return this; }
        }

        /// <summary>
        /// Holds the dirty flag that IsDirty reads and writes.
        /// </summary>
        public TextEditorViewModel TextEditorViewModel { get; } = new TextEditorViewModel();

        public KeyEventHandler editor_KeyDown { get; set; }

        public object Completion { get; set; }

        public object HighlightingDefinition { get; set; }

        public bool LoadDbIntelliSense { get; set; } = true;

        /// <summary>
        /// Set to the enum member's name by InitLanguage; null until InitEditor(Enum) or
        /// InitLanguage runs.
        /// </summary>
        public string Language { get; private set; }

        public ConnectionData Connection { get; private set; }

        public IQueryEditor QueryEditor { get; private set; }

        /// <summary>
        /// Exposes the same list AddAssembly fills, not a copy.
        /// </summary>
        public IList<string> References
        {
            get { return references; }
        }

        public string CurrentFile { get; set; } = string.Empty;

        public string Filter { get; set; } = "All Files(*.*)|*.*";

        public string FileExtension { get; set; } = string.Empty;

        /// <summary>
        /// Separate from IsDirty: SetContent clears this flag but leaves IsDirty as it was, and
        /// OpenFile clears both.
        /// </summary>
        public bool ContentChanged { get; set; }

        public bool IsDirty
        {
            get { return TextEditorViewModel.IsDirty; }
            set { TextEditorViewModel.IsDirty = value; }
        }

        public string TextContent
        {
            get { return editor.Text; }
            set { SetContent(value); }
        }

        /// <summary>
        /// Setting the control's Text loads content the same way TextContent does, without marking
        /// it changed.
        /// </summary>
        public override string Text
        {
            get { return editor.Text; }
            set { SetContent(value); }
        }

        public string SelectedText
        {
            get { return editor.SelectedText; }
        }

        // The selection, or the whole text when nothing is selected.
        public string Selection
        {
            get { return editor.SelectionLength > 0 ? editor.SelectedText : editor.Text; }
        }

        /// <summary>
        /// Because this uses Selection, running a query executes only the highlighted part when
        /// there is a selection.
        /// </summary>
        public string QueryText
        {
            get { return Selection; }
        }

        public bool CanUndo
        {
            get { return editor.CanUndo; }
        }

        public bool CanRedo
        {
            get { return editor.CanRedo; }
        }

        public void InitEditor(Form parent, IApplicationService iapp, ConnectionData cd, EditorSettings editorSettings, IQueryEditor queryEditor)
        {
            Connection = cd;
            QueryEditor = queryEditor;
        }

        public void InitEditor(Form parent, IApplicationService iapp, DatabaseProvider provider, EditorSettings editorSettings, IQueryEditor queryEditor)
        {
            // Takes the connection data from the provider, or passes null when there is no
            // provider.
            InitEditor(parent, iapp, provider == null ? null : provider.ConnectionData, editorSettings, queryEditor);
        }

        // A viewer-only editor (JSON, CSV, XML views of a data view).
        public void InitEditor(Enum language)
        {
            InitLanguage(language);
        }

        public void InitLanguage(Enum language)
        {
            // For example, QueryEditorType.SQL is stored as "SQL"; a null language throws here.
            Language = language.ToString();
        }

        public void OnConnection(ConnectionData cd)
        {
            Connection = cd;
        }

        public void AddAssembly(string assPath)
        {
            // Adds each path only once, comparing with case-sensitive string equality.
            if (!references.Contains(assPath))
                references.Add(assPath);
        }

        public void AddExternalReferences(string[] assFiles)
        {
            foreach (string file in assFiles)
                AddAssembly(file);
        }

        /// <summary>
        /// Replaces the text without marking it as changed (a freshly opened document).
        /// </summary>
        public void SetContent(string text)
        {
            // The flag must be set before the assignment, because setting Text raises TextChanged
            // during it. A null text loads as empty.
            loading = true;
            editor.Text = text ?? string.Empty;
            loading = false;
            ContentChanged = false;
        }

        public void AppendText(string codeText)
        {
            editor.AppendText(codeText);
        }

        public void InsertString(string text)
        {
            // Replaces the current selection, or inserts at the caret when nothing is selected;
            // this counts as an edit.
            editor.SelectedText = text;
        }

        public void OpenFile()
        {
            using (var dlg = new OpenFileDialog { Filter = Filter })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The file is read before CurrentFile is set, so a failed read leaves the previous
                // file name in place. IsDirty is cleared last, because SetContent only resets
                // ContentChanged.
                SetContent(File.ReadAllText(dlg.FileName));
                CurrentFile = dlg.FileName;
                IsDirty = false;
            }
        }

        public void Copy() { editor.Copy(); }

        public void Cut() { editor.Cut(); }

        public void Paste() { editor.Paste(); }

        public void Undo() { editor.Undo(); }

        public void Redo() { editor.Redo(); }

        public void SelectAll() { editor.SelectAll(); }

        public void SetFocus() { editor.Focus(); }

        /// <summary>
        /// Asks for the text to find and selects its next occurrence.
        /// </summary>
        public void Find()
        {
            using (var form = new Form { Text = "Find", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(300, 60), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                // Pre-fills the box with the selection if there is one, otherwise with the
                // previous term.
                var box = new TextBox { Text = editor.SelectionLength > 0 ? editor.SelectedText : lastFind, Location = new Point(10, 10), Width = 200 };
                var ok = new Button { Text = "Find", DialogResult = DialogResult.OK, Location = new Point(215, 8) };
                form.Controls.AddRange(new Control[] { box, ok });
                form.AcceptButton = ok;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                // Only a confirmed dialog updates the term; cancelling returns before FindNext
                // runs.
                lastFind = box.Text;
            }
            FindNext();
        }

        public void FindNext()
        {
            if (lastFind.Length == 0)
                return;
            // Searches from the end of the current selection, so repeating FindNext after a hit
            // moves past it instead of finding the same match again.
            int from = editor.SelectionStart + editor.SelectionLength;
            int pos = editor.Find(lastFind, from, RichTextBoxFinds.None);
            // With no match after that point, the search wraps once to the start. If it already
            // began at 0 there is nothing left to try. Example: in "ab ab" with the second match
            // selected (start 3, length 2), from is 5, so the first search fails and the second
            // finds index 0.
            if (pos < 0 && from > 0)
                pos = editor.Find(lastFind, 0, RichTextBoxFinds.None);
            // Find already selects the match it returns; this only scrolls it into view.
            if (pos >= 0)
                editor.ScrollToCaret();
        }

        public void ScrollTo(int line, int col)
        {
            // Line and column are 1-based, and values below 1 are clamped to the first line or
            // column. A line past the end gives -1, which leaves the caret where it was.
            int index = editor.GetFirstCharIndexFromLine(Math.Max(0, line - 1));
            if (index < 0)
                return;
            editor.SelectionStart = index + Math.Max(0, col - 1);
            editor.SelectionLength = 0;
            editor.ScrollToCaret();
        }

        private void RaiseCaretPosition()
        {
            int pos = editor.SelectionStart;
            int line = editor.GetLineFromCharIndex(pos);
            // The column is the offset from the start of the caret's own line; line and column are
            // reported 1-based, the character index 0-based.
            int col = pos - editor.GetFirstCharIndexFromLine(line);
            OnCaretPositionChanged?.Invoke(line + 1, col + 1, pos);
        }
    }
}
