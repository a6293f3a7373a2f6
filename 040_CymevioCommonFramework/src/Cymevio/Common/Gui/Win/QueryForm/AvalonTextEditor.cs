using System.Windows.Controls;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Highlighting;

namespace Cymevio.Common.Gui.Win.QueryForm
{
    /// <summary>
    /// A read-only WPF text view with syntax highlighting, used to show data as JSON, CSV or XML.
    /// </summary>
    public class AvalonTextEditor : UserControl
    {
        private readonly TextEditor editor = new TextEditor { IsReadOnly = true, ShowLineNumbers = true };

        public AvalonTextEditor()
        {
            Content = editor;
        }

        /// <summary>
        /// Highlighting for the language: C# (also used for JSON and CSV) or XML.
        /// </summary>
        public void InitEditor(Cymevio.Language.Framework.Language language)
        {
            string name = null;
            switch (language)
            {
                case Cymevio.Language.Framework.Language.Xml:
                case Cymevio.Language.Framework.Language.XML:
                    name = "XML";
                    break;
                case Cymevio.Language.Framework.Language.CSharp:
                    name = "C#";
                    break;
            }
            editor.SyntaxHighlighting = name == null ? null : HighlightingManager.Instance.GetDefinition(name);
        }

        public string TextContent
        {
            get { return editor.Text; }
            set { editor.Text = value; }
        }
    }
}
