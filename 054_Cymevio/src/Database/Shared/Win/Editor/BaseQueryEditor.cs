using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Settings;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Editor
{
    /// <summary>
    /// Base of the text editors of the query controls: the editing commands the subclass
    /// implements on its editor, and the file handling (open, save, save as) and change tracking
    /// common to all of them. The host query control (queryEditor) is told when the text changes.
    /// </summary>
    public class BaseQueryEditor : UserControl
    {
        protected DatabaseProvider provider;
        protected IApplicationService iapp;
        protected IQueryEditor queryEditor;
        protected EditorSettings editorSettings;

        /// <summary>
        /// Raised while text is set by code, so the change does not count as an edit.
        /// </summary>
        protected bool contentOpenedShield;

        /// <summary>
        /// True once a file was opened into the editor; content set by code is then ignored.
        /// </summary>
        protected bool isFileOpend;

        public string Filter { get; set; } = "All Files (*.*)|*.*";
        public string FileExtension { get; set; } = string.Empty;
        public bool ContentChanged { get; set; }
        public string CurrentFile { get; set; } = string.Empty;

        public virtual void InitEditor(Form parent, IApplicationService iapp, DatabaseProvider provider, EditorSettings editorSettings, IQueryEditor queryEditor)
        {
            this.iapp = iapp;
            this.provider = provider;
            this.editorSettings = editorSettings;
            this.queryEditor = queryEditor;
        }

        public virtual void InitLanguage(QueryEditorType editorType) { }
        public virtual string QueryText { get { return string.Empty; } }
        public virtual void SetContent(string text) { }
        public virtual void Undo() { }
        public virtual void Redo() { }
        public virtual void Cut() { }
        public virtual void Copy() { }
        public virtual void Paste() { }
        public virtual void SelectAll() { }
        public virtual void Find() { }
        public virtual void Print() { }
        public virtual void PrintPreview() { }
        public virtual void Save(string fileName) { }
        public virtual void Load(string fileName) { }

        /// <summary>
        /// The Actipro editor this control hosts, if any.
        /// </summary>
        private ActiproSoftware.SyntaxEditor.SyntaxEditor Editor
        {
            get { return FindEditor(this); }
        }

        private static ActiproSoftware.SyntaxEditor.SyntaxEditor FindEditor(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                var found = c as ActiproSoftware.SyntaxEditor.SyntaxEditor ?? FindEditor(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The selected text; empty when nothing is selected.
        /// </summary>
        public string Selection
        {
            get { return Editor != null ? Editor.SelectedView.SelectedText : string.Empty; }
        }

        public void SetFocus()
        {
            if (Editor != null)
                Editor.Focus();
            else
                Focus();
        }

        /// <summary>
        /// Searching goes through the find dialog, which finds the next match.
        /// </summary>
        public void FindNext()
        {
            Find();
        }

        /// <summary>
        /// Shortcut keys the host passes on: Ctrl+S saves, Ctrl+O opens, Ctrl+F and F3 find.
        /// </summary>
        public void KeyEventHandler(Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.S))
                DoSave(CurrentFile, string.Empty, Filter, FileExtension);
            else if (keyData == (Keys.Control | Keys.O))
                OpenFile();
            else if (keyData == (Keys.Control | Keys.F) || keyData == Keys.F3)
                Find();
        }

        public void OpenFile()
        {
            using (var dlg = new OpenFileDialog { Filter = Filter, DefaultExt = FileExtension })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                Load(dlg.FileName);
                CurrentFile = dlg.FileName;
                isFileOpend = true;
                ContentChanged = false;
            }
        }

        /// <summary>
        /// The host learns that the text was edited.
        /// </summary>
        public void DocumentChanged()
        {
            if (queryEditor != null)
                queryEditor.IsDirty = true;
        }

        /// <summary>
        /// Saves to fileName, or to the current file, or asks for a file when there is neither.
        /// </summary>
        public void DoSave(string fileName, string title, string filter, string fileExtension)
        {
            if (string.IsNullOrEmpty(fileName))
                fileName = CurrentFile;
            if (string.IsNullOrEmpty(fileName))
            {
                using (var dlg = new SaveFileDialog { Title = title, Filter = filter, DefaultExt = fileExtension })
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    fileName = dlg.FileName;
                }
            }
            Save(fileName);
            CurrentFile = fileName;
            ContentChanged = false;
            if (queryEditor != null)
                queryEditor.IsDirty = false;
        }

        public void SaveAs()
        {
            string current = CurrentFile;
            CurrentFile = string.Empty;
            DoSave(string.Empty, "Save As", Filter, FileExtension);
            if (CurrentFile.Length == 0)
                CurrentFile = current;
        }
    }
}
