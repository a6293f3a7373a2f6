// Stand-in for ActiproSoftware.SyntaxEditor.SyntaxEditor: a multiline TextBox showing a Document, with undo/redo, smart indent, paste/drop, incremental search, macros and printing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>
    /// This stub derives from TextBox, so it also exposes TextBox members such as SelectionStart,
    /// SelectedText and Select that the library's custom-drawn SyntaxEditor does not have.
    /// </summary>
    public class SyntaxEditor : TextBox
    {
        private Document document;
        private bool pushing, triggerPending;
        private int hoverToken = -1;
        private readonly PageSettings pageSettings = new PageSettings();

        public SyntaxEditor()
        {
            Multiline = true; AcceptsReturn = true; AcceptsTab = true; WordWrap = false; ScrollBars = ScrollBars.Both; HideSelection = false; MaxLength = int.MaxValue;
            Font = new Font(FontFamily.GenericMonospace, 10);
            SelectedView = new EditorView(this);
            Caret = new Caret(this);
            IntelliPrompt = new IntelliPrompt(this);
            Document = new Document();
        }

        public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoaded;
        public event DocumentModificationEventHandler DocumentTextChanged;
        public event UndoRedoStateChangedEventHandler DocumentUndoRedoStateChanged;
        public event IncrementalSearchEventHandler IncrementalSearch;
        public event CancelEventHandler IntelliPromptMemberListClosing;
        public event EventHandler IntelliPromptMemberListSelectedItemChanged;
        public event EventHandler IntelliPromptSmartTagClicked;
        public event KeyTypedEventHandler KeyTyped;
        public event PasteDragDropEventHandler PasteDragDrop;
        public event SmartIndentEventHandler SmartIndent;
        public event EditorViewMouseEventHandler TokenMouseEnter;
        public event EditorViewMouseEventHandler TokenMouseLeave;
        public event TriggerEventHandler TriggerActivated;
        public event EventHandler UserInterfaceUpdate;
        public event EditorViewMouseEventHandler ViewMouseDown;
        public event EditorViewMouseEventHandler ViewMouseHover;

        public EditorView SelectedView { get; }
        public Caret Caret { get; }
        public IntelliPrompt IntelliPrompt { get; }
        internal MacroRecorder Macro { get; } = new MacroRecorder();
        public bool LineNumberMarginVisible { get; set; }
        public int LineNumberMarginWidth { get; set; }
        public bool CurrentLineHighlightingVisible { get; set; }
        public bool OverwriteMode { get; set; }
        public SyntaxEditorSplitType SplitType { get; set; }
        public bool HasHorizontalSplit { get; set; }
        public bool HasVerticalSplit { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Document Document
        {
            get => document;
            set
            {
                if (document != null)
                {
                    document.TextChanged -= OnDocumentTextChanged;
                    document.LanguageLoaded -= OnLanguageLoaded;
                    document.UndoRedo.StateChanged -= OnUndoRedoStateChanged;
                }
                document = value ?? new Document();
                document.TextChanged += OnDocumentTextChanged;
                document.LanguageLoaded += OnLanguageLoaded;
                document.UndoRedo.StateChanged += OnUndoRedoStateChanged;
                Show(document.Text);
            }
        }

        void Show(string text)
        {
            if (Text == text) return;
            pushing = true;
            int caret = SelectionStart;
            Text = text;
            Select(Math.Min(caret, TextLength), 0);
            pushing = false;
        }

        void OnDocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
            if (!e.Typed) Show(document.Text);
            if (IntelliPrompt.SmartTag.ClearOnDocumentModification) IntelliPrompt.SmartTag.Hide();
            DocumentTextChanged?.Invoke(this, e);
            UserInterfaceUpdate?.Invoke(this, EventArgs.Empty);
        }

        void OnLanguageLoaded(object sender, EventArgs e) => DocumentSyntaxLanguageLoaded?.Invoke(this, new SyntaxLanguageEventArgs(document.Language));
        void OnUndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs e) => DocumentUndoRedoStateChanged?.Invoke(this, e);
        internal void RaiseIncrementalSearch(IncrementalSearchEventType type, int found) => IncrementalSearch?.Invoke(this, new IncrementalSearchEventArgs(type, found));

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (pushing || document == null || Text == document.Text) return;
            document.Replace(DocumentModificationType.General, 0, document.Text.Length, Text, true, true);
            // A MemberListTrigger fires after any typed period whatever the language, whereas the
            // library takes its triggers from the language definition.
            if (triggerPending) { triggerPending = false; TriggerActivated?.Invoke(this, new TriggerEventArgs(new Trigger("MemberListTrigger"))); }
        }

        #region Keyboard
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var search = SelectedView.FindReplace.IncrementalSearch;
            if (search.Active)
            {
                if (keyData == Keys.Escape || keyData == Keys.Enter) { search.Deactivate(); return true; }
                if (keyData == Keys.Back) { if (search.FindText.Length > 0) search.FindText = search.FindText.Remove(search.FindText.Length - 1); search.Search(false); return true; }
            }
            switch (keyData)
            {
                case Keys.Control | Keys.Z: document.UndoRedo.Undo(); return true;
                case Keys.Control | Keys.Y: document.UndoRedo.Redo(); return true;
                case Keys.Control | Keys.A: SelectAll(); return true;
                case Keys.Control | Keys.V: case Keys.Shift | Keys.Insert: SelectedView.PasteFromClipboard(); return true;
                case Keys.Insert: OverwriteMode = !OverwriteMode; return true;
                case Keys.Enter:
                    string line = Regex.Match(document.Text.Substring(SelectedView.LineStart(SelectedView.LineOf(SelectionStart))), @"^[ \t]*").Value;
                    var e = new SmartIndentEventArgs(line.Replace("\t", new string(' ', document.TabSize)).Length);
                    SmartIndent?.Invoke(this, e);
                    string insert = "\r\n" + new string('\t', e.IndentAmount / document.TabSize) + new string(' ', e.IndentAmount % document.TabSize);
                    Macro.Record(insert);
                    SelectedView.Type(insert);
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            KeyTyped?.Invoke(this, new KeyTypedEventArgs(e.KeyData));
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) && e.KeyChar != '\t') return;
            var search = SelectedView.FindReplace.IncrementalSearch;
            if (search.Active) { search.FindText += e.KeyChar; search.Search(false); e.Handled = true; return; }
            Macro.Record(e.KeyChar.ToString());
            if (OverwriteMode && SelectionLength == 0 && SelectionStart < TextLength && Text[SelectionStart] != '\r' && Text[SelectionStart] != '\n') SelectionLength = 1;
            if (e.KeyChar == '.') triggerPending = true;
        }
        #endregion

        #region Paste and drop
        internal void PasteData(IDataObject data)
        {
            var e = new PasteDragDropEventArgs(PasteDragDropSource.Paste, data, null, data?.GetData(DataFormats.UnicodeText) as string ?? data?.GetData(DataFormats.Text) as string);
            PasteDragDrop?.Invoke(this, e);
            if (string.IsNullOrEmpty(e.Text)) return;
            SelectedView.Type(e.Text);
            PasteDragDrop?.Invoke(this, new PasteDragDropEventArgs(PasteDragDropSource.PasteComplete, data, null, e.Text));
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x302) { PasteData(Clipboard.GetDataObject()); return; }
            base.WndProc(ref m);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
        }

        /// <summary>Raises PasteDragDrop (handlers may change or clear the text) and inserts the text at the drop point.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var a = new PasteDragDropEventArgs(PasteDragDropSource.DragDrop, e.Data, e, e.Data.GetData(DataFormats.Text) as string);
            PasteDragDrop?.Invoke(this, a);
            if (string.IsNullOrEmpty(a.Text)) return;
            Caret.Offset = GetCharIndexFromPosition(PointToClient(new Point(e.X, e.Y)));
            SelectedView.Type(a.Text);
        }
        #endregion

        #region Mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (SelectedView.FindReplace.IncrementalSearch.Active) SelectedView.FindReplace.IncrementalSearch.Deactivate();
            ViewMouseDown?.Invoke(this, new EditorViewMouseEventArgs(e));
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            var p = PointToClient(MousePosition);
            ViewMouseHover?.Invoke(this, new EditorViewMouseEventArgs(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int token = TextLength == 0 ? -1 : document.Tokens.IndexOf(GetCharIndexFromPosition(e.Location));
            if (token == hoverToken) return;
            if (hoverToken >= 0) TokenMouseLeave?.Invoke(this, new EditorViewMouseEventArgs(e));
            hoverToken = token;
            if (token >= 0) TokenMouseEnter?.Invoke(this, new EditorViewMouseEventArgs(e));
        }
        #endregion

        #region Printing
        PrintDocument CreatePrintDocument()
        {
            var pd = new PrintDocument { DefaultPageSettings = pageSettings, DocumentName = document.Filename ?? "Document" };
            string[] lines = null;
            int next = 0;
            pd.BeginPrint += (s, e) => { lines = Regex.Split(document.Text, "\r?\n"); next = 0; };
            // Pages print as plain black text with tabs expanded to spaces, without the syntax
            // highlighting the library prints.
            pd.PrintPage += (s, e) =>
            {
                float y = e.MarginBounds.Top, h = Font.GetHeight(e.Graphics);
                for (; next < lines.Length && y + h <= e.MarginBounds.Bottom; next++, y += h)
                    e.Graphics.DrawString(lines[next].Replace("\t", new string(' ', document.TabSize)), Font, Brushes.Black, e.MarginBounds.Left, y);
                e.HasMorePages = next < lines.Length;
            };
            return pd;
        }

        public void Print(bool showDialog)
        {
            var pd = CreatePrintDocument();
            if (showDialog) using (var dlg = new PrintDialog { Document = pd }) if (dlg.ShowDialog(this) != DialogResult.OK) return;
            pd.Print();
        }

        public void PrintPreview() { using (var dlg = new PrintPreviewDialog { Document = CreatePrintDocument() }) dlg.ShowDialog(this); }
        public void ShowPageSetupForm(IWin32Window owner) { using (var dlg = new PageSetupDialog { PageSettings = pageSettings }) dlg.ShowDialog(owner); }
        #endregion

        /// <summary>
        /// A message box stands in for the library's about form.
        /// </summary>
        public void ShowAboutForm() => MessageBox.Show(this, "SyntaxEditor stand-in: a plain WinForms text editor.", "About SyntaxEditor");
        /// <summary>
        /// No outlining is kept in this stub, so both overloads only repaint and the range is
        /// ignored, unlike the library, which updates outlining for the document or the given
        /// range.
        /// </summary>
        public void RefreshOutlining() => Invalidate();
        public void RefreshOutlining(TextRange range) => Invalidate();
    }

    /// <summary>Records typed text while recording (and not paused); RunMacroCommand types it again.</summary>
    internal class MacroRecorder
    {
        private readonly StringBuilder buffer = new StringBuilder();
        public bool Recording { get; private set; }
        public bool Paused { get; set; }
        public string Recorded { get; private set; } = "";

        public void Toggle()
        {
            if (Recording) Recorded = buffer.ToString();
            else buffer.Clear();
            Recording = !Recording; Paused = false;
        }

        public void Cancel() { Recording = false; buffer.Clear(); }
        public void Record(string text) { if (Recording && !Paused) buffer.Append(text); }
    }
}
