using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Shared.Wpf.Editor
{
    /// <summary>
    /// The code editor of the WPF script and query controls: a monospaced text box with undo,
    /// the file it edits and a view model that tells the host when the text changed.
    /// </summary>
    public class ScriptEditorWpf : UserControl, IDisposable
    {
        public delegate void CaretPositionChangedHandler(int ln, int col, int ch);

        public event CaretPositionChangedHandler OnCaretPositionChanged;

        private readonly TextBox editor = new TextBox();
        private readonly List<string> references = new List<string>();
        private string lastFind = string.Empty;
        private bool loading;

        public ScriptEditorWpf()
        {
            editor.AcceptsReturn = true;
            editor.AcceptsTab = true;
            editor.TextWrapping = TextWrapping.NoWrap;
            editor.FontFamily = new FontFamily("Consolas, Courier New");
            editor.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            editor.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            editor.UndoLimit = 200;
            editor.TextChanged += (s, e) =>
            {
                if (loading)
                    return;
                ContentChanged = true;
                TextEditorViewModel.IsDirty = true;
            };
            editor.SelectionChanged += (s, e) =>
            {
                int line = editor.GetLineIndexFromCharacterIndex(editor.CaretIndex);
                int col = editor.CaretIndex - Math.Max(0, editor.GetCharacterIndexFromLineIndex(line));
                OnCaretPositionChanged?.Invoke(line + 1, col + 1, editor.CaretIndex);
            };
            Content = editor;
        }

        public TextEditorViewModel TextEditorViewModel { get; } = new TextEditorViewModel();

        public ConnectionData cd { get; set; }

        public IQueryEditor QueryEditor { get; private set; }

        public string Language { get; private set; }

        public string SyntaxDefinitionFile { get; private set; }

        public IList<string> References
        {
            get { return references; }
        }

        public string CurrentFile { get; set; } = string.Empty;

        public string Filter { get; set; } = "All Files(*.*)|*.*";

        public string FileExtension { get; set; } = string.Empty;

        public bool ContentChanged { get; set; }

        public string TextContent
        {
            get { return editor.Text; }
            set { SetContent(value); }
        }

        public string Text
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

        public void InitEditor(System.Windows.Forms.Form parent, IApplicationService iapp, ConnectionData cd, EditorSettings editorSettings, IQueryEditor queryEditor)
        {
            this.cd = cd;
            QueryEditor = queryEditor;
        }

        public void InitLanguage(Enum language)
        {
            Language = language.ToString();
        }

        // The .xshd highlighting definition the editor was set up with.
        public void InitSyntaxHighlighting(string xshdFile)
        {
            SyntaxDefinitionFile = xshdFile;
        }

        public void OnConnection(ConnectionData provider)
        {
            cd = provider;
        }

        public void AddAssembly(string assPath)
        {
            if (!references.Contains(assPath))
                references.Add(assPath);
        }

        public void AddExternalReferences(string[] assPath)
        {
            foreach (string file in assPath)
                AddAssembly(file);
        }

        public void SetContent(string text)
        {
            loading = true;
            editor.Text = text ?? string.Empty;
            loading = false;
            ContentChanged = false;
        }

        public void AppendText(string code)
        {
            editor.AppendText(code);
        }

        public void InsertString(string text)
        {
            editor.SelectedText = text;
        }

        public void OpenFile(string fileName)
        {
            SetContent(File.ReadAllText(fileName));
            CurrentFile = fileName;
            TextEditorViewModel.IsDirty = false;
        }

        public void MoveCaretToLocation(int line, int col)
        {
            int index = editor.GetCharacterIndexFromLineIndex(Math.Max(0, line - 1));
            if (index < 0)
                return;
            editor.CaretIndex = Math.Min(editor.Text.Length, index + Math.Max(0, col - 1));
            editor.ScrollToLine(Math.Max(0, line - 1));
            editor.Focus();
        }

        public void Copy() { editor.Copy(); }

        public void Cut() { editor.Cut(); }

        public void Paste() { editor.Paste(); }

        public void Undo() { editor.Undo(); }

        public void Redo() { editor.Redo(); }

        public void SelectAll() { editor.SelectAll(); }

        public void SetFocus() { editor.Focus(); }

        public new void Focus() { editor.Focus(); }

        // Finds the selected text (or the last text searched) again.
        public void Find()
        {
            if (editor.SelectionLength > 0)
                lastFind = editor.SelectedText;
            FindNext();
        }

        public void FindNext()
        {
            if (lastFind.Length == 0)
                return;
            int from = editor.SelectionStart + editor.SelectionLength;
            int pos = editor.Text.IndexOf(lastFind, from, StringComparison.OrdinalIgnoreCase);
            if (pos < 0)
                pos = editor.Text.IndexOf(lastFind, 0, StringComparison.OrdinalIgnoreCase);
            if (pos < 0)
                return;
            editor.Select(pos, lastFind.Length);
            editor.Focus();
        }

        public void Dispose()
        {
            references.Clear();
        }
    }
}
