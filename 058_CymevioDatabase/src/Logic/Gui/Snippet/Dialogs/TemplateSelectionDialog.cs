/*
 * Shows a modal list of template files found under one folder, optionally led by an "Empty" entry,
 * and hands the chosen file's text back to the caller. The constructors store the folder, the file
 * pattern and the empty-entry flag, then call LoadSnippets, which fills the list from
 * TemplateManager.FindSnippets and selects the first row. The OK button and a double-click both go
 * through GetSelectedItem. It records the chosen path and name, reads the file with "$Name"
 * replaced by the entered name, and closes with OK. The static Show wraps the whole round trip and
 * turns a cancel or the Empty entry into an empty string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Windows;

namespace Cymevio.Database.Logic.Gui.Snippet.Dialogs;

/// <summary>
/// A snippet selection dialog.
/// </summary>
public class TemplateSelectionDialog : Form
{
    #region Data Members ---------------------------------------------------------

    readonly TemplateManager snipManager = new TemplateManager();
    string snippetFolder = string.Empty;
    /// <summary>
    /// When true, LoadSnippets puts the "Empty" entry first, so it becomes the preselected row.
    /// </summary>
    private bool emptyItem = true;
    /// <summary>
    /// File pattern passed to FindSnippets; both shown constructors replace this default.
    /// </summary>
    private string ext = "*.*";

    public bool openSqlEditor = true;

    #endregion

    #region Constructors ---------------------------------------------------------

    /// <summary>
    /// Constructor
    /// </summary>
    public TemplateSelectionDialog(string snippetFol, string ext)
    {
        // Here the fields are set before InitializeComponent, and in the other constructor after
        // it; either order works because only LoadSnippets reads them, and it runs last.
        this.snippetFolder = snippetFol;
        this.ext = ext;
        this.InitializeComponent();
        LoadSnippets();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public TemplateSelectionDialog(string snippetFol,
                                    bool emptyItem,
                                    string title,
                                    string ext)
    {
        this.InitializeComponent();
        this.Text = title;
        this.ext = ext;
        this.snippetFolder = snippetFol;
        this.emptyItem = emptyItem;
        this.LoadSnippets();
    }

    /// <summary>
    /// The templates of templatePath, or of sharedPath while templatePath does not exist yet.
    /// </summary>
    public TemplateSelectionDialog(string sharedPath, string templatePath, bool emptyItem, string title, string ext)
        : this(Directory.Exists(templatePath) ? templatePath : sharedPath, emptyItem, title, ext)
    {
    }

    /// <summary>
    /// Picks a template of sharedPath\Templates\subFolder and returns its text ("" when
    /// cancelled or for the Empty entry, listed even when the folder is missing).
    /// </summary>
    public static string Show(Cymevio.Framework.Services.IMainService mainService, string sharedPath, string subFolder, out bool cancelled)
    {
        // The folder is sharedPath\Templates\subFolder; the Empty entry is listed regardless, so
        // the dialog can still return when that folder is missing.
        using (var dlg = new TemplateSelectionDialog(Path.Combine(sharedPath, "Templates", subFolder), true, "Templates", "*.*"))
        {
            // Any result other than OK, including closing the window, counts as cancelled; a null
            // service shows the dialog without an owner.
            cancelled = dlg.ShowDialog(mainService == null ? null : mainService.MainForm) != DialogResult.OK;
            // TemplateContent stays null for the Empty entry because ReadAndSetName skips an empty
            // path, so ?? turns it into an empty string.
            return cancelled ? string.Empty : dlg.TemplateContent ?? string.Empty;
        }
    }

    #endregion

    #region Properties --------------------------------------------------

    // Gets the selected filepath.
    private string selectedFilePath = string.Empty;

    public string SelectedFilePath
    {
        get
        {
            return this.selectedFilePath;
        }
    }

    // Gets/sets the selected template name
    public string TemplateName { get; set; }

    // Gets/sets the selected template content.
    public string TemplateContent { get; set; }

    #endregion

    #region Methods --------------------------------------------------------

    /// <summary>
    /// Items are only appended, never cleared, so a further call adds a second copy of every entry.
    /// </summary>
    public void LoadSnippets()
    {
        if (this.emptyItem)
        {
            this.AddEmptyItem();
        }

        // A missing folder is reported in red in the path label and leaves only the Empty entry,
        // if that was requested.
        if (!Directory.Exists(this.snippetFolder))
        {
            this.lbPath.ForeColor = Color.Red;
            this.lbPath.Text = $"The path '{this.snippetFolder}' doesn't exist.";
            return;
        }

        this.lbPath.Text = $"Path:{this.snippetFolder}";

        var files = this.snipManager.FindSnippets(this.snippetFolder, this.ext);
        foreach (var file in files)
        {
            this.AddItem(file);
        }

        // Preselects the first row so OK works without a click: the Empty entry when it exists,
        // otherwise the first file.
        if (this.listView1.Items.Count > 0)
        {
            this.listView1.Items[0].Selected = true;
        }
    }

    private void AddEmptyItem()
    {
        var item = new ListViewItem();
        item.ImageIndex = 0;
        // An empty Tag marks this entry; GetSelectedItem passes it on as the path, and
        // ReadAndSetName then reads nothing.
        item.Tag = "";
        item.Text = "Empty";
        this.listView1.Items.Add(item);
    }

    private void AddItem(string file)
    {
        var item = new ListViewItem();
        item.ImageIndex = 0;
        // Tag keeps the full path for reading later, while the visible columns show the file name
        // and the path.
        item.Tag = file;
        item.Text = Path.GetFileName(file);
        item.SubItems.Add(file);
        this.listView1.Items.Add(item);
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
        this.Close();
        this.DialogResult = DialogResult.Cancel;
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
        GetSelectedItem();
    }

    /// <summary>
    /// Reads the whole file and replaces every "$Name" with the entered name, e.g. "CREATE TABLE
    /// $Name" with name Orders becomes "CREATE TABLE Orders"; an empty path leaves TemplateContent
    /// as it was.
    /// </summary>
    private void ReadAndSetName(string name, string tempPath)
    {
        if (tempPath.Length == 0)
        {
            return;
        }

        using (var sr = new StreamReader(tempPath))
        {
            TemplateContent = sr.ReadToEnd();
            TemplateContent = TemplateContent.Replace("$Name", name);
        }
    }

    private void listView1_DoubleClick(object sender, System.EventArgs e)
    {
        this.GetSelectedItem();
    }

    private void GetSelectedItem()
    {
        // Reached when the user has cleared the preselected row; the dialog then stays open.
        if (this.listView1.SelectedItems.Count == 0)
        {
            MessageBox.Show("Please select an item.", "Select item",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
            return;
        }

        var item = this.listView1.SelectedItems[0];
        this.selectedFilePath = (string)item.Tag;
        // The name is taken from the text box even for the Empty entry, where no file is read and
        // no replacement happens.
        this.TemplateName = tbName.Text;
        this.ReadAndSetName(this.TemplateName, this.selectedFilePath);
        // OK is what Show tests to decide the dialog was not cancelled.
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void btnOpenFolder_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Opens the folder in Windows Explorer; a failure to start it is shown as a message
            // instead of propagating.
            Process.Start("explorer.exe", this.snippetFolder);
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    } 
    #endregion

    #region Windows Form Designer generated code ---------------------------

    private IContainer components;
    private ImageList imageList1;
    private Label lbPath;
    private ButtonX btnOK;
    private ButtonX btnCancel;
    private ListViewEx listView1;
    private TextBoxX tbName;
    private Label label1;
    private ButtonX btnOpenFolder;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private SingleLine singleLine1;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(TemplateSelectionDialog));
        this.imageList1 = new ImageList(this.components);
        this.lbPath = new Label();
        this.btnOK = new ButtonX();
        this.btnCancel = new ButtonX();
        this.listView1 = new ListViewEx();
        this.tbName = new TextBoxX();
        this.label1 = new Label();
        this.btnOpenFolder = new ButtonX();
        this.columnHeader1 = new ColumnHeader();
        this.columnHeader2 = new ColumnHeader();
        this.singleLine1 = new SingleLine();
        this.SuspendLayout();
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
        this.imageList1.TransparentColor = Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "filenew.png");
        // 
        // lbPath
        // 
        this.lbPath.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.lbPath.Location = new Point(4, 391);
        this.lbPath.Name = "lbPath";
        this.lbPath.Size = new Size(630, 31);
        this.lbPath.TabIndex = 3;
        this.lbPath.Text = "...";
        // 
        // btnOK
        // 
        this.btnOK.AccessibleRole = AccessibleRole.PushButton;
        this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnOK.ColorTable = eButtonColor.OrangeWithBackground;
        this.btnOK.Location = new Point(450, 438);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new Size(96, 26);
        this.btnOK.Style = eDotNetBarStyle.StyleManagerControlled;
        this.btnOK.TabIndex = 4;
        this.btnOK.Text = "OK";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.AccessibleRole = AccessibleRole.PushButton;
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
        this.btnCancel.Location = new Point(556, 438);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(78, 26);
        this.btnCancel.Style = eDotNetBarStyle.StyleManagerControlled;
        this.btnCancel.TabIndex = 5;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // listView1
        // 
        this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.listView1.Border.Class = "ListViewBorder";
        this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
        this.listView1.LargeImageList = this.imageList1;
        this.listView1.Location = new Point(4, 32);
        this.listView1.Name = "listView1";
        this.listView1.Size = new Size(630, 344);
        this.listView1.SmallImageList = this.imageList1;
        this.listView1.TabIndex = 6;
        this.listView1.UseCompatibleStateImageBehavior = false;
        this.listView1.View = View.Details;
        this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
        // 
        // tbName
        // 
        this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tbName.Border.Class = "TextBoxBorder";
        this.tbName.Location = new Point(82, 6);
        this.tbName.Name = "tbName";
        this.tbName.Size = new Size(198, 20);
        this.tbName.TabIndex = 7;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(10, 9);
        this.label1.Name = "label1";
        this.label1.Size = new Size(38, 13);
        this.label1.TabIndex = 8;
        this.label1.Text = "Name:";
        // 
        // btnOpenFolder
        // 
        this.btnOpenFolder.AccessibleRole = AccessibleRole.PushButton;
        this.btnOpenFolder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.btnOpenFolder.ColorTable = eButtonColor.OrangeWithBackground;
        this.btnOpenFolder.Location = new Point(11, 438);
        this.btnOpenFolder.Name = "btnOpenFolder";
        this.btnOpenFolder.Size = new Size(137, 26);
        this.btnOpenFolder.Style = eDotNetBarStyle.StyleManagerControlled;
        this.btnOpenFolder.TabIndex = 9;
        this.btnOpenFolder.Text = "Open Folder";
        this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
        // 
        // columnHeader1
        // 
        this.columnHeader1.Text = "Name";
        this.columnHeader1.Width = 200;
        // 
        // columnHeader2
        // 
        this.columnHeader2.Text = "Path";
        this.columnHeader2.Width = 400;
        // 
        // singleLine1
        // 
        this.singleLine1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.singleLine1.Location = new Point(4, 425);
        this.singleLine1.Name = "singleLine1";
        this.singleLine1.Size = new Size(630, 11);
        this.singleLine1.TabIndex = 10;
        // 
        // TemplateSelectionDialog
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(642, 473);
        this.Controls.Add(this.singleLine1);
        this.Controls.Add(this.btnOpenFolder);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.tbName);
        this.Controls.Add(this.listView1);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.lbPath);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new Size(604, 488);
        this.Name = "TemplateSelectionDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Template Manager";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
