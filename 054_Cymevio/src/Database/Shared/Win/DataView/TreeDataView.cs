/*
 * Shows a query result as a multi-column expandable tree and offers copy, export, save, report,
 * edit and delete actions on it. A host first calls one of the InitControl overloads to supply the
 * message, application and main services. It then calls PopulateData with the connection, the
 * result tree and the command text. That call clears the previous view, picks a visualizer helper
 * for the provider, derives ObjectName from the command and renders the top level. Deeper levels
 * are built only when a childless node is first expanded. Toolbar and context-menu handlers mostly
 * forward to inherited operations or to MongoDataViewHelper static methods, passing the provider
 * and ObjectName as the target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;

using Cymevio.Database.Logic;
using Cymevio.Database.Logic.Win;
using Cymevio.Database.Logic.Win.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Logic;

using Cymevio.Framework.Services;

using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Common.Shared.Win;
using Cymevio.Common.Utility;

using Cymevio.Database.Provider.Logic;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class TreeDataView : BaseTreeDataView
    {
        private bool supportsPaging;
        private bool canEditData;

        public TreeDataView()
        {
            InitializeComponent();
            treeView.AlternateRowColor = Color.WhiteSmoke;
            // Gives the inherited class this designer-created tree, so inherited operations such
            // as CopyAll, Export and SearchData act on it; it must come after InitializeComponent,
            // which creates the control.
            base.treeView = treeView;
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Pulls every service from the provider but leaves dataViewHelper as it is;
        /// PopulateData(ConnectionData, ...) later replaces the helper anyway, so call one
        /// InitControl overload before any handler that shows dialogs through ims.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider serviceProvider)
        {
            ims = serviceProvider.GetService<IMessageService>();
            iapp = serviceProvider.GetService<IApplicationService>();
            ifsp = serviceProvider;
            mainService = ifsp.GetService<IMainService>();
        }

        /// <summary>
        /// Takes the services directly and starts with a MongoDataViewHelper; the IFileSystem
        /// argument is not stored.
        /// </summary>
        public void InitControl(IFrameworkServiceProvider ifsp, IApplicationService appSvc, Framework.Services.IMainService mainSvc, IMessageService ims, IFileSystem ifs)
        {
            dataViewHelper = new MongoDataViewHelper();
            this.ifsp = ifsp;
            iapp = appSvc;
            this.mainService = mainSvc;
            this.ims = ims;
        }

        /// <summary>
        /// Drops the reference to the current result and removes every node; it runs at the start
        /// of each PopulateData call, so nodes from the previous result never mix with the new one,
        /// and again on Dispose.
        /// </summary>
        public override void DisposeResources()
        {
            if (dataTree != null)
            {
                dataTree = null;
            }
            if (treeView != null)
            {
                treeView.Nodes.Clear();
            }
            base.DisposeResources();
        }

        /// <summary>
        /// Replaces the whole view with a new result; name is the command text, shown in the
        /// description label and parsed for the object name used by edit, delete and report.
        /// </summary>
        public void PopulateData(ConnectionData cd, Objects.DataTree data , string name)
        {
            DisposeResources();
            this.dataTree = data;
            // A null connection leaves DbProvider null, and the helper factory below then receives
            // null.
            DbProvider = cd?.DbProvider;
            jsonCommand = name ?? "";

            // The helper is chosen per provider and data, replacing any helper set in InitControl.
            dataViewHelper = DataViewHelperFactory.CreateObjectVisualizer(DbProvider, data);
            ObjectName = "Result";
            // ObjectName is the text between the first and second dots: "db.users.find({})" gives
            // index 3 and index1 8, so "users". With one dot, "db.users" finds no second dot and
            // becomes "db_users". With no dot, "users" stays "users". A null or empty name keeps
            // "Result".
            if (string.IsNullOrEmpty(name) == false)
            {
                int index = name.IndexOf('.') + 1;
                int index1 = name.IndexOf('.', index);
                if (index != -1 && index1 != -1)
                {
                    ObjectName = name.Substring(index, index1 - index);
                }
                else
                {
                    ObjectName = name.Replace(".", "_");
                }
            }
            // Long commands are cut to 150 characters plus "..." so the label stays short;
            // jsonCommand is never null here because a null name is stored as an empty string.
            lbDescription.Text = jsonCommand.Length < 150 ? jsonCommand : jsonCommand.Substring(0, 150) + "...";

            // rowsCountStr formats the number of top-level items; a null result clears the label
            // instead.
            if (dataTree != null)
            {
                lbItems.Text = string.Format(rowsCountStr, dataTree.Items.Count);
            }
            else lbItems.Text = "";
            

            // Renders only the top level; children are added later through treeView_BeforeExpand
            // by the same helper.
            this.dataViewHelper.Visualize(treeView, data, 1, false);
        }

        /// <summary>
        /// Re-renders from dataTreeCopy held by the inherited class rather than from the argument,
        /// then shows the count reported by the helper.
        /// </summary>
        public override void PopulateData(Objects.DataTree data)
        {
            this.dataViewHelper.Visualize(treeView, this.dataTreeCopy, 1, false);

            lbItems.Text = "Items:" + dataViewHelper.Count.ToString();
        }

        /// <summary>
        /// Records the cell under the mouse so the Copy menu action can copy just that cell; it is
        /// reset first, so a click that hits no node leaves nothing selected for copying.
        /// </summary>
        private void treeView_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            selectedCell = null;
            Point position = new Point(e.X, e.Y);
            Node node = treeView.GetNodeAt(position) ??  treeView.SelectedNode;
            if (node != null)
            {
                selectedCell = treeView.GetCellAt(position);
                
            }
        }

        private void copyAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyData();
        }

        /// <summary>
        /// Both visualizer dialogs are disposed after closing, and any failure is shown as an error
        /// dialog instead of reaching the caller.
        /// </summary>
        private void imageVisualizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (ImageVisualizerDialog dlg = new ImageVisualizerDialog(ims))
                {
                    dlg.ShowDialog();
                }
            }
            catch(Exception ex)
            {
                ims.ShowErrorDialog("Could not visualize the image. Reason:"+ ex.Message);
            }
        }

        private void textVisualizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (TextVisualizerDialog dlg = new TextVisualizerDialog(ims))
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        

        private void btnExport_Click_1(object sender, EventArgs e)
        {
            Export();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy(selectedCell);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            CopyData();
        }

        private void copyAllToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            CopyAll(treeView);
        }

        /// <summary>
        /// Renders the tree's client size into a bitmap and places it on the clipboard; errors,
        /// including clipboard access failures, go to an error dialog.
        /// </summary>
        private void btnCopyAsImage_Click(object sender, EventArgs e)
        {
            try
            {
                using (Bitmap bmp = new Bitmap(treeView.Width, treeView.Height))
                {
                    treeView.DrawToBitmap(bmp, new Rectangle(new Point(0, 0), bmp.Size));
                    Clipboard.SetImage(bmp);
                }
            }
            catch (Exception ex) { ims.ShowErrorDialog(ex); }
        }

        private System.Collections.Generic.List<object> GetSelectedList()
        {
            System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();

            

            return list;
        }

        private void CopyData()
        {
        }

        private void saveToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveData("", "All files (*.*)|*.*");
        }

        private void saveAsImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveData("", "PNG |*.png|JPEG |*.jpg|GIF |*.gif|TIFF|*.tiff|Bitmap|*.bmp|All files (*.*)|*.*");
        }

        /// <summary>
        /// Writes the first selected value to a file the user picks, but only when that value is a
        /// byte array; anything else gives a warning, and an empty selection does nothing.
        /// </summary>
        private void SaveData(string ext, string filter)
        {
            try
            {
                System.Collections.Generic.List<object> l = GetSelectedList();
                if (l.Count == 0)
                {
                    return;
                }

                object o = l[0];
                if ((o is byte[]) == false)
                {
                    ims.ShowWarningDialog("Could not save data as a file!");
                    return;
                }

                byte[] imageData = (byte[])o;
                // An empty file name from SaveFile skips writing; after a write, the user is asked
                // whether to open the file with its default program.
                string fileName = GuiUtil.SaveFile(ext, filter);
                if (fileName != string.Empty)
                {
                    File.WriteAllBytes(fileName, imageData);
                    NMessageBoxResult result = ims.ShowQuestionDialog("Do you want to open file?");
                    if (result == NMessageBoxResult.Yes)
                    {
                        Process.Start(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The four collapse and expand handlers act only on the selected node and do nothing when
        /// no node is selected.
        /// </summary>
        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node n = treeView.SelectedNode;
            if (n == null)
            {
                return;
            }
            n.CollapseAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node n = treeView.SelectedNode;
            if (n == null)
            {
                return;
            }
            n.ExpandAll();
        }

        private void collapseSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node n = treeView.SelectedNode;
            if (n == null)
            {
                return;
            }
            n.Collapse();
        }

        private void expandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node n = treeView.SelectedNode;
            if (n == null)
            {
                return;
            }
            n.Expand();
        }

        private void btnCopyImage_Click(object sender, EventArgs e)
        {
            CopyAsImage();
        }

        private void btnCopyAsJson_Click(object sender, EventArgs e)
        {
            CopyAsJson();
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            GuiHelper.ShowFullScreen(docItem, this, true);
        }

        /// <summary>
        /// Each text change re-runs the search with the full current text of the search box.
        /// </summary>
        private void textBoxItem1_TextChanged(object sender, EventArgs e)
        {
            SearchData(tbSearch.Text);
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            FilterData();
        }

        /// <summary>
        /// Set by treeView_NodeClick and read by the Copy menu handler.
        /// </summary>
        private DevComponents.AdvTree.Cell selectedCell = null;
        /// <summary>
        /// Children are built on demand: a node that already has children is left alone, so
        /// repeated expands do not add duplicates; otherwise the helper fills it from the object
        /// stored in its Tag.
        /// </summary>
        private void treeView_BeforeExpand(object sender, AdvTreeNodeCancelEventArgs e)
        {
            Node node = e.Node;
            if(node.HasChildNodes)
            {
                return;
            }

            this.dataViewHelper.Visualize(treeView, node, node.Tag, true);
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Deletion goes through the helper with the current provider and ObjectName as the
        /// collection; the selected node read here is not passed on.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Node node = treeView.SelectedNode;
            MongoDataViewHelper.DeleteDocuments(treeView, ims, provider, ObjectName);
        }

        /// <summary>
        /// The advanced editor and the text editor both start from the selected node and receive
        /// this control, the provider and ObjectName.
        /// </summary>
        private void editDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MongoDataViewHelper.EditWithAdvancedEditor(treeView.SelectedNode, this, provider, ifsp, ims, ObjectName);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            Node node = treeView.SelectedNode;
            MongoDataViewHelper.DeleteDocuments(treeView, ims, provider, ObjectName);
        }

        private void btnEditWithText_Click(object sender, EventArgs e)
        {
            MongoDataViewHelper.EditWithTextEditor(treeView.SelectedNode, this, provider, ifsp, ims, ObjectName);
        }

        /// <summary>
        /// Converts the top-level result items into a DataTable named after ObjectName, using a
        /// converter chosen by provider and item type, and passes it to ReportData; a missing
        /// result or a conversion failure ends in an error dialog.
        /// </summary>
        private void buttonItem6_Click(object sender, EventArgs e)
        {
            try
            {
                var converter = ObjecToDataSetConverterFactory.CreateConverter(DbProvider, this.dataTree.ItemType);

                DataTable dt = converter.ConvertToDataTable(this.dataTree.Items, ObjectName);
                dt.TableName = ObjectName;
                ReportData(dt);
            }
            catch(Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Return and Space toggle the selected node; expanding a childless node this way also
        /// triggers the on-demand loading in treeView_BeforeExpand.
        /// </summary>
        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            Node node = treeView.SelectedNode;
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                if (node != null)
                {
                    if (node.Expanded == true)
                    {
                        node.Collapse();
                    }
                    else
                    {
                        node.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Passes the object behind the selected node, not the node itself, to the inherited
        /// double-click handling.
        /// </summary>
        private void treeView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (treeView.SelectedNode == null)
            {
                return;
            }
            object o = treeView.SelectedNode.Tag;
            CellContentDoubleClick(o);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; DisposeResources runs
            // in both cases, before the inherited dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DisposeResources();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeDataView));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.btnDelete = new DevComponents.DotNetBar.ButtonItem();
            this.btnEdit = new DevComponents.DotNetBar.ButtonItem();
            this.btnEditAdvanced = new DevComponents.DotNetBar.ButtonItem();
            this.btnEditWithText = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopy = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopyImage = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopyAsJson = new DevComponents.DotNetBar.ButtonItem();
            this.btnFullScreen = new DevComponents.DotNetBar.ButtonItem();
            this.lbDescription = new DevComponents.DotNetBar.LabelItem();
            this.lbItems = new DevComponents.DotNetBar.LabelItem();
            this.tbSearch = new DevComponents.DotNetBar.TextBoxItem();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.editDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editWithTextEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.collapseSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.expandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeView = new DevComponents.AdvTree.AdvTree();
            this.columnHeaderDoc = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeaderValue = new DevComponents.AdvTree.ColumnHeader();
            this.chType = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            this.SuspendLayout();
            // 
            // bar1
            // 
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExport,
            this.buttonItem6,
            this.btnDelete,
            this.btnEdit,
            this.btnCopy,
            this.btnFullScreen,
            this.lbDescription,
            this.lbItems,
            this.tbSearch});
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabStop = false;
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Image;
            this.btnExport.Image = global::Cymevio.Database.Shared.Win.Images.export_data16_h;
            this.btnExport.Name = "btnExport";
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click_1);
            // 
            // buttonItem6
            // 
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Image;
            this.buttonItem6.Image = global::Cymevio.Database.Shared.Win.Images.Report16;
            this.buttonItem6.Name = "buttonItem6";
            resources.ApplyResources(this.buttonItem6, "buttonItem6");
            this.buttonItem6.Click += new System.EventHandler(this.buttonItem6_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BeginGroup = true;
            this.btnDelete.Image = global::Cymevio.Database.Shared.Win.Images.delete_16;
            this.btnDelete.Name = "btnDelete";
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.AutoExpandOnClick = true;
            this.btnEdit.BeginGroup = true;
            this.btnEdit.Image = global::Cymevio.Database.Shared.Win.Images.edit16;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnEditAdvanced,
            this.btnEditWithText});
            resources.ApplyResources(this.btnEdit, "btnEdit");
            // 
            // btnEditAdvanced
            // 
            this.btnEditAdvanced.Name = "btnEditAdvanced";
            resources.ApplyResources(this.btnEditAdvanced, "btnEditAdvanced");
            this.btnEditAdvanced.Click += new System.EventHandler(this.editDataToolStripMenuItem_Click);
            // 
            // btnEditWithText
            // 
            this.btnEditWithText.BeginGroup = true;
            this.btnEditWithText.Name = "btnEditWithText";
            resources.ApplyResources(this.btnEditWithText, "btnEditWithText");
            this.btnEditWithText.Click += new System.EventHandler(this.btnEditWithText_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = global::Cymevio.Database.Shared.Win.Images.copyhs;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCopyImage,
            this.btnCopyAsJson});
            resources.ApplyResources(this.btnCopy, "btnCopy");
            // 
            // btnCopyImage
            // 
            this.btnCopyImage.Name = "btnCopyImage";
            resources.ApplyResources(this.btnCopyImage, "btnCopyImage");
            this.btnCopyImage.Click += new System.EventHandler(this.btnCopyImage_Click);
            // 
            // btnCopyAsJson
            // 
            this.btnCopyAsJson.Name = "btnCopyAsJson";
            resources.ApplyResources(this.btnCopyAsJson, "btnCopyAsJson");
            this.btnCopyAsJson.Click += new System.EventHandler(this.btnCopyAsJson_Click);
            // 
            // btnFullScreen
            // 
            this.btnFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("btnFullScreen.Image")));
            this.btnFullScreen.Name = "btnFullScreen";
            resources.ApplyResources(this.btnFullScreen, "btnFullScreen");
            this.btnFullScreen.Visible = false;
            this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
            // 
            // lbDescription
            // 
            this.lbDescription.BeginGroup = true;
            this.lbDescription.ForeColor = System.Drawing.Color.Green;
            this.lbDescription.Name = "lbDescription";
            resources.ApplyResources(this.lbDescription, "lbDescription");
            // 
            // lbItems
            // 
            this.lbItems.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbItems.Name = "lbItems";
            resources.ApplyResources(this.lbItems, "lbItems");
            // 
            // tbSearch
            // 
            this.tbSearch.BeginGroup = true;
            this.tbSearch.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextBoxWidth = 120;
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.tbSearch.TextChanged += new System.EventHandler(this.textBoxItem1_TextChanged);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyAllToolStripMenuItem,
            this.toolStripSeparator3,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator4,
            this.editDataToolStripMenuItem,
            this.editWithTextEditorToolStripMenuItem,
            this.toolStripSeparator2,
            this.collapseSelectedToolStripMenuItem,
            this.collapseAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.expandToolStripMenuItem,
            this.expandAllToolStripMenuItem});
            this.contextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // copyAllToolStripMenuItem
            // 
            this.copyAllToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Images.copyhs;
            this.copyAllToolStripMenuItem.Name = "copyAllToolStripMenuItem";
            resources.ApplyResources(this.copyAllToolStripMenuItem, "copyAllToolStripMenuItem");
            this.copyAllToolStripMenuItem.Click += new System.EventHandler(this.copyAllToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::Cymevio.Database.Shared.Win.Images.delete_16;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // editDataToolStripMenuItem
            // 
            this.editDataToolStripMenuItem.Name = "editDataToolStripMenuItem";
            resources.ApplyResources(this.editDataToolStripMenuItem, "editDataToolStripMenuItem");
            this.editDataToolStripMenuItem.Click += new System.EventHandler(this.editDataToolStripMenuItem_Click);
            // 
            // editWithTextEditorToolStripMenuItem
            // 
            this.editWithTextEditorToolStripMenuItem.Name = "editWithTextEditorToolStripMenuItem";
            resources.ApplyResources(this.editWithTextEditorToolStripMenuItem, "editWithTextEditorToolStripMenuItem");
            this.editWithTextEditorToolStripMenuItem.Click += new System.EventHandler(this.btnEditWithText_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // collapseSelectedToolStripMenuItem
            // 
            this.collapseSelectedToolStripMenuItem.Name = "collapseSelectedToolStripMenuItem";
            resources.ApplyResources(this.collapseSelectedToolStripMenuItem, "collapseSelectedToolStripMenuItem");
            this.collapseSelectedToolStripMenuItem.Click += new System.EventHandler(this.collapseSelectedToolStripMenuItem_Click);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            resources.ApplyResources(this.collapseAllToolStripMenuItem, "collapseAllToolStripMenuItem");
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // expandToolStripMenuItem
            // 
            this.expandToolStripMenuItem.Name = "expandToolStripMenuItem";
            resources.ApplyResources(this.expandToolStripMenuItem, "expandToolStripMenuItem");
            this.expandToolStripMenuItem.Click += new System.EventHandler(this.expandToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            resources.ApplyResources(this.expandAllToolStripMenuItem, "expandAllToolStripMenuItem");
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // treeView
            // 
            this.treeView.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.treeView.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.treeView.BackgroundStyle.Class = "TreeBorderKey";
            this.treeView.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.treeView.Columns.Add(this.columnHeaderDoc);
            this.treeView.Columns.Add(this.columnHeaderValue);
            this.treeView.Columns.Add(this.chType);
            this.treeView.ContextMenuStrip = this.contextMenu;
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.DragDropEnabled = false;
            this.treeView.LicenseKey = "YOUR-LICENSE-KEY";
            this.treeView.MultiSelect = true;
            this.treeView.Name = "treeView";
            this.treeView.NodesConnector = this.nodeConnector1;
            this.treeView.NodeStyle = this.elementStyle1;
            this.treeView.PathSeparator = ";";
            this.treeView.Styles.Add(this.elementStyle1);
            this.treeView.BeforeExpand += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.treeView_NodeClick);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            this.treeView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDoubleClick);
            // 
            // columnHeaderDoc
            // 
            this.columnHeaderDoc.Name = "columnHeaderDoc";
            resources.ApplyResources(this.columnHeaderDoc, "columnHeaderDoc");
            this.columnHeaderDoc.Width.Absolute = 300;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.Name = "columnHeaderValue";
            resources.ApplyResources(this.columnHeaderValue, "columnHeaderValue");
            this.columnHeaderValue.Width.Absolute = 400;
            // 
            // chType
            // 
            this.chType.Name = "chType";
            resources.ApplyResources(this.chType, "chType");
            this.chType.Width.Absolute = 150;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // TreeDataView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.bar1);
            this.Name = "TreeDataView";
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Owns the context menu created by the designer and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.LabelItem lbItems;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem collapseAllToolStripMenuItem;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem collapseSelectedToolStripMenuItem;
        private ToolStripMenuItem expandToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private DevComponents.AdvTree.AdvTree treeView;
        private NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.ColumnHeader columnHeaderDoc;
        private DevComponents.AdvTree.ColumnHeader columnHeaderValue;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem copyAllToolStripMenuItem;
        private ButtonItem btnExport;
        private DevComponents.AdvTree.ColumnHeader chType;
        private DevComponents.DotNetBar.LabelItem lbDescription;
        private ButtonItem btnCopy;
        private ButtonItem btnCopyImage;
        private ButtonItem btnCopyAsJson;
        private ButtonItem btnDelete;
        private ButtonItem btnEdit;
        private ButtonItem btnFullScreen;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem editDataToolStripMenuItem;
        private ToolStripMenuItem editWithTextEditorToolStripMenuItem;
        private ButtonItem btnEditAdvanced;
        private ButtonItem btnEditWithText;
        private TextBoxItem tbSearch;
        private ButtonItem buttonItem6;

        /// <summary>
        /// Holds the command text from the last PopulateData call, or an empty string when none was
        /// given.
        /// </summary>
        private string jsonCommand = "";
    }
}
