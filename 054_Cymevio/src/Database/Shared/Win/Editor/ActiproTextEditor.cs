/*
 * Wraps an Actipro SyntaxEditor as a query editor control that can switch between SQL, JSON, C#,
 * VB.NET and F# highlighting, and feeds NQuery-based IntelliSense from the connected database
 * provider's schema. Callers first hand over the host services with InitEditor, then pick a
 * language with InitLanguage, and may later swap the provider with OnConnection or rebuild
 * completion with RefreshIntelliSense. Nearly every menu item, shortcut and base-class command
 * goes through ExecuteAppAction, which maps one AppAction value onto one SyntaxEditor call. That
 * single switch therefore holds the behaviour for undo, clipboard, bookmarks, outlining, printing,
 * splits and search. Editor events add smart tags after a paste, activate dropped snippet files,
 * apply brace-based smart indent and build C# member lists by reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using NQuery;
using NQuery.UI;

using Cymevio.Framework.Services;

using Cymevio.Common.Framework.Services;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.WinUICore;
using Cymevio.Common.Utility;
using Cymevio.Common.Windows;
using Cymevio.Database.Provider;
using Cymevio.Language.Framework;
using Cymevio.Common.Framework.Settings;

namespace Cymevio.Database.Shared.Win.Editor
{
    using Language = Cymevio.Language.Framework.Language;
    using Query = NQuery.Query;

    public partial class ActiproTextEditor : BaseQueryEditor
    {
        /// <summary>
        /// Stays None until InitLanguage runs. RefreshIntelliSense, EnableSQLIntelliSense and
        /// OnConnection all branch on it, so before that call no IntelliSense is built and the
        /// explain item stays hidden.
        /// </summary>
        private QueryEditorType editorType = QueryEditorType.None;
        /// <summary>
        /// A single options object is handed to the find/replace form when it is first created, so
        /// the search text and flags carry over each time the form is shown again.
        /// </summary>
        private FindReplaceOptions findReplaceOptions = new FindReplaceOptions();
        /// <summary>
        /// Supplies the XML language definitions that LoadLanguageDefinition looks up by the name
        /// of a Language enum value.
        /// </summary>
        private LanguageResourceManager langResManager = new LanguageResourceManager();
        /// <summary>
        /// Created lazily by InitDotNetLanguage and then installed as the document's LanguageData.
        /// Dispose prunes its cache and disposes it, and it deletes the temporary cache folder only
        /// when this field is non-null.
        /// </summary>
        private ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom.DotNetProjectResolver dotNetProjectResolver;
        /// <summary>
        /// Folder under the system temp path, named after the tick count at the moment the resolver
        /// was created. Dispose deletes each file in it and then the folder itself, and swallows
        /// any error so that cleanup cannot interrupt disposal.
        /// </summary>
        private string tempCachePath;
        /// <summary>
        /// Replaced with a fresh integration each time InitSQLIntelliSense runs.
        /// EnableSQLIntelliSense writes its popup flags, so this field must be built first, or that
        /// call fails on null.
        /// </summary>
        private ActiproSQLIntegration actiproLink;
        /// <summary>
        /// JSON counterpart of actiproLink. Each InitJSONIntelliSense call rebuilds it, and
        /// EnableJSONIntelliSense switches its popups.
        /// </summary>
        private ActiproJSONIntegration jsonActiproLink;
        /// <summary>
        /// Created on the first find request and kept for the control's lifetime, so the same form
        /// and its single StatusChanged subscription are reused.
        /// </summary>
        private FindReplaceForm findReplaceForm;
        /// <summary>
        /// Remembers whether the previous LoadLanguageDefinition call chose Language.None, so
        /// switching back to a real language can turn automatic outlining on again.
        /// </summary>
        private bool lastLanguageWasPlainText;
        /// <summary>
        /// Holds the auto case correction setting from before a VB.NET language was loaded, because
        /// loading VB.NET forces that setting on. The setting is restored when the next language
        /// replaces VB.NET.
        /// </summary>
        private bool lastLanguageUsedAutoCaseCorrection;
        private CodeSnippetFolder cSharpCodeSnippetFolder;
        private CodeSnippetFolder vbCodeSnippetFolder;

        public ActiproTextEditor()
        {
            // Only builds the controls from InitializeComponent. No language, provider or
            // IntelliSense exists until InitEditor and InitLanguage have been called.
            InitializeComponent();
        }

        /// <summary>
        /// Must run before InitLanguage. InitLanguage reads provider for the explain-plan check,
        /// and the IntelliSense setup it starts calls iapp to check the trial state, so a null iapp
        /// at that point would fail. queryEditor is also needed later by F5, Execute Selected and
        /// the script menu items.
        /// </summary>
        public override void InitEditor(Form parent, IApplicationService iapp, DatabaseProvider provider, EditorSettings editorSettings,IQueryEditor queryEditor)
        {
            this.queryEditor = queryEditor;
            this.provider = provider;
            this.editorSettings = editorSettings;

            // The explain item starts hidden. Only the SQL branch of InitLanguage or OnConnection
            // can show it again.
            btnExplainSelected.Visible = false;

            this.iapp = iapp;
        }

        /// <summary>
        /// Loads the highlighting definition for the chosen editor type. Only SQL and JSON also
        /// build IntelliSense, and both pass false as the refresh flag, which reaches the
        /// provider's GetDataSet unchanged. Any other value leaves the current language in place.
        /// </summary>
        public override void InitLanguage(QueryEditorType editorType)
        {
            this.editorType = editorType;
            
            if (editorType == QueryEditorType.JSON)
            {
                LoadLanguageDefinition(Language.JSON);
                InitJSONIntelliSense(false);
            }
            else if(editorType== QueryEditorType.SQL)
            {
                LoadLanguageDefinition(Language.SQL);
                // Explain Selected appears only when a provider is present and reports that it
                // supports explain plans.
                btnExplainSelected.Visible = provider != null && provider.SupportExplainPlan;
                InitSQLIntelliSense(false);
            }
            else if(editorType== QueryEditorType.CSHARP)
            {
                // C#, VB.NET and F# get highlighting only here; no provider-based IntelliSense is
                // built for them.
                LoadLanguageDefinition(Language.CSHARP);
            }
            else if (editorType == QueryEditorType.VBNET)
            {
                LoadLanguageDefinition(Language.VBNET);
            }
            else if (editorType == QueryEditorType.FSHARP)
            {
                LoadLanguageDefinition(Language.FSHARP);
            }
        }

        /// <summary>
        /// Swaps in a new provider, or null on disconnect, and updates the context menu to match.
        /// Execution needs any provider, while explain needs an SQL editor whose provider supports
        /// explain plans. The IntelliSense data context is not rebuilt here; RefreshIntelliSense
        /// does that.
        /// </summary>
        public void OnConnection(DatabaseProvider provider)
        {
            this.provider = provider;

            // Execute Selected is greyed out whenever no provider is connected.
            btnExecuteSelected.Enabled = provider != null;

            if (provider != null && editorType == QueryEditorType.SQL)
                btnExplainSelected.Visible = provider.SupportExplainPlan;
            else
                btnExplainSelected.Visible = false;
        }

        /// <summary>
        /// Idempotent. The resolver, its cache folder and the mscorlib reference are set up once,
        /// on the first call from AddDotNetAssembly or AddExternalReferences; later calls return at
        /// the null check.
        /// </summary>
        private void InitDotNetLanguage()
        {
            if (dotNetProjectResolver != null) return;

            this.dotNetProjectResolver = new ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom.DotNetProjectResolver();

            // Each control gets its own cache folder, for example the temp folder combined with
            // the decimal text of DateTime.Now.Ticks. Dispose deletes this folder again.
            tempCachePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), DateTime.Now.Ticks.ToString());
            dotNetProjectResolver.CachePath = tempCachePath;

            // Add references
            dotNetProjectResolver.AddExternalReferenceForMSCorLib();

            // The resolver is installed as the document's LanguageData, which is how the .NET
            // language addons reach the referenced assemblies.
            editor.Document.LanguageData = dotNetProjectResolver;
        }

        /// <summary>
        /// Creates the resolver first in every case, then silently skips a null, empty or
        /// nonexistent path.
        /// </summary>
        public void AddDotNetAssembly(string assPath)
        {
            InitDotNetLanguage();
            
            if (!string.IsNullOrEmpty(assPath) && File.Exists(assPath))
                dotNetProjectResolver.AddExternalReference(assPath);
        }

        /// <summary>
        /// Unlike AddDotNetAssembly, these paths are not checked for existence. The array itself
        /// must not be null, because foreach reads it.
        /// </summary>
        public void AddExternalReferences(string[] assFiles)
        {
            InitDotNetLanguage();

            foreach (string file in assFiles)
            {
                dotNetProjectResolver.AddExternalReference(file);
            }
        }

        /// <summary>
        /// Replaces the document's header and footer text together and then reparses the document,
        /// so parsing reflects the new surrounding text straight away.
        /// </summary>
        public void SetHeaderFooterCode(string header,string footer)
        {
            this.editor.Document.HeaderText = header;
            this.editor.Document.FooterText = footer;
            this.editor.Document.Reparse();
        }

        /// <summary>
        /// Rebuilds IntelliSense with the refresh flag false. The context menu's Refresh
        /// IntelliSense item calls the overload with true instead.
        /// </summary>
        public void RefreshIntelliSense()
        {
            RefreshIntelliSense(false);
        }

        /// <summary>
        /// Does nothing without a provider. Otherwise it shows a wait cursor for the duration of
        /// the work and rebuilds the SQL or JSON integration that matches editorType. Other editor
        /// types are left untouched, and refresh is passed on to the provider's GetDataSet.
        /// </summary>
        public void RefreshIntelliSense(bool refresh)
        {
            if (provider == null) return;

            using (WaitCursor wc = new WaitCursor())
            {
                if (editorType == QueryEditorType.SQL)
                    InitSQLIntelliSense(refresh);
                else if (editorType == QueryEditorType.JSON)
                    InitJSONIntelliSense(refresh);
            }
        }

        /// <summary>
        /// Builds a new NQuery integration bound to this editor. An NQuery Query, whose DataContext
        /// holds the tables and relations of the provider's DataSet, becomes the integration's
        /// Evaluatable, and that query is what completion draws its names from.
        /// </summary>
        public void InitSQLIntelliSense(bool refresh)
        {
            if (provider==null) return;

            // A new integration object replaces the previous one on every call, so switches set
            // through EnableSQLIntelliSense on the old object are not copied over.
            actiproLink = new ActiproSQLIntegration();
            actiproLink.SyntaxEditor = editor;

            // Create Query to use for IntelliSense
            Query query = new Query();

            // Create DataContext for the query
            DataContext context = new DataContext();

            // When the trial has expired, the context stays empty, the auto popups are switched
            // off, and the Refresh IntelliSense item and its separator are hidden. This branch
            // must come after actiproLink is assigned, because EnableSQLIntelliSense writes to it.
            if (!iapp.TrialExpired()) // onemli 
            {
                // refresh is passed straight to the provider, so the initial load (false) and the
                // Refresh IntelliSense menu item (true) differ only in this flag.
                DataSet ds = provider.GetDataSet(refresh);
                context.AddTablesAndRelations(ds);
            }
            else
            {
                EnableSQLIntelliSense(false);
                refreshIntelliSenseToolStripMenuItem.Visible = false;
                toolStripSeparator9.Visible = false;
            }

            // The DataContext is attached before the query becomes the Evaluatable, so the
            // integration never receives a query without its data.
            query.DataContext = context;

            // Set DataContext providing IntelliSense information to the NQuery integration
            actiproLink.Evaluatable = query;
        }

        /// <summary>
        /// Mirrors InitSQLIntelliSense for the JSON integration: the same trial check, the same
        /// schema source from the provider, and the same hiding of the refresh item after the trial
        /// has expired.
        /// </summary>
        public void InitJSONIntelliSense(bool refresh)
        {
            if (provider == null) return;

            jsonActiproLink = new ActiproJSONIntegration();
            jsonActiproLink.SyntaxEditor = editor;

            // Create Query to use for IntelliSense
            Query query = new Query();

            // Create DataContext for the query
            DataContext context = new DataContext();

            if (!iapp.TrialExpired()) // onemli 
            {
                DataSet ds = provider.GetDataSet(refresh);
                context.AddTablesAndRelations(ds);
            }
            else
            {
                EnableJSONIntelliSense(false);
                refreshIntelliSenseToolStripMenuItem.Visible = false;
                toolStripSeparator9.Visible = false;
            }
            query.DataContext = context;

            // Set DataContext providing IntelliSense information to the NQuery integration
            jsonActiproLink.Evaluatable = query;
        }

        /// <summary>
        /// For a JSON editor, the call rebuilds the JSON integration with refresh true and returns
        /// without reading enable. For any other type, it sets the four auto-popup and auto-replace
        /// switches of the SQL integration to the same value, so actiproLink must already exist.
        /// </summary>
        public void EnableSQLIntelliSense(bool enable)
        {
            if (editorType == QueryEditorType.JSON)
            {
                InitJSONIntelliSense(true);
                return;
            }

            actiproLink.EnableAutoPopupAfterCharacter = enable;
            actiproLink.EnableAutoPopupAfterDot = enable;
            actiproLink.EnableAutoReplace = enable;
            actiproLink.EnableAutoPopupAfterParenthesis = enable;
        }

        /// <summary>
        /// Sets the four auto-popup and auto-replace switches together. jsonActiproLink must have
        /// been created by InitJSONIntelliSense first.
        /// </summary>
        public void EnableJSONIntelliSense(bool enable)
        {
            jsonActiproLink.EnableAutoPopupAfterCharacter = enable;
            jsonActiproLink.EnableAutoPopupAfterDot = enable;
            jsonActiproLink.EnableAutoReplace = enable;
            jsonActiproLink.EnableAutoPopupAfterParenthesis = enable;
        }

        public void ScrollTo(int line,int column)
        {
            //Scroll to error line
            this.editor.SelectedView.GoToLine(line - 1);
            this.editor.Focus();
        }

        #region PublicProperties

        /// <summary>
        /// Setting an empty string leaves the current text in place instead of clearing it. A null
        /// value is not accepted, because its Length is read.
        /// </summary>
        public string Content
        {
            get { return editor.Text; }
            set
            {
                if (value.Length > 0)
                    editor.Text = value;
            }
        }
        /// <summary>
        /// Returns the whole document text even when only part of it is selected. Execute Selected
        /// uses SelectedText instead.
        /// </summary>
        public override string QueryText
        {
            get { return editor.Text; }
        }

        /// <summary>
        /// Text of the active view's selection; it is empty when nothing is selected.
        /// </summary>
        public string SelectedText
        {
            get { return editor.SelectedView.SelectedText; }
        }

        /// <summary>
        /// The text is inserted at the start offset of the current selection, not at the end of the
        /// document. With the caret at offset 40 and no selection, the text lands at offset 40.
        /// </summary>
        public void AppendText(string text)
        {
            int startOffset = editor.SelectedView.Selection.StartOffset;
            editor.Document.InsertText(ActiproSoftware.SyntaxEditor.DocumentModificationType.General, startOffset, text);
        }

        #endregion //PublicProperties

        /// <summary>
        /// Undo, Redo, Paste, Copy, Cut, PrintPreview, Print and Find all route through
        /// ExecuteAppAction, so the base-class commands and the context menu share one behaviour.
        /// </summary>
        public override void Redo()
        {
            ExecuteAppAction(AppAction.EditRedo);
        }

        public override void Undo()
        {
            ExecuteAppAction(AppAction.EditUndo);
        }

        /// <summary>
        /// Ignored once a file has been opened, or when text is empty. contentOpenedShield is
        /// raised around the assignment, so editor_DocumentTextChanged skips DocumentChanged and
        /// ContentChanged, and the supplied content does not count as a user edit. The flag must be
        /// lowered afterwards, or later typing would go unnoticed.
        /// </summary>
        public override void SetContent(string text)
        {
            if (!isFileOpend && text.Length> 0)
            {
                contentOpenedShield = true;
                editor.Text = text;
                contentOpenedShield = false;
            }
        }

        public override void Paste()
        {
            ExecuteAppAction(AppAction.EditPaste);
        }

        public override void Copy()
        {
            ExecuteAppAction(AppAction.EditCopy);
        }

        public override void Cut()
        {
            ExecuteAppAction(AppAction.EditCut);
        }

        public override void SelectAll()
        {
        }

        public override void PrintPreview()
        {
            ExecuteAppAction(AppAction.FilePrintPreview);
        }

        public override void Print()
        {
            ExecuteAppAction(AppAction.FilePrint);
        }

        public override void Find()
        {
            ExecuteAppAction(AppAction.SearchFindReplace);
        }

        private void documentOutlineEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDocumentOutline();
        }

        private void documentOutlineTreeView_DoubleClick(object sender, EventArgs e)
        {
        }

        private void editCapitalizeMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCapitalize);
        }

        private void editClearBookmarksMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditClearBookmarks);
        }

        private void editCommentSelectionMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCommentSelection);
        }

        private void editConvertSpacesToTabsMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditConvertSpacesToTabs);
        }

        private void editConvertTabsToSpacesMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditConvertTabsToSpaces);
        }

        private void editCopyAndAppendMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCopyAndAppend);
        }

        private void editCopyMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCopy);
        }

        private void editCutAndAppendMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCutAndAppend);
        }

        private void editCutMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditCut);
        }

        private void editDeleteBlankLinesMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDeleteBlankLines);
        }

        private void editDeleteHorizontalWhitespaceMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDeleteHorizontalWhitespace);
        }

        private void editDeleteLineMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDeleteLine);
        }

        private void editDeleteMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDelete);
        }

        private void editDuplicateLineMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditDuplicateLine);
        }

        private void editEnableBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditEnableBookmark);
        }

        /// <summary>
        /// Flips the current-line highlight directly on the control rather than through
        /// ExecuteAppAction.
        /// </summary>
        private void editHighlightCurrentLineMenuItem_Click(object sender, EventArgs e)
        {
            editor.CurrentLineHighlightingVisible = !editor.CurrentLineHighlightingVisible;
        }

        /// <summary>
        /// Short-circuit: the insert-snippet popup is only tried when the language at the caret
        /// supports snippets. The message box appears when that support is missing or when the
        /// popup reports that it was not shown.
        /// </summary>
        private void editInsertCodeSnippetMenuItem_Click(object sender, EventArgs e)
        {
            if ((editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptCodeSnippetsSupported) && (editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptInsertSnippetPopup(editor, "Insert Snippet:", ActiproSoftware.SyntaxEditor.CodeSnippetTypes.Expansion)))
                return;

            MessageBox.Show(this, "There are no snippets currently loaded for the current language.", "Insert Snippet", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void editInsertFileAsTextMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditInsertFile);
        }

        private void editMakeLowercaseMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditMakeLowercase);
        }

        private void editMakeUppercaseMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditMakeUppercase);
        }

        /// <summary>
        /// Flips the line-modification marks that InitializeComponent turns on for the initial
        /// document.
        /// </summary>
        private void editMarkLineModificationsMenuItem_Click(object sender, EventArgs e)
        {
            editor.Document.LineModificationMarkingEnabled = !editor.Document.LineModificationMarkingEnabled;
        }

        private void editMenuItem_Popup(object sender, EventArgs e)
        {
        }

        private void editNextBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditNextBookmark);
        }

        private void editOutdentMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditOutdent);
        }

        private void editPasteMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPaste);
        }

        private void editPreviousBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditPreviousBookmark);
        }


        private void editRedoMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditRedo);
        }

        private void editShowColumnGuideMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void editTabifySelectedLinesMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditTabifySelectedLines);
        }

        private void editToggleBookmarkMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditToggleBookmark);
        }

        private void editToggleCaseMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditToggleCase);
        }

        private void editTransposeCharactersMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditTransposeCharacters);
        }

        private void editTransposeLinesMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditTransposeLines);
        }

        private void editTransposeWordsMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditTransposeWords);
        }

        private void editTrimTrailingWhitespaceMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditTrimTrailingWhitespace);
        }

        private void editUncommentSelectionMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditUncommentSelection);
        }

        private void editUndoMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditUndo);
        }

        private void editUntabifySelectedLinesMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.EditUntabifySelectedLines);
        }

        private void errorsListView_DoubleClick(object sender, EventArgs e)
        {
        }

        private void fileAutoLoadLanguageExampleTextMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void fileNewMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FileNew);
        }

        private void fileOpenMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FileOpen);
        }

        private void filePageSetupMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FilePageSetup);
        }

        private void filePrintMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FilePrint);
        }

        private void filePrintPreviewMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FilePrintPreview);
        }

        /// <summary>
        /// Save goes through the base class's DoSave with this editor's Filter and FileExtension,
        /// not through AppAction.FileSave.
        /// </summary>
        private void fileSaveMenuItem_Click(object sender, EventArgs e)
        {
            DoSave("", String.Empty, Filter, FileExtension);
        }

        private void fileSaveAsHtmlMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FileSaveAsHtml);
        }

        private void fileSaveAsRtfMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.FileSaveAsRtf);
        }

        /// <summary>
        /// Turns find/replace status changes into status text and passes it to SetStatusMessage.
        /// For example, replacing a with b produces: Replace: "a", with: "b".
        /// </summary>
        private void findReplaceForm_StatusChanged(object sender, FindReplaceStatusChangeEventArgs e)
        {
            switch (e.ChangeType)
            {
                case FindReplaceStatusChangeType.Find:
                    SetStatusMessage("Find: \"" + e.Options.FindText + "\"");
                    break;
                case FindReplaceStatusChangeType.PastDocumentEnd:
                    SetStatusMessage("Past the end of the document");
                    break;
                case FindReplaceStatusChangeType.Ready:
                    SetStatusMessage("Ready");
                    break;
                case FindReplaceStatusChangeType.Replace:
                    SetStatusMessage("Replace: \"" + e.Options.FindText + "\", with: \"" + e.Options.ReplaceText + "\"");
                    break;
            }
        }

        private void helpAboutMenuItem_Click(object sender, EventArgs e)
        {
            editor.ShowAboutForm();
        }

        private void languageDynamicallyCreateMenuItem_Click(object sender, EventArgs e)
        {
            DynamicallyCreateLanguageDefinition();
        }

        /// <summary>
        /// Forces a full reparse of the document on demand.
        /// </summary>
        private void languageReparseDocumentMenuItem_Click(object sender, EventArgs e)
        {
            editor.Document.Reparse();
        }

        private void languageSaveToEncryptedXmlMenuItem_Click(object sender, EventArgs e)
        {
            SaveEncryptedXmlLanguageDefinition();
        }

        private void outliningHideSelectionMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningHideSelection);
        }

        private void outliningMenuItem_Popup(object sender, EventArgs e)
        {
        }

        private void outliningStartAutomaticOutliningMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningStartAutomaticOutlining);
        }

        private void outliningStopHidingCurrentMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningStopHidingCurrent);
        }

        private void outliningStopOutliningMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningStopOutlining);
        }

        private void outliningToggleAllOutliningMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningToggleAllOutlining);
        }

        private void outliningToggleOutliningExpansionMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningToggleOutliningExpansion);
        }

        private void searchFindMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.SearchFindReplace);
        }

        private void searchGoToLineMenuItem_Click(object sender, EventArgs e)
        {
            // The go-to-line dialog is modal and owned by this control.
            new GoToLineForm(editor).ShowDialog(this);
        }

        private void searchIncrementalSearchMenuItem_Click(object sender, EventArgs e)
        {
            // false searches downward; the reverse handler below passes true to search upward.
            editor.SelectedView.FindReplace.IncrementalSearch.PerformSearch(false);
        }

        private void searchReverseIncrementalSearchMenuItem_Click(object sender, EventArgs e)
        {
            editor.SelectedView.FindReplace.IncrementalSearch.PerformSearch(true);
        }

        /// <summary>
        /// Click target of the Undo the Paste Operation entry built in
        /// editor_IntelliPromptSmartTagClicked. It undoes one step of the document history only
        /// when the clicked item's text begins with Undo.
        /// </summary>
        private void smartTagContextMenuItem_Click(object sender, EventArgs e)
        {
            // sender is cast directly, so this handler may only be attached to OwnerDrawMenuItem
            // instances.
            OwnerDrawMenuItem item = (OwnerDrawMenuItem)sender;
            if (item.Text.StartsWith("Undo"))
                editor.Document.UndoRedo.Undo();
        }

        private void syntaxEditorPropertiesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Each button's Tag must hold the exact name of an AppAction value, such as EditCopy.
            // Enum.Parse is called case-sensitively here and throws for any other text.
            AppAction action = (AppAction)Enum.Parse(typeof(AppAction), e.Button.Tag.ToString());
            ExecuteAppAction(action);
        }

        private void toolsMacrosCancelMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsMacrosCancel);
        }

        private void toolsMacrosPauseMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsMacrosPause);
        }

        private void toolsMacrosRecordMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsMacrosRecord);
        }

        private void toolsMacrosRunMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsMacrosRun);
        }

        private void toolsHighlightingStyleEditorMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsHighlightingStyleEditor);
        }

        private void toolsSpellCheckMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsSpellCheck);
        }

        private void toolsTextStatisticsMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.ToolsTextStatistics);
        }

        private void undoNamesMenuItem_Popup(object sender, EventArgs e)
        {
        }

        private void undoName1MenuItem_Click(object sender, EventArgs e)
        {
        }

        private void undoName2MenuItem_Click(object sender, EventArgs e)
        {
        }

        private void undoName3MenuItem_Click(object sender, EventArgs e)
        {
        }

        private void undoName4MenuItem_Click(object sender, EventArgs e)
        {
        }

        private void undoName5MenuItem_Click(object sender, EventArgs e)
        {
        }

        private void windowMenuItem_Popup(object sender, EventArgs e)
        {
        }

        private void windowNoSplitsMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.WindowNoSplits);
        }

        private void windowSplitFourWayMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.WindowSplitFourWay);
        }

        private void windowSplitHorizontallyMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.WindowSplitHorizontally);
        }

        private void windowSplitVerticallyMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.WindowSplitVertically);
        }

        private void editor_AutoReplacePerformed(object sender, AutoReplaceEventArgs e)
        {
            WriteLine("AutoReplacePerformed: " + e.ToString());
        }

        private void editor_CodeSnippetActivating(object sender, CodeSnippetEventArgs e)
        {
            WriteLine("CodeSnippetActivating: " + e.ToString());
        }

        private void editor_CodeSnippetDeactivated(object sender, CodeSnippetEventArgs e)
        {
            WriteLine("CodeSnippetDeactivated: " + e.ToString());
        }

        private void editor_CodeSnippetFieldActivated(object sender, CodeSnippetFieldEventArgs e)
        {
            WriteLine("CodeSnippetFieldActivated: " + e.ToString());
        }

        private void editor_CodeSnippetFieldDeactivating(object sender, CodeSnippetFieldEventArgs e)
        {
            WriteLine("CodeSnippetFieldDeactivating: " + e.ToString());
        }

        private void editor_CodeSnippetFieldModified(object sender, CodeSnippetFieldEventArgs e)
        {
            WriteLine("CodeSnippetFieldModified: " + e.ToString());
        }

        private void editor_ContextMenuRequested(object sender, ContextMenuRequestEventArgs e)
        {
            WriteLine("ContextMenuRequested: " + e.MenuLocation.ToString());
        }

        private void editor_CutCopyDrag(object sender, CutCopyDragEventArgs e)
        {
        }

        private void editor_DocumentIndicatorAdded(object sender, IndicatorEventArgs e)
        {
        }

        private void editor_DocumentIndicatorRemoved(object sender, IndicatorEventArgs e)
        {
        }

        private void editor_DocumentIndicatorResized(object sender, IndicatorEventArgs e)
        {
        }

        private void editor_DocumentModifiedChanged(object sender, EventArgs e)
        {
            WriteLine("DocumentModifiedChanged: Modified=" + editor.Document.Modified);
        }

        /// <summary>
        /// Edits made while contentOpenedShield is raised by SetContent are ignored. Every other
        /// text change notifies the base class and marks the content as changed.
        /// </summary>
        private void editor_DocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
            if (contentOpenedShield) return;

            DocumentChanged();
            ContentChanged = true;
        }

        private void editor_DocumentUndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs e)
        {
            // The menu items are refreshed only when the can-undo or can-redo state has flipped,
            // so ordinary typing does not touch them.
            if (e.EnabledStatesChanged)
            {
                editUndoMenuItem.Enabled = editor.Document.UndoRedo.CanUndo;
                editRedoMenuItem.Enabled = editor.Document.UndoRedo.CanRedo;
            }
        }

        /// <summary>
        /// Builds the status text for incremental search. An empty search string counts as a hit,
        /// so the not-found suffix appears only for a non-empty string with zero results. Searching
        /// upward for sel with no match gives: Reverse Incremental Search: sel (not found).
        /// </summary>
        private void editor_IncrementalSearch(object sender, IncrementalSearchEventArgs e)
        {
            switch (e.EventType)
            {
                case IncrementalSearchEventType.Activated:
                case IncrementalSearchEventType.Search:
                    string message;
                    if ((editor.SelectedView.FindReplace.IncrementalSearch.FindText.Length == 0) || (e.ResultSet.Count > 0))
                    {
                        message = "Incremental Search: " + editor.SelectedView.FindReplace.IncrementalSearch.FindText;
                        if (editor.SelectedView.FindReplace.IncrementalSearch.SearchUp)
                            message = "Reverse " + message;
                        SetStatusMessage(message);
                    }
                    else
                    {
                        message = "Incremental Search: " + editor.SelectedView.FindReplace.IncrementalSearch.FindText + " (not found)";
                        if (editor.SelectedView.FindReplace.IncrementalSearch.SearchUp)
                            message = "Reverse " + message;
                        SetStatusMessage(message);
                    }
                    break;

                case IncrementalSearchEventType.Deactivated:
                    // Leaving incremental search resets the status text to Ready.
                    SetStatusMessage("Ready");
                    break;
            }
        }

        private void editor_IntelliPromptMemberListClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (e.Cancel)
                WriteLine("IntelliPromptMemberListClosing: (Cancelled)");
            else if (editor.IntelliPrompt.MemberList.SelectedItem == null)
                WriteLine("IntelliPromptMemberListClosing: (None)");
            else
                WriteLine("IntelliPromptMemberListClosing: Perform auto-complete for " + editor.IntelliPrompt.MemberList.SelectedItem.Text);
        }

        private void editor_IntelliPromptMemberListSelectedItemChanged(object sender, EventArgs e)
        {
            if (editor.IntelliPrompt.MemberList.SelectedItem != null)
                WriteLine("IntelliPromptMemberListSelectedItemChanged: " + editor.IntelliPrompt.MemberList.SelectedItem.Text);
            else
                WriteLine("IntelliPromptMemberListSelectedItemChanged: (None)");
        }

        private void editor_IntelliPromptSmartTagClicked(object sender, EventArgs e)
        {
            // Only the smart tag with key Paste, which editor_PasteDragDrop adds, opens a menu.
            // Any other key just falls through to hiding the tag.
            switch (editor.IntelliPrompt.SmartTag.ActiveSmartTag.Key)
            {
                case "Paste":
                    // Show menu items
                    OwnerDrawContextMenu menu = new OwnerDrawContextMenu();
                    // The menu borrows the control's imageList, so the undo entry can use image
                    // index 9 from it.
                    menu.ImageList = imageList;
                    // The undo entry shows Ctrl+Z as its shortcut, carries the active smart tag,
                    // and sends its click to smartTagContextMenuItem_Click. The Cancel entry has
                    // no handler.
                    menu.MenuItems.Add(new OwnerDrawMenuItem("Undo the Paste Operation", 9, new EventHandler(this.smartTagContextMenuItem_Click), Shortcut.CtrlZ, editor.IntelliPrompt.SmartTag.ActiveSmartTag));
                    menu.MenuItems.Add(new OwnerDrawMenuItem("-"));
                    menu.MenuItems.Add(new OwnerDrawMenuItem("Cancel"));
                    // The menu is anchored at the smart tag's bottom-left corner, converted into
                    // editor client coordinates.
                    menu.Show(editor, editor.PointToClient(new Point(editor.IntelliPrompt.SmartTag.Bounds.Left, editor.IntelliPrompt.SmartTag.Bounds.Bottom)));
                    break;
            }

            // Hide the smart tag since it has been clicked
            editor.IntelliPrompt.SmartTag.Hide();
        }

        private void editor_KeyTyped(object sender, KeyTypedEventArgs kea)
        {
            // F5 typed in the editor runs the whole query through the host query editor supplied
            // by InitEditor.
            if (kea.KeyData == System.Windows.Forms.Keys.F5)
            {
                this.queryEditor.ExecuteQuery();
            }
        }

        /// <summary>
        /// On an opening parenthesis in a C# dynamic language, the ten characters before the caret
        /// are compared with Invalidate, a word of exactly ten characters. With the caret at offset
        /// 50, the substring 40 to 49 is checked, and the parameter tip with two fixed overloads is
        /// shown at offset 40, the start of the word.
        /// </summary>
        private void editor_KeyTyping(object sender, KeyTypingEventArgs e)
        {
            // Display method parameter information
            if (e.KeyChar == '(')
            {
                int currentOffset = editor.SelectedView.Selection.EndOffset;

                TextStream textStream = editor.Document.GetTextStream(currentOffset);
                // The language is read from the token at the caret offset, which can differ from
                // the document's root language where languages are nested.
                SyntaxLanguage language = textStream.Token.Language;
                if (language is ActiproSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage)
                {
                    if (language.Key == "C#")
                    {
                        // Guards GetSubstring, because with fewer than ten characters before the
                        // caret the start offset would be negative.
                        if (currentOffset >= 10)
                        {
                            if (editor.Document.GetSubstring(currentOffset - 10, 10) == "Invalidate")
                            {
                                editor.IntelliPrompt.ParameterInfo.Info.Clear();
                                editor.IntelliPrompt.ParameterInfo.Info.Add("void <b>Control.Invalidate</b>()<br/>Invalidates the entire surface of the control and causes the control to be redrawn.");
                                editor.IntelliPrompt.ParameterInfo.Info.Add("void Control.Invalidate(<b>System.Drawing.Rectangle rc</b>, bool invalidateChildren)<br/><b>rc:</b> A System.Drawing.Rectangle object that represents the region to invalidate.");
                                editor.IntelliPrompt.ParameterInfo.Show(currentOffset - 10);
                            }
                        }
                    }
                }
            }
        }

        private void editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Runs the whole query when the typed character code is 5, a second execution path
            // alongside F5 in editor_KeyTyped.
            int i = e.KeyChar;
            if (i == 5)
            {
                this.queryEditor.ExecuteQuery();
            }
        }

        private void editor_MacroRecordingStateChanged(object sender, EventArgs e)
        {
        }

        private void editor_OverwriteModeChanged(object sender, EventArgs e)
        {
            WriteLine("OverwriteModeChanged: " + (editor.OverwriteMode ? "Overwrite" : "Insert") + " mode");
        }

        /// <summary>
        /// Handles both pastes and drops. For a file drop only the first file counts: a .snippet
        /// file that is dropped, not pasted, activates its first snippet at the drop point, while
        /// any other file inserts its path as text. After a completed paste with the caret past
        /// offset 0, a Paste smart tag covers the pasted range.
        /// </summary>
        private void editor_PasteDragDrop(object sender, PasteDragDropEventArgs e)
        {
            if (e.Text == null)
                WriteLine("PasteDragDrop: " + e.Source.ToString());

            if (e.DataObject.GetDataPresent(DataFormats.FileDrop))
            {
                object dragData = e.DataObject.GetData(DataFormats.FileDrop);
                if ((dragData is string[]) && (((string[])dragData).Length > 0))
                {
                    string fileName = ((string[])dragData)[0];
                    if ((e.Source == PasteDragDropSource.DragDrop) && (Path.GetExtension(fileName).ToLower() == ".snippet"))
                    {
                        // If the snippet file holds no snippets, execution falls through and the
                        // file name is inserted like any other file.
                        CodeSnippet[] codeSnippets = CodeSnippet.LoadFromXml(fileName);
                        if (codeSnippets.Length > 0)
                        {
                            // Just drag the first one
                            e.Text = string.Empty; // Clear the drag
                            // The caret is moved to the drop point before activation, because the
                            // snippet is activated at the caret. The drag event's screen
                            // coordinates are converted to client coordinates before
                            // LocationToOffset maps them to a text offset.
                            editor.Caret.Offset = editor.SelectedView.LocationToOffset(editor.PointToClient(new Point(e.DragEventArgs.X, e.DragEventArgs.Y)), LocationToPositionAlgorithm.BestFit);
                            editor.IntelliPrompt.CodeSnippets.Activate(codeSnippets[0]);

                            // Returning here skips the smart tag, since no text was pasted.
                            return;
                        }
                    }

                    e.Text = fileName;
                }
            }

            // The tagged range ends at the caret and starts the pasted length earlier, clamped at
            // 0. With the caret at 120 after pasting 20 characters, the range is 100 to 120. Image
            // 7 is the entry InitializeComponent keys as Paste_16.png.
            if ((e.Source == PasteDragDropSource.PasteComplete) && (editor.Caret.Offset > 0))
                editor.IntelliPrompt.SmartTag.Add(new SmartTag("Paste", (Image)imageList.Images[7], "Options for <b>post-paste</b> operations."), new TextRange(Math.Max(0, editor.Caret.Offset - e.Text.Length), editor.Caret.Offset));
        }

        private void editor_SelectedViewChanged(object sender, EventArgs e)
        {
            WriteLine("SelectedViewChanged");
        }

        private void editor_SelectionChanged(object sender, SelectionEventArgs e)
        {
        }

        /// <summary>
        /// For dynamic languages with key JSON, C#, VBNET or SQL, scans backwards from the
        /// selection start and skips whitespace tokens. If the first other token is an opening
        /// curly brace, the new line gets one extra tab size of indent, so with TabSize 4 after a
        /// brace IndentAmount grows by 4. After any other token the computed indent is kept.
        /// </summary>
        private void editor_SmartIndent(object sender, SmartIndentEventArgs e)
        {
            if (editor.Document.Language is ActiproSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage)
            {
                switch (editor.Document.Language.Key)
                {
                    case "JSON":
                    case "C#":
                    case "VBNET":
                    case "SQL":
                        // Scanning starts at the first offset of the selection, not at the caret
                        // end.
                        TextStream textStream = editor.Document.GetTextStream(editor.SelectedView.Selection.FirstOffset);
                        bool done = false;
                        // The loop also ends at offset 0, so a line at the start of the document
                        // keeps the indent the editor computed.
                        while (textStream.Offset > 0)
                        {
                            textStream.GoToPreviousToken();
                            switch (textStream.Token.Key)
                            {
                                case "WhitespaceToken":
                                    break;

                                case "OpenCurlyBraceToken":
                                    e.IndentAmount += editor.Document.TabSize;
                                    done = true;
                                    break;

                                default:
                                    done = true;
                                    break;
                            }
                            if (done)
                                return;
                        }
                        break;
                }
            }
        }

        private void editor_TokenMouseEnter(object sender, EditorViewMouseEventArgs e)
        {
        }

        private void editor_TokenMouseLeave(object sender, EditorViewMouseEventArgs e)
        {
        }

        private void editor_UserInterfaceUpdate(object sender, System.EventArgs e)
        {
            // Every user-interface update from the editor reaches UpdateSemanticUI, which
            // refreshes the outline and the errors list.
            UpdateSemanticUI();
        }

        /// <summary>
        /// For C#, a MemberListTrigger collects the dotted name just before the caret, maps a bare
        /// C# keyword type to its System type, and fills the member list by reflection over the
        /// assemblies loaded in the current AppDomain. If no type matches, the name is treated as a
        /// namespace and its namespaces and types are listed instead.
        /// </summary>
        private void editor_TriggerActivated(object sender, ActiproSoftware.SyntaxEditor.TriggerEventArgs e)
        {
            // Activate member list trigger
            if (editor.Document.Language.Key == "C#")
            {
                if (e.Trigger.Key == "MemberListTrigger")
                {
                    // Walk backwards until we find an identifier token that is not preceded by a period token.
                    TokenStream tokenStream = editor.Document.GetTokenStream(editor.Document.Tokens.IndexOf(editor.SelectedView.Selection.EndOffset - 1));
                    string typeName = string.Empty;
                    int periodCount = 0;
                    // Identifier, native type and single-character period tokens are collected;
                    // any other token sets Position to 0, which ends the loop. Reading IO, the
                    // period, then System yields System.IO with periodCount 1.
                    while (tokenStream.Position > 0)
                    {
                        IToken token = tokenStream.ReadReverse();
                        switch (token.Key)
                        {
                            case "IdentifierToken":
                            case "NativeTypeToken":
                                // Each token's text is prepended, because tokens are read right to
                                // left.
                                typeName = editor.Document.GetTokenText(token) + typeName;
                                break;

                            case "PunctuationToken":
                                if ((token.Length == 1) && (editor.Document.GetTokenText(token) == "."))
                                {
                                    typeName = editor.Document.GetTokenText(token) + typeName;
                                    periodCount++;
                                }
                                else
                                    tokenStream.Position = 0;
                                break;

                            default:
                                tokenStream.Position = 0;
                                break;
                        }
                    }

                    // Keyword aliases are translated only when the name contains no period, so int
                    // becomes System.Int32 while a qualified name is used exactly as typed.
                    if ((typeName.Length > 0) && (periodCount == 0))
                    {
                        // Convert C# native types
                        switch (typeName)
                        {
                            case "bool":
                                typeName = "System.Boolean";
                                break;

                            case "byte":
                                typeName = "System.Byte";
                                break;

                            case "char":
                                typeName = "System.Char";
                                break;

                            case "decimal":
                                typeName = "System.Decimal";
                                break;

                            case "double":
                                typeName = "System.Double";
                                break;

                            case "short":
                                typeName = "System.Int16";
                                break;

                            case "int":
                                typeName = "System.Int32";
                                break;

                            case "long":
                                typeName = "System.Int64";
                                break;

                            case "object":
                                typeName = "System.Object";
                                break;

                            case "sbyte":
                                typeName = "System.SByte";
                                break;

                            case "float":
                                typeName = "System.Single";
                                break;

                            case "string":
                                typeName = "System.String";
                                break;

                            case "ushort":
                                typeName = "System.UInt16";
                                break;

                            case "uint":
                                typeName = "System.UInt32";
                                break;

                            case "ulong":
                                typeName = "System.UInt64";
                                break;

                            case "void":
                                typeName = "System.Void";
                                break;
                        }
                    }

                    // Since language lexical/semantic parsing is light-weight, reflection is used to resolve the type
                    if (typeName.Length > 0)
                    {
                        IntelliPromptMemberList memberList = editor.IntelliPrompt.MemberList;
                        // Allowed characters are reset and old items cleared, so the list holds
                        // only the results of this lookup.
                        memberList.ResetAllowedCharacters();
                        memberList.Clear();

                        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                        foreach (Assembly assembly in assemblies)
                        {
                            // GetType with throwOnError false and ignoreCase false returns null
                            // when nothing matches, so the name must be a full, case-exact type
                            // name. The first assembly that defines it wins and the search stops.
                            Type type = assembly.GetType(typeName, false, false);
                            if (type != null)
                            {
                                // Members of every kind and access level, static ones included,
                                // are added.
                                memberList.AddReflectionForTypeMembers(type, IntelliPromptTypeMemberFlags.AllMemberTypes | IntelliPromptTypeMemberFlags.AllAccessTypes | IntelliPromptTypeMemberFlags.Static);
                                break;
                            }
                        }

                        // When no type was found, the name is passed as a namespace, and the
                        // public namespaces and types under it are added from every loaded
                        // assembly.
                        if (memberList.Count == 0)
                        {
                            // Attempt to resolve the last part of the namespace into a type
                            StringCollection namespaceNames = new StringCollection();
                            namespaceNames.Add(typeName);
                            // One flag value is required for each assembly in the array, and every
                            // one is set to public namespaces and types.
                            IntelliPromptNamespaceAndTypeFlags[] assemblyFlags = new IntelliPromptNamespaceAndTypeFlags[assemblies.Length];
                            for (int i = 0; i < assemblyFlags.Length; i++)
                                assemblyFlags[i] = IntelliPromptNamespaceAndTypeFlags.NamespacesAndTypes | IntelliPromptNamespaceAndTypeFlags.Public;
                            memberList.AddReflectionForAssemblyNamespacesAndTypes(assemblies, assemblyFlags, namespaceNames, null, false);

                            foreach (IntelliPromptMemberListItem item in memberList)
                            {
                                // Image 22 is the entry InitializeComponent keys as
                                // IntelliPromptNamespace_16x16.png, so those items are described
                                // as namespaces. Enums are tested before value types because an
                                // enum is also a value type, and delegates are recognised as
                                // subclasses of Delegate.
                                if (item.ImageIndex == 22)
                                    item.Description = string.Format("namespace <b>{0}</b>", item.Tag.ToString());
                                else if (item.Tag is Type)
                                {
                                    Type type = (Type)item.Tag;
                                    if (type.IsEnum)
                                        item.Description = string.Format("enum <b>{0}</b>", type.FullName);
                                    else if (type.IsInterface)
                                        item.Description = string.Format("interface <b>{0}</b>", type.FullName);
                                    else if (type.IsValueType)
                                        item.Description = string.Format("struct <b>{0}</b>", type.FullName);
                                    else if (type.IsSubclassOf(typeof(Delegate)))
                                        item.Description = string.Format("delegate <b>{0}</b>", type.FullName);
                                    else
                                        item.Description = string.Format("class <b>{0}</b>", type.FullName);
                                }
                            }
                        }

                        // The list is shown only when at least one entry was found.
                        if (memberList.Count > 0)
                            memberList.Show();
                    }
                }
            }
        }

        private void editor_ViewMouseDown(object sender, EditorViewMouseEventArgs e)
        {
        }

        private void editor_ViewMouseHover(object sender, EditorViewMouseEventArgs e)
        {
        }

        private void editor_ViewSplitAdded(object sender, SyntaxEditorSplitEventArgs e)
        {
            WriteLine("ViewSplitAdded: " + e.ToString());
        }

        private void editor_ViewSplitMoved(object sender, SyntaxEditorSplitEventArgs e)
        {
        }

        private void editor_ViewSplitRemoved(object sender, SyntaxEditorSplitEventArgs e)
        {
            WriteLine("ViewSplitRemoved: " + e.ToString());
        }

        private void DynamicallyCreateLanguageDefinition()
        {
        }

        /// <summary>
        /// The editor commands this control offers. Toolbar buttons name these values in their Tag,
        /// and ExecuteAppAction turns each one into a SyntaxEditor call.
        /// </summary>
        private enum AppAction
        {
            FileNew,
            FileOpen,
            FileSave,
            FileSaveAsHtml,
            FileSaveAsRtf,
            FilePrint,
            FilePageSetup,
            FilePrintPreview,
            EditCut,
            EditCutAndAppend,
            EditCopy,
            EditCopyAndAppend,
            EditPaste,
            EditDelete,
            EditUndo,
            EditRedo,
            EditIndent,
            EditOutdent,
            EditConvertTabsToSpaces,
            EditConvertSpacesToTabs,
            EditTabifySelectedLines,
            EditUntabifySelectedLines,
            EditCommentSelection,
            EditUncommentSelection,
            EditMakeLowercase,
            EditMakeUppercase,
            EditToggleCase,
            EditCapitalize,
            EditDeleteHorizontalWhitespace,
            EditTrimTrailingWhitespace,
            EditDeleteLine,
            EditDuplicateLine,
            EditDeleteBlankLines,
            EditTransposeLines,
            EditTransposeWords,
            EditTransposeCharacters,
            EditToggleBookmark,
            EditEnableBookmark,
            EditNextBookmark,
            EditPreviousBookmark,
            EditClearBookmarks,
            EditInsertFile,
            EditListMembers,
            EditParameterInfo,
            EditQuickInfo,
            EditCompleteWord,
            OutliningHideSelection,
            OutliningToggleOutliningExpansion,
            OutliningToggleAllOutlining,
            OutliningStopOutlining,
            OutliningStopHidingCurrent,
            OutliningStartAutomaticOutlining,
            SearchFindReplace,
            ToolsHighlightingStyleEditor,
            ToolsMacrosCancel,
            ToolsMacrosPause,
            ToolsMacrosRecord,
            ToolsMacrosRun,
            ToolsTextStatistics,
            ToolsSpellCheck,
            WindowNoSplits,
            WindowSplitFourWay,
            WindowSplitHorizontally,
            WindowSplitVertically
        }
        
        /// <summary>
        /// Central dispatcher with one case per action. Text commands act on editor.SelectedView,
        /// so in a split editor they affect the selected pane, while undo, redo, bookmark clearing
        /// and outlining work on the shared Document.
        /// </summary>
        private void ExecuteAppAction(AppAction action)
        {
            switch (action)
            {
                case AppAction.EditCapitalize:
                    // Capitalize is implemented with CharacterCasing.Normal.
                    editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Normal);
                    break;

                case AppAction.EditClearBookmarks:
                    // Clears every bookmark in the document, not just the one on the current line.
                    editor.Document.LineIndicators.Clear(ActiproSoftware.SyntaxEditor.BookmarkLineIndicator.DefaultName);
                    break;

                case AppAction.EditCommentSelection:
                    editor.SelectedView.CommentLines();
                    break;

                case AppAction.EditCompleteWord:
                    // The language-dependent IntelliPrompt actions (complete word, list members,
                    // parameter info and quick info) first ask the language at the caret whether
                    // it supports the feature, and do nothing if it does not.
                    if (editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptMemberListSupported)
                        editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptCompleteWord(editor);
                    break;

                case AppAction.EditConvertSpacesToTabs:
                    editor.SelectedView.ConvertSpacesToTabs();
                    break;

                case AppAction.EditConvertTabsToSpaces:
                    editor.SelectedView.ConvertTabsToSpaces();
                    break;

                case AppAction.EditCopy:
                    editor.SelectedView.CopyToClipboard();
                    break;

                case AppAction.EditCopyAndAppend:
                    editor.SelectedView.CopyAndAppendToClipboard();
                    break;

                case AppAction.EditCut:
                    editor.SelectedView.CutToClipboard();
                    break;

                case AppAction.EditCutAndAppend:
                    editor.SelectedView.CutAndAppendToClipboard();
                    break;

                case AppAction.EditDelete:
                    editor.SelectedView.Delete();
                    break;

                case AppAction.EditDeleteBlankLines:
                    editor.SelectedView.DeleteBlankLines();
                    break;

                case AppAction.EditDeleteHorizontalWhitespace:
                    editor.SelectedView.DeleteHorizontalWhitespace();
                    break;

                case AppAction.EditDeleteLine:
                    editor.SelectedView.DeleteLine();
                    break;

                case AppAction.EditDuplicateLine:
                    editor.SelectedView.DuplicateLine();
                    break;

                case AppAction.EditEnableBookmark:
                    // Toggles whether the current line's bookmark can be reached by next/previous
                    // navigation; nothing happens when the line has no bookmark. Invalidate then
                    // forces a repaint so the changed marker is drawn.
                    int index = editor.SelectedView.CurrentDocumentLine.LineIndicators.IndexOf(ActiproSoftware.SyntaxEditor.BookmarkLineIndicator.DefaultName);
                    if (index != -1)
                    {
                        ((BookmarkLineIndicator)editor.SelectedView.CurrentDocumentLine.LineIndicators[index]).CanNavigateTo = !((BookmarkLineIndicator)editor.SelectedView.CurrentDocumentLine.LineIndicators[index]).CanNavigateTo;
                        editor.Invalidate();
                    }
                    break;

                case AppAction.EditIndent:
                    editor.SelectedView.Indent();
                    break;

                case AppAction.EditInsertFile:
                    // Insert File uses its own text filter instead of the editor's Filter, and a
                    // cancelled dialog leaves the text unchanged.
                    openFileDialog.Filter = "Text Documents (*.txt)|*.txt|All Documents (*.*)|*.*";
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                        break;

                    editor.SelectedView.InsertFile(openFileDialog.FileName);

                    break;

                case AppAction.EditListMembers:
                    if (editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptMemberListSupported)
                        editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptMemberList(editor);
                    break;

                case AppAction.EditMakeLowercase:
                    editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Lower);
                    break;

                case AppAction.EditMakeUppercase:
                    editor.SelectedView.ChangeCharacterCasing(CharacterCasing.Upper);
                    break;

                case AppAction.EditNextBookmark:
                    editor.SelectedView.GotoNextLineIndicator(ActiproSoftware.SyntaxEditor.BookmarkLineIndicator.DefaultName);
                    break;

                case AppAction.EditOutdent:
                    editor.SelectedView.Outdent();
                    break;

                case AppAction.EditParameterInfo:
                    if (editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptParameterInfoSupported)
                        editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptParameterInfo(editor);
                    break;

                case AppAction.EditPaste:
                    editor.SelectedView.PasteFromClipboard();
                    break;

                case AppAction.EditPreviousBookmark:
                    editor.SelectedView.GotoPreviousLineIndicator(ActiproSoftware.SyntaxEditor.BookmarkLineIndicator.DefaultName);
                    break;

                case AppAction.EditQuickInfo:
                    if (editor.SelectedView.GetCurrentLanguageForContext().IntelliPromptQuickInfoSupported)
                        editor.SelectedView.GetCurrentLanguageForContext().ShowIntelliPromptQuickInfo(editor);
                    break;

                case AppAction.EditRedo:
                    // Undo and redo act on the document's shared history, so they affect all split
                    // views alike.
                    editor.Document.UndoRedo.Redo();
                    break;

                case AppAction.EditTabifySelectedLines:
                    editor.SelectedView.TabifySelectedLines();
                    break;

                case AppAction.EditToggleBookmark:
                    // Removes the bookmark if the current line has one, and otherwise adds one on
                    // the caret's line, so one command both adds and removes.
                    if (editor.SelectedView.CurrentDocumentLine.LineIndicators.Contains(ActiproSoftware.SyntaxEditor.BookmarkLineIndicator.DefaultName))
                        editor.SelectedView.CurrentDocumentLine.LineIndicators.Clear(ActiproSoftware.SyntaxEditor.BookmarkLineIndicator.DefaultName);
                    else
                        editor.Document.LineIndicators.Add(new BookmarkLineIndicator(), editor.Caret.DocumentPosition.Line);
                    break;

                case AppAction.EditToggleCase:
                    editor.SelectedView.ToggleCharacterCasing();
                    break;

                case AppAction.EditTransposeCharacters:
                    editor.SelectedView.TransposeCharacters();
                    break;

                case AppAction.EditTransposeLines:
                    editor.SelectedView.TransposeLines();
                    break;

                case AppAction.EditTransposeWords:
                    editor.SelectedView.TransposeWords();
                    break;

                case AppAction.EditTrimTrailingWhitespace:
                    editor.SelectedView.TrimTrailingWhitespace();
                    break;

                case AppAction.EditUncommentSelection:
                    editor.SelectedView.UncommentLines();
                    break;

                case AppAction.EditUndo:
                    editor.Document.UndoRedo.Undo();
                    break;

                case AppAction.EditUntabifySelectedLines:
                    editor.SelectedView.UntabifySelectedLines();
                    break;

                case AppAction.FileNew:
                    // New only empties the text; the file dialogs' file names are not reset.
                    editor.Text = "";
                    break;

                case AppAction.FileOpen:
                    // The open dialog uses the same Filter as FileSave, and a cancelled dialog
                    // changes nothing.
                    openFileDialog.Filter = Filter;
                    if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                        break;

                    // The opened path is copied into the save dialog, so the next save defaults to
                    // the file that was opened.
                    saveFileDialog.FileName = openFileDialog.FileName;
                    editor.Document.LoadFile(openFileDialog.FileName);
                    break;

                case AppAction.FilePageSetup:
                    // The page setup form is owned by this control.
                    editor.ShowPageSetupForm(this);
                    break;

                case AppAction.FilePrint:
                    editor.Print(true);
                    break;

                case AppAction.FilePrintPreview:
                    editor.PrintPreview();
                    break;

                case AppAction.FileSave:
                    saveFileDialog.Filter = Filter;
                    if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                        break;

                    // After a save with CRLF line endings the document is marked unmodified; a
                    // cancelled dialog leaves both the file and the flag untouched.
                    editor.Document.SaveFile(saveFileDialog.FileName, LineTerminator.CarriageReturnNewline);
                    editor.Document.Modified = false;
                    break;

                case AppAction.FileSaveAsHtml:
                    // HTML and RTF exports always go to a fixed file name next to the executable
                    // and are then opened with the shell's associated program.
                    string fileName = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\export.html";
                    editor.Document.SaveFileAsHtml(fileName, HtmlExportType.ClassBased, LineTerminator.CarriageReturnNewline);
                    System.Diagnostics.Process.Start(fileName);
                    break;

                case AppAction.FileSaveAsRtf:
                    fileName = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\export.rtf";
                    editor.Document.SaveFileAsRtf(fileName, editor.Font, LineTerminator.CarriageReturnNewline);
                    System.Diagnostics.Process.Start(fileName);
                    break;

                case AppAction.OutliningHideSelection:
                    // A new outlining node is created from the selection and collapsed. The
                    // selection start is moved to the node's end before collapsing, and nothing
                    // happens if no node could be created.
                    OutliningNode node = editor.SelectedView.CreateOutliningNodeFromSelection(null);
                    if (node != null)
                    {
                        editor.SelectedView.Selection.StartOffset = node.EndOffset;
                        node.Expanded = false;
                    }
                    break;

                case AppAction.OutliningStartAutomaticOutlining:
                    editor.Document.Outlining.Mode = OutliningMode.Automatic;
                    break;

                case AppAction.OutliningStopOutlining:
                    // Clears all nodes, switches to manual mode, then refreshes the outlining
                    // display.
                    editor.Document.Outlining.Clear();
                    editor.Document.Outlining.Mode = OutliningMode.Manual;
                    editor.RefreshOutlining();
                    break;

                case AppAction.OutliningStopHidingCurrent:
                    // Only the node containing the caret is removed. Its text range is captured
                    // before Remove, and the refresh is limited to that range.
                    OutliningNode outliningNode = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset);
                    if (outliningNode != null)
                    {
                        TextRange nodeTextRange = new TextRange(outliningNode.StartOffset, outliningNode.EndOffset);
                        editor.Document.Outlining.Remove(outliningNode, false);
                        editor.RefreshOutlining(nodeTextRange);
                    }
                    break;

                case AppAction.OutliningToggleAllOutlining:
                    // Chooses one state for the whole document. It starts as expanded, takes the
                    // first top-level node's state if there is one, and is overridden by the node
                    // at the caret, or failing that by the node at the offset just before it. If
                    // the result is expanded, all nodes collapse; otherwise all expand.
                    bool expanded = true;
                    if (editor.Document.Outlining.RootNode.Count > 0)
                        expanded = editor.Document.Outlining.RootNode[0].Expanded;
                    OutliningNode foundNode = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset);
                    if (foundNode != null)
                        expanded = foundNode.Expanded;
                    else if (editor.Caret.Offset > 0)
                    {
                        foundNode = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset - 1);
                        if (foundNode != null)
                            expanded = foundNode.Expanded;
                    }

                    if (expanded)
                        editor.Document.Outlining.RootNode.CollapseDescendants();
                    else
                        editor.Document.Outlining.RootNode.ExpandDescendants();
                    break;

                case AppAction.OutliningToggleOutliningExpansion:
                    // Toggles only the node at the caret. If no node contains the caret offset,
                    // the offset just before it is tried, provided the caret is not at 0.
                    OutliningNode foundNode2 = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset);
                    if (foundNode2 != null)
                        foundNode2.ToggleExpansion();
                    else if (editor.Caret.Offset > 0)
                    {
                        foundNode2 = editor.Document.Outlining.RootNode.FindNodeRecursive(editor.Caret.Offset - 1);
                        if (foundNode2 != null)
                            foundNode2.ToggleExpansion();
                    }
                    break;

                case AppAction.SearchFindReplace:
                    if (findReplaceForm == null)
                    {
                        findReplaceForm = new FindReplaceForm(editor, findReplaceOptions);
                        findReplaceForm.StatusChanged += new FindReplaceStatusChangeEventHandler(this.findReplaceForm_StatusChanged);
                    }
                    // Owner is set to the current parent form on every request, and a form that is
                    // already visible is activated instead of being shown again.
                    findReplaceForm.Owner = this.ParentForm;
                    if (findReplaceForm.Visible)
                        findReplaceForm.Activate();
                    else
                        findReplaceForm.Show();
                    break;

                case AppAction.ToolsHighlightingStyleEditor:
                    // The style editor is modal and edits the highlighting styles of this editor
                    // instance.
                    StyleEditorForm styleEditorForm = new StyleEditorForm(editor);
                    styleEditorForm.ShowDialog(this);
                    break;

                case AppAction.ToolsMacrosCancel:
                    // Macro commands are raised as edit commands on the selected view.
                    editor.SelectedView.RaiseEditCommand(new ActiproSoftware.SyntaxEditor.Commands.CancelMacroRecordingCommand());
                    break;

                case AppAction.ToolsMacrosPause:
                    editor.SelectedView.RaiseEditCommand(new ActiproSoftware.SyntaxEditor.Commands.PauseResumeMacroRecordingCommand());
                    break;

                case AppAction.ToolsMacrosRecord:
                    editor.SelectedView.RaiseEditCommand(new ActiproSoftware.SyntaxEditor.Commands.ToggleMacroRecordingCommand());
                    break;

                case AppAction.ToolsMacrosRun:
                    editor.SelectedView.RaiseEditCommand(new ActiproSoftware.SyntaxEditor.Commands.RunMacroCommand());
                    break;

                case AppAction.ToolsTextStatistics:
                    // Statistics cover the selection when there is one and the whole document
                    // otherwise, and the dialog title says which.
                    if (editor.SelectedView.Selection.Length > 0)
                        editor.SelectedView.GetTextStatisticsForSelectedText().Show(this, "Selected Text Statistics");
                    else
                        editor.Document.GetTextStatistics().Show(this, "Document Statistics");
                    break;

                case AppAction.ToolsSpellCheck:
                    // A new spell check form is created for each request, and CheckSpelling starts
                    // the check.
                    SpellCheckForm spellCheckForm = new SpellCheckForm(editor);
                    spellCheckForm.CheckSpelling();
                    break;

                case AppAction.WindowNoSplits:
                case AppAction.WindowSplitFourWay:
                case AppAction.WindowSplitHorizontally:
                case AppAction.WindowSplitVertically:
                    // All four cases set a four-way split type, and the two split flags then
                    // choose none, both, horizontal only or vertical only.
                    editor.SplitType = SyntaxEditorSplitType.FourWay;
                    switch (action)
                    {
                        case AppAction.WindowNoSplits:
                            editor.HasHorizontalSplit = false;
                            editor.HasVerticalSplit = false;
                            break;

                        case AppAction.WindowSplitFourWay:
                            editor.HasHorizontalSplit = true;
                            editor.HasVerticalSplit = true;
                            break;

                        case AppAction.WindowSplitHorizontally:
                            editor.HasHorizontalSplit = true;
                            editor.HasVerticalSplit = false;
                            break;

                        case AppAction.WindowSplitVertically:
                            editor.HasHorizontalSplit = false;
                            editor.HasVerticalSplit = true;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches the document's language. C# and VB.NET use the built-in addon languages, the
        /// listed XML-defined languages are loaded from resources, and every other value, None
        /// included, resets to the plain language. If loading throws, the document falls back to
        /// the plain language as well.
        /// </summary>
        private void LoadLanguageDefinition(Language language)
        {
            // Figure out the auto case correct setting
            if (editor.Document.Language is ActiproSoftware.SyntaxEditor.Addons.VB.VBSyntaxLanguage)
                editor.Document.AutoCaseCorrectEnabled = lastLanguageUsedAutoCaseCorrection;
            else
                lastLanguageUsedAutoCaseCorrection = editor.Document.AutoCaseCorrectEnabled;

            // Load the language from a built-in language or resource
            try
            {
                switch (language)
                {
                    case Language.CSHARP:
                        editor.Document.Language = new ActiproSoftware.SyntaxEditor.Addons.CSharp.CSharpSyntaxLanguage();
                        break;
                    case Language.VBNET:
                        editor.Document.Language = new ActiproSoftware.SyntaxEditor.Addons.VB.VBSyntaxLanguage();
                        editor.Document.AutoCaseCorrectEnabled = true;
                        break;
                    case Language.FSHARP:
                    case Language.JAVA:
                    case Language.LISP:
                    case Language.PYTHON:
                    case Language.RUBY:
                    case Language.SQL:
                    case Language.JSON:
                    case Language.COBOL:
                    case Language.JScript:
                    case Language.HTML:
                    case Language.XML:

                        // The resource is looked up by the enum value's name, so Language.SQL
                        // looks up SQL.
                        editor.Document.LoadLanguageFromXml(langResManager.GetResource(language.ToString()), 0);
                        break;
                    default:
                        editor.Document.ResetLanguage();
                        break;
                }

                // Plain text turns off outlining and both parsers. Coming back from plain text
                // restores automatic outlining, while other switches keep the current outlining
                // mode. lastLanguageWasPlainText is updated last, so the next call sees this
                // call's choice.
                if (language == Language.None)
                    editor.Document.Outlining.Mode = OutliningMode.None;
                else if (lastLanguageWasPlainText)
                    editor.Document.Outlining.Mode = OutliningMode.Automatic;
                editor.Document.SemanticParsingEnabled = (language != Language.None);
                editor.Document.LexicalParsingEnabled = (language != Language.None);
                lastLanguageWasPlainText = (language == Language.None);
            }
            catch (Exception)
            {
                editor.Document.ResetLanguage();
            }
        }

        private void SaveEncryptedXmlLanguageDefinition()
        {
            // Writes the current language definition to a file the user picks, encrypted with
            // EncryptionKey, and traces how long the save took. Any failure is traced with its
            // message and stack trace and is not rethrown; a cancelled dialog returns without
            // tracing.
            try
            {
                saveFileDialog.Filter = "Encrypted XML Language Definitions (*.*)|*.*";
                if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                    return;

                System.Diagnostics.Trace.WriteLine("Save to encrypted XML: " + saveFileDialog.FileName);
                DateTime startTime = DateTime.Now;
                editor.Document.SaveLanguageToXml(saveFileDialog.FileName, EncryptionKey);
                System.Diagnostics.Trace.WriteLine("Save complete: " + (DateTime.Now - startTime));
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("AN EXCEPTION OCCURRED WHILE SAVING A LANGUAGE DEFINITION:");
                System.Diagnostics.Trace.WriteLine(e.Message);
                System.Diagnostics.Trace.WriteLine(e.StackTrace);
            }
        }

        public void SetStatusMessage(string text)
        {
        }

        public void UpdateDocumentOutline()
        {
        }

        public void UpdateErrorsList()
        {
        }

        public void UpdateSemanticUI()
        {
            // Refreshes the outline first and then the errors list.
            UpdateDocumentOutline();
            UpdateErrorsList();
        }

        public void WriteLine(string text)
        {
        }

        private void editor_IntelliPromptMemberListSelectedItemChang(object sender, EventArgs e)
        {

        }

        private void indentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Advanced menu's items call the public Indent, Outdent, Comment and Uncomment
            // methods, which host code can also call, and these forward to ExecuteAppAction.
            Indent();
        }

        private void outdentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Outdent();
        }

        private void commentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Comment();
        }

        private void uncommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Uncomment();
        }

        private void toggleOutliningExpensionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Outlining menu items forward to the same ExecuteAppAction cases, either directly
            // or through the public ToggleOutliningExpension and ToggleAllOutlining methods.
            ToggleOutliningExpension();
        }

        private void toggleAllOutliningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllOutlining();
        }

        private void stopOutliningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningStopOutlining);
        }

        private void startOutliningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteAppAction(AppAction.OutliningStartAutomaticOutlining);
        }

        public void ToggleOutliningExpension()
        {
            ExecuteAppAction(AppAction.OutliningToggleOutliningExpansion);
        }

        public void ToggleAllOutlining()
        {
            ExecuteAppAction(AppAction.OutliningToggleAllOutlining);
        }

        public void Indent()
        {
            ExecuteAppAction(AppAction.EditIndent);
        }

        public void Outdent()
        {
            ExecuteAppAction(AppAction.EditOutdent);
        }

        public void Comment()
        {
            ExecuteAppAction(AppAction.EditCommentSelection);
        }

        public void Uncomment()
        {
            ExecuteAppAction(AppAction.EditUncommentSelection);
        }

        private void btnExecuteSelected_Click(object sender, EventArgs e)
        {
            // Execute Selected (Ctrl+Q) sends only the selected text to the host query editor;
            // with nothing selected it does nothing.
            if (editor.SelectedView.SelectedText.Length == 0) return;
            queryEditor.ExecuteQuery(editor.SelectedView.SelectedText);
        }

        private void btnExplainSelected_Click(object sender, EventArgs e)
        {
            // Explain Selected follows the same empty-selection rule and is visible only for SQL
            // editors whose provider supports explain plans.
            if (editor.SelectedView.SelectedText.Length == 0) return;
            queryEditor.ExplainQuery(editor.SelectedView.SelectedText);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selects the whole text of the selected view.
            editor.SelectedView.Selection.SelectAll();
        }

        public override void Save(string fileName)
        {
            // Saves with CRLF line endings and clears Modified, so the document counts as
            // unchanged after the save.
            editor.Document.SaveFile(fileName, LineTerminator.CarriageReturnNewline);
            editor.Document.Modified = false;
        }

        public override void Load(string fileName)
        {
            // Loads the file into the document and clears Modified, so the loaded content starts
            // out unchanged.
            editor.Document.LoadFile(fileName);
            editor.Document.Modified = false;
        }

        private void refreshIntelliSenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes true, so the provider is asked for its schema with the refresh flag set,
            // unlike the initial load.
            RefreshIntelliSense(true);
        }

        private void addSnippetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // true asks the host to store the selection as a script (Add Selected as Script); the
            // sibling item passes false for Add All Script.
            queryEditor.AddSelectionToSnippet(true);   
        }

        private void addAllScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            queryEditor.AddSelectionToSnippet(false);
        }

        private void editor_DragDrop(object sender, DragEventArgs e)
        {

        }
    }
}
