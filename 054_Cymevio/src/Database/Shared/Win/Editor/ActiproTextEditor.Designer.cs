namespace Cymevio.Database.Shared.Win.Editor
{
    partial class ActiproTextEditor
    {
        private const int EncryptionKey = 5800141;
        private System.ComponentModel.IContainer components;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor editor;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem btnExecuteSelected;
        private System.Windows.Forms.ToolStripMenuItem btnExplainSelected;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem snippetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSnippetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem editUndoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editRedoMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenu undoNames;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem undoName1MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem undoName2MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem undoName3MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem undoName4MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem undoName5MenuItem;
        private System.Windows.Forms.ContextMenu redoNames;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem redoName1MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem redoName2MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem redoName3MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem redoName4MenuItem;
        private ActiproSoftware.WinUICore.OwnerDrawMenuItem redoName5MenuItem;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripMenuItem indentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outliningToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toggleOutliningExpensionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toggleAllOutliningToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopOutliningToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indentToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem outdentToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem commentToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem uncommentToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem bookmarksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toogleBookmarkToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearBookmarksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem refreshIntelliSenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem startOutliningToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAllScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToLocalToolStripMenuItem;
       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (dotNetProjectResolver != null)
                {
                    try
                    {
                        dotNetProjectResolver.PruneCache();
                    }
                    catch (System.Exception)
                    {

                    }
                    dotNetProjectResolver.Dispose();

                    try
                    {
                        string[] tempCacheFiles = System.IO.Directory.GetFiles(tempCachePath);
                        foreach (string f in tempCacheFiles)
                        {
                            try
                            {
                                System.IO.File.Delete(f);
                            }
                            catch
                            { }
                        }
                        System.IO.Directory.Delete(tempCachePath);
                    }
                    catch { }
                }

                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
   

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiproTextEditor));
            this.editor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnExecuteSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExplainSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.snippetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAllScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.editUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshIntelliSenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bookmarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toogleBookmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearBookmarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.outdentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.commentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uncommentToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.outliningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleOutliningExpensionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleAllOutliningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopOutliningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startOutliningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.undoNames = new System.Windows.Forms.ContextMenu();
            this.undoName1MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.undoName2MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.undoName3MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.undoName4MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.undoName5MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.redoNames = new System.Windows.Forms.ContextMenu();
            this.redoName1MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.redoName2MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.redoName3MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.redoName4MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.redoName5MenuItem = new ActiproSoftware.WinUICore.OwnerDrawMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.saveToLocalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            this.contextMenu.SuspendLayout();
            this.SuspendLayout();

            // 
            // editor
            // 
            this.editor.AllowDrop = true;
            this.editor.ContextMenuStrip = this.contextMenu;
            this.editor.Dock = System.Windows.Forms.DockStyle.Fill;

            document1.Filename = "Sample.txt";
            document1.LineModificationMarkingEnabled = true;
            document1.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
            this.editor.Document = document1;
            this.editor.IntelliPrompt.DropShadowEnabled = true;
            this.editor.IntelliPrompt.SmartTag.ClearOnDocumentModification = true;
            this.editor.IntelliPrompt.SmartTag.MultipleSmartTagsEnabled = false;
            this.editor.LineNumberMarginVisible = true;
            this.editor.LineNumberMarginWidth = 30;
            this.editor.Location = new System.Drawing.Point(0, 0);
            this.editor.Name = "editor";
            this.editor.Size = new System.Drawing.Size(903, 594);
            this.editor.TabIndex = 2;
            this.editor.DocumentSyntaxLanguageLoaded += new ActiproSoftware.SyntaxEditor.SyntaxLanguageEventHandler(this.editor_DocumentSyntaxLanguageLoaded);
            this.editor.DocumentTextChanged += new ActiproSoftware.SyntaxEditor.DocumentModificationEventHandler(this.editor_DocumentTextChanged);
            this.editor.DocumentUndoRedoStateChanged += new ActiproSoftware.SyntaxEditor.UndoRedoStateChangedEventHandler(this.editor_DocumentUndoRedoStateChanged);
            this.editor.IncrementalSearch += new ActiproSoftware.SyntaxEditor.IncrementalSearchEventHandler(this.editor_IncrementalSearch);
            this.editor.IntelliPromptMemberListClosing += new System.ComponentModel.CancelEventHandler(this.editor_IntelliPromptMemberListClosing);
            this.editor.IntelliPromptMemberListSelectedItemChanged += new System.EventHandler(this.editor_IntelliPromptMemberListSelectedItemChang);
            this.editor.IntelliPromptSmartTagClicked += new System.EventHandler(this.editor_IntelliPromptSmartTagClicked);
            this.editor.KeyTyped += new ActiproSoftware.SyntaxEditor.KeyTypedEventHandler(this.editor_KeyTyped);
            this.editor.PasteDragDrop += new ActiproSoftware.SyntaxEditor.PasteDragDropEventHandler(this.editor_PasteDragDrop);
            this.editor.SmartIndent += new ActiproSoftware.SyntaxEditor.SmartIndentEventHandler(this.editor_SmartIndent);
            this.editor.TokenMouseEnter += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_TokenMouseEnter);
            this.editor.TokenMouseLeave += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_TokenMouseLeave);
            this.editor.TriggerActivated += new ActiproSoftware.SyntaxEditor.TriggerEventHandler(this.editor_TriggerActivated);
            this.editor.UserInterfaceUpdate += new System.EventHandler(this.editor_UserInterfaceUpdate);
            this.editor.ViewMouseDown += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_ViewMouseDown);
            this.editor.ViewMouseHover += new ActiproSoftware.SyntaxEditor.EditorViewMouseEventHandler(this.editor_ViewMouseHover);
            this.editor.DragDrop += new System.Windows.Forms.DragEventHandler(this.editor_DragDrop);
            this.editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);
            
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExecuteSelected,
            this.btnExplainSelected,
            this.toolStripSeparator6,
            this.snippetsToolStripMenuItem,
            this.toolStripSeparator11,
            this.editUndoMenuItem,
            this.editRedoMenuItem,
            this.toolStripSeparator8,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator4,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.toolStripSeparator5,
            this.refreshIntelliSenseToolStripMenuItem,
            this.toolStripSeparator9,
            this.selectAllToolStripMenuItem,
            this.bookmarksToolStripMenuItem,
            this.indentToolStripMenuItem,
            this.toolStripSeparator2,
            this.outliningToolStripMenuItem,
            this.saveToLocalToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(209, 420);

            // 
            // btnExecuteSelected
            // 
            this.btnExecuteSelected.Name = "btnExecuteSelected";
            this.btnExecuteSelected.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
            this.btnExecuteSelected.Size = new System.Drawing.Size(208, 22);
            this.btnExecuteSelected.Text = "Execute Selected";
            this.btnExecuteSelected.Click += new System.EventHandler(this.btnExecuteSelected_Click);
            // 
            // btnExplainSelected
            // 
            this.btnExplainSelected.Name = "btnExplainSelected";
            this.btnExplainSelected.Size = new System.Drawing.Size(208, 22);
            this.btnExplainSelected.Text = "Explain Selected";
            this.btnExplainSelected.Click += new System.EventHandler(this.btnExplainSelected_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(205, 6);
            // 
            // snippetsToolStripMenuItem
            // 
            this.snippetsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSnippetToolStripMenuItem,
            this.addAllScriptToolStripMenuItem});
            this.snippetsToolStripMenuItem.Name = "snippetsToolStripMenuItem";
            this.snippetsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.snippetsToolStripMenuItem.Text = "Scripts";
            // 
            // addSnippetToolStripMenuItem
            // 
            this.addSnippetToolStripMenuItem.Name = "addSnippetToolStripMenuItem";
            this.addSnippetToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.addSnippetToolStripMenuItem.Text = "Add Selected as Script";
            this.addSnippetToolStripMenuItem.Click += new System.EventHandler(this.addSnippetToolStripMenuItem_Click);
            // 
            // addAllScriptToolStripMenuItem
            // 
            this.addAllScriptToolStripMenuItem.Name = "addAllScriptToolStripMenuItem";
            this.addAllScriptToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.addAllScriptToolStripMenuItem.Text = "Add All Script";
            this.addAllScriptToolStripMenuItem.Click += new System.EventHandler(this.addAllScriptToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(205, 6);
            // 
            // editUndoMenuItem
            // 
            this.editUndoMenuItem.Name = "editUndoMenuItem";
            this.editUndoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.editUndoMenuItem.Size = new System.Drawing.Size(208, 22);
            this.editUndoMenuItem.Text = "&Undo";
            this.editUndoMenuItem.Click += new System.EventHandler(this.editUndoMenuItem_Click);
            // 
            // editRedoMenuItem
            // 
            this.editRedoMenuItem.Name = "editRedoMenuItem";
            this.editRedoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.editRedoMenuItem.Size = new System.Drawing.Size(208, 22);
            this.editRedoMenuItem.Text = "&Redo";
            this.editRedoMenuItem.Click += new System.EventHandler(this.editRedoMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(205, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Editor.Images.save;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveToolStripMenuItem.Text = "Save..";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.fileSaveMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Editor.Images.copyhs;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.editCopyMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Editor.Images.paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.editPasteMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.cutToolStripMenuItem.Text = "&Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.editCutMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(205, 6);
            // 
            // refreshIntelliSenseToolStripMenuItem
            // 
            this.refreshIntelliSenseToolStripMenuItem.Name = "refreshIntelliSenseToolStripMenuItem";
            this.refreshIntelliSenseToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.refreshIntelliSenseToolStripMenuItem.Text = "Refresh IntelliSense";
            this.refreshIntelliSenseToolStripMenuItem.Click += new System.EventHandler(this.refreshIntelliSenseToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(205, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // bookmarksToolStripMenuItem
            // 
            this.bookmarksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toogleBookmarkToolStripMenuItem,
            this.clearBookmarksToolStripMenuItem});
            this.bookmarksToolStripMenuItem.Name = "bookmarksToolStripMenuItem";
            this.bookmarksToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.bookmarksToolStripMenuItem.Text = "Bookmarks";
            // 
            // toogleBookmarkToolStripMenuItem
            // 
            this.toogleBookmarkToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Editor.Images.BookmarkToogle;
            this.toogleBookmarkToolStripMenuItem.Name = "toogleBookmarkToolStripMenuItem";
            this.toogleBookmarkToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.toogleBookmarkToolStripMenuItem.Text = "Toogle Bookmark";
            this.toogleBookmarkToolStripMenuItem.Click += new System.EventHandler(this.editToggleBookmarkMenuItem_Click);
            // 
            // clearBookmarksToolStripMenuItem
            // 
            this.clearBookmarksToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Editor.Images.BookmarkClear_16;
            this.clearBookmarksToolStripMenuItem.Name = "clearBookmarksToolStripMenuItem";
            this.clearBookmarksToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.clearBookmarksToolStripMenuItem.Text = "Clear Bookmarks";
            this.clearBookmarksToolStripMenuItem.Click += new System.EventHandler(this.editClearBookmarksMenuItem_Click);
            // 
            // indentToolStripMenuItem
            // 
            this.indentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.indentToolStripMenuItem1,
            this.outdentToolStripMenuItem1,
            this.toolStripSeparator3,
            this.commentToolStripMenuItem1,
            this.uncommentToolStripMenuItem1,
            this.toolStripSeparator1,
            this.printToolStripMenuItem1,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator7,
            this.statisticsToolStripMenuItem});
            this.indentToolStripMenuItem.Name = "indentToolStripMenuItem";
            this.indentToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.indentToolStripMenuItem.Text = "Advanced";
            // 
            // indentToolStripMenuItem1
            // 
            this.indentToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Editor.Images.indent_16;
            this.indentToolStripMenuItem1.Name = "indentToolStripMenuItem1";
            this.indentToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.indentToolStripMenuItem1.Text = "Indent";
            this.indentToolStripMenuItem1.Click += new System.EventHandler(this.indentToolStripMenuItem_Click);
            // 
            // outdentToolStripMenuItem1
            // 
            this.outdentToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Editor.Images.Outdent;
            this.outdentToolStripMenuItem1.Name = "outdentToolStripMenuItem1";
            this.outdentToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.outdentToolStripMenuItem1.Text = "Outdent";
            this.outdentToolStripMenuItem1.Click += new System.EventHandler(this.outdentToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(150, 6);
            // 
            // commentToolStripMenuItem1
            // 
            this.commentToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Editor.Images.Comment_16;
            this.commentToolStripMenuItem1.Name = "commentToolStripMenuItem1";
            this.commentToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.commentToolStripMenuItem1.Text = "Comment";
            this.commentToolStripMenuItem1.Click += new System.EventHandler(this.commentToolStripMenuItem_Click);
            // 
            // uncommentToolStripMenuItem1
            // 
            this.uncommentToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Editor.Images.CommentUndo_16;
            this.uncommentToolStripMenuItem1.Name = "uncommentToolStripMenuItem1";
            this.uncommentToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.uncommentToolStripMenuItem1.Text = "Uncomment";
            this.uncommentToolStripMenuItem1.Click += new System.EventHandler(this.uncommentToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(150, 6);
            // 
            // printToolStripMenuItem1
            // 
            this.printToolStripMenuItem1.Image = global::Cymevio.Database.Shared.Win.Editor.Images.print;
            this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            this.printToolStripMenuItem1.Size = new System.Drawing.Size(153, 22);
            this.printToolStripMenuItem1.Text = "Print";
            this.printToolStripMenuItem1.Click += new System.EventHandler(this.filePrintMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.filePrintPreviewMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(150, 6);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.statisticsToolStripMenuItem.Text = "Text Statistics";
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.toolsTextStatisticsMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // outliningToolStripMenuItem
            // 
            this.outliningToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toggleOutliningExpensionToolStripMenuItem,
            this.toggleAllOutliningToolStripMenuItem,
            this.stopOutliningToolStripMenuItem,
            this.startOutliningToolStripMenuItem});
            this.outliningToolStripMenuItem.Name = "outliningToolStripMenuItem";
            this.outliningToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.outliningToolStripMenuItem.Text = "Outlining";
            // 
            // toggleOutliningExpensionToolStripMenuItem
            // 
            this.toggleOutliningExpensionToolStripMenuItem.Name = "toggleOutliningExpensionToolStripMenuItem";
            this.toggleOutliningExpensionToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.toggleOutliningExpensionToolStripMenuItem.Text = "Toggle Outlining Expension";
            this.toggleOutliningExpensionToolStripMenuItem.Click += new System.EventHandler(this.toggleOutliningExpensionToolStripMenuItem_Click);
            // 
            // toggleAllOutliningToolStripMenuItem
            // 
            this.toggleAllOutliningToolStripMenuItem.Name = "toggleAllOutliningToolStripMenuItem";
            this.toggleAllOutliningToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.toggleAllOutliningToolStripMenuItem.Text = "Toggle All Outlining";
            this.toggleAllOutliningToolStripMenuItem.Click += new System.EventHandler(this.toggleAllOutliningToolStripMenuItem_Click);
            // 
            // stopOutliningToolStripMenuItem
            // 
            this.stopOutliningToolStripMenuItem.Name = "stopOutliningToolStripMenuItem";
            this.stopOutliningToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.stopOutliningToolStripMenuItem.Text = "Stop Outlining";
            this.stopOutliningToolStripMenuItem.Click += new System.EventHandler(this.stopOutliningToolStripMenuItem_Click);
            // 
            // startOutliningToolStripMenuItem
            // 
            this.startOutliningToolStripMenuItem.Name = "startOutliningToolStripMenuItem";
            this.startOutliningToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.startOutliningToolStripMenuItem.Text = "Start Automatic Outlining";
            this.startOutliningToolStripMenuItem.Click += new System.EventHandler(this.startOutliningToolStripMenuItem_Click);
            // 
            // undoNames
            // 
            this.undoNames.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.undoName1MenuItem,
            this.undoName2MenuItem,
            this.undoName3MenuItem,
            this.undoName4MenuItem,
            this.undoName5MenuItem});
            // 
            // undoName1MenuItem
            // 
            this.undoName1MenuItem.Index = 0;
            this.undoName1MenuItem.OwnerDraw = true;
            this.undoName1MenuItem.Text = "Undo1";
            // 
            // undoName2MenuItem
            // 
            this.undoName2MenuItem.Index = 1;
            this.undoName2MenuItem.OwnerDraw = true;
            this.undoName2MenuItem.Text = "Undo2";
            // 
            // undoName3MenuItem
            // 
            this.undoName3MenuItem.Index = 2;
            this.undoName3MenuItem.OwnerDraw = true;
            this.undoName3MenuItem.Text = "Undo3";
            // 
            // undoName4MenuItem
            // 
            this.undoName4MenuItem.Index = 3;
            this.undoName4MenuItem.OwnerDraw = true;
            this.undoName4MenuItem.Text = "Undo4";
            // 
            // undoName5MenuItem
            // 
            this.undoName5MenuItem.Index = 4;
            this.undoName5MenuItem.OwnerDraw = true;
            this.undoName5MenuItem.Text = "Undo5";
            // 
            // redoNames
            // 
            this.redoNames.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.redoName1MenuItem,
            this.redoName2MenuItem,
            this.redoName3MenuItem,
            this.redoName4MenuItem,
            this.redoName5MenuItem});
            // 
            // redoName1MenuItem
            // 
            this.redoName1MenuItem.Index = 0;
            this.redoName1MenuItem.OwnerDraw = true;
            this.redoName1MenuItem.Text = "Redo1";
            // 
            // redoName2MenuItem
            // 
            this.redoName2MenuItem.Index = 1;
            this.redoName2MenuItem.OwnerDraw = true;
            this.redoName2MenuItem.Text = "Redo2";
            // 
            // redoName3MenuItem
            // 
            this.redoName3MenuItem.Index = 2;
            this.redoName3MenuItem.OwnerDraw = true;
            this.redoName3MenuItem.Text = "Redo3";
            // 
            // redoName4MenuItem
            // 
            this.redoName4MenuItem.Index = 3;
            this.redoName4MenuItem.OwnerDraw = true;
            this.redoName4MenuItem.Text = "Redo4";
            // 
            // redoName5MenuItem
            // 
            this.redoName5MenuItem.Index = 4;
            this.redoName5MenuItem.OwnerDraw = true;
            this.redoName5MenuItem.Text = "Redo5";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "BookmarkNext_16.PNG");
            this.imageList.Images.SetKeyName(1, "BookmarkPrevious_16.PNG");
            this.imageList.Images.SetKeyName(2, "BookmarkNext_16.PNG");
            this.imageList.Images.SetKeyName(3, "BookmarkPrevious_16.PNG");
            this.imageList.Images.SetKeyName(4, "BookmarkNext_16.PNG");
            this.imageList.Images.SetKeyName(5, "BookmarkPrevious_16.PNG");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "Paste_16.png");
            this.imageList.Images.SetKeyName(8, "Comment_16.png");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "IntelliPromptParameterInfo_16x16.png");
            this.imageList.Images.SetKeyName(11, "LowerCase_16.PNG");
            this.imageList.Images.SetKeyName(12, "UpperCase_16.PNG");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(21, "");
            this.imageList.Images.SetKeyName(22, "IntelliPromptNamespace_16x16.png");
            this.imageList.Images.SetKeyName(23, "");
            this.imageList.Images.SetKeyName(24, "");
            this.imageList.Images.SetKeyName(25, "");
            this.imageList.Images.SetKeyName(26, "");
            this.imageList.Images.SetKeyName(27, "");
            this.imageList.Images.SetKeyName(28, "");
            this.imageList.Images.SetKeyName(29, "");
            this.imageList.Images.SetKeyName(30, "");
            // 
            // saveToLocalToolStripMenuItem
            // 
            this.saveToLocalToolStripMenuItem.Name = "saveToLocalToolStripMenuItem";
            this.saveToLocalToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.saveToLocalToolStripMenuItem.Text = "Save To Local";
            
            // 
            // AdvancedTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editor);
            this.Name = "AdvancedTextEditor";
            this.Size = new System.Drawing.Size(903, 594);

            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
