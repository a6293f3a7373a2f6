/*
 * Hosts three AvalonEdit editors with HTML highlighting for the edit, item and search view markup
 * of an NEntityEditor. Init loads the three view strings into the editors while initShield is set,
 * so loading does not count as an edit. After that, the first text change in any editor sets
 * IsDirty and raises OnEditorChange. Saving writes all three editor texts back onto the same
 * NEntityEditor instance, raises Saving, and then reports the resulting dirty state. The New
 * button replaces only the edit view with a skeleton HTML page.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Highlighting;
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Business.Editing.Data;
using Cymevio.Framework.Services;
using ICSharpCode.AvalonEdit.Document;
using Cymevio.Common.SystemX;
using Cymevio.Common.Util;
using System.Windows.Markup;

namespace Cymevio.Business.Editing.Controls
{
    /// <summary>
    /// Interaction logic for DataEditorDesignerControl.xaml
    /// </summary>
    public partial class DataEditorDesignerControl : UserControl
    {
        public IHighlightingDefinition HighlightingDefinition { get; set; }
        /// <summary>
        /// Set by Init and written to by btnSave_Click, so Init must run before the Save button is
        /// used.
        /// </summary>
        public NEntityEditor dataEditor;

        private IMainService mainService;

        public DataEditorDesignerControl()
        {
            this.InitializeComponent();

            teEditView.ShowLineNumbers = true;
            teItemView.ShowLineNumbers = true;
            teSearchView.ShowLineNumbers = true;

            teEditView.FontSize = 14;
            teItemView.FontSize = 14;
            teSearchView.FontSize = 14;

            // The three editors share the built-in "HTML" definition, which is looked up once from
            // the manager.
            this.teEditView.SyntaxHighlighting = ICSharpCode.AvalonEdit.Highlighting.HighlightingManager.Instance.GetDefinition("HTML");
            this.teItemView.SyntaxHighlighting = teEditView.SyntaxHighlighting;
            this.teSearchView.SyntaxHighlighting = teEditView.SyntaxHighlighting;

            // One handler serves all three editors, so an edit in any of them marks the whole
            // control dirty.
            teEditView.TextChanged += new EventHandler(textEditor_TextChanged);
            teItemView.TextChanged += new EventHandler(textEditor_TextChanged);
            teSearchView.TextChanged += new EventHandler(textEditor_TextChanged);
        }
        /// <summary>
        /// Becomes true on the first edit after Init and is cleared by a save that has a Saving
        /// handler attached.
        /// </summary>
        public bool IsDirty = false;
        void textEditor_TextChanged(object sender, EventArgs e)
        {
            // Assigning Text in Init also fires TextChanged, and this guard keeps those
            // assignments from marking the control dirty.
            if (initShield)
                return;

            // Only the clean-to-dirty transition raises OnEditorChange, so listeners get one
            // notification per editing session, not one per keystroke.
            if (!IsDirty)
            {
                this.IsDirty = true;

                if (OnEditorChange != null)
                {
                    this.OnEditorChange(this, this.IsDirty);    
                }
            }
        }
        public delegate void EditorChangeEventHandler(object sender, bool isDirty);
        public event EditorChangeEventHandler OnEditorChange;

        public delegate void ChartSavingObjectEventHandler(object sender, SaveEventSource e);
        public event ChartSavingObjectEventHandler Saving;

        public void Init(IMainService mainService, DatabaseProvider provider, DbTable dbo, DataTable dt, NEntityEditor dataEditor)
        {
            this.mainService = mainService;
            this.dataEditor = dataEditor;

            // The guard is raised only around the three assignments, so later edits are tracked
            // normally.
            initShield = true;
            teEditView.Text = dataEditor.EditView;
            teItemView.Text = dataEditor.ItemView;
            teSearchView.Text = dataEditor.SearchView;
            initShield = false;
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // The editor texts are copied onto the shared NEntityEditor before Saving fires, so
            // handlers see the current markup.
            this.dataEditor.EditView = this.teEditView.Text;
            this.dataEditor.ItemView = this.teItemView.Text;
            this.dataEditor.SearchView = this.teSearchView.Text;

            if (this.Saving != null)
            {
                Saving(this, SaveEventSource.Save);

                // The flag is reset only when at least one Saving handler is attached.
                // OnEditorChange below is raised either way, so with no handler it reports true.
                this.IsDirty = false;
            }
            if (OnEditorChange != null)
            {
                this.OnEditorChange(this, this.IsDirty);
            }

        }

        private void btnViewBrowser_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation is asked only when the edit view already has text; an empty editor is
            // filled at once.
            if (this.teEditView.Text != String.Empty)
            {
                if (MessageBox.Show("Do you really want to create new content?", "Question",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }
            }
            StringBuilder newText = new StringBuilder();
            newText.AppendLine("<!doctype html>");
            newText.AppendLine("<html>");
            newText.AppendLine("<head>");
            newText.AppendLine("<title>Page Title</title>");
            newText.AppendLine("</head>");
            newText.AppendLine("<body>");

            newText.AppendLine("<h1>This is a Heading</h1>");
            newText.AppendLine("<p>This is a paragraph.</p>");

            newText.AppendLine("</body>");
            newText.AppendLine("</html> ");

            // This assignment passes through TextChanged with the guard off, so inserting the
            // template marks the control dirty. The item and search views are left unchanged.
            this.teEditView.Text = newText.ToString();
        }
        private bool initShield = false;
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.tabEditor.IsSelected)
            {

            }
        }
    }
}
