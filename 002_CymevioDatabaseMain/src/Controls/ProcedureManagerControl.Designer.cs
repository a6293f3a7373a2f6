using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Common.Framework.Controls;

namespace Cymevio.Database.Main.Controls
{
    partial class ProcedureManagerControl : BaseWorkControl
    {
        private IContainer components;
        private ColumnHeader chName;
        public ImageList imageList;
        public ListViewEx listView;
        private ContextMenuStrip menuStrip;
        private ToolStripMenuItem miNew;
        private ToolStripMenuItem miDelete;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miSelectAll;
        private ImageList largeImageList;
        public AdvPropertyGrid propertyGrid;
        private ToolStripMenuItem miCopy;
        private ToolStripMenuItem miCreateScript;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem miCopyDefinition;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem miRefresh;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem miEdit;
        private Bar buttonBar;
        private ButtonItem gbNew;
        private ButtonItem gbEdit;
        private ButtonItem gbDelete;
        private ButtonItem gbRefresh;
        private LabelItem LblInfo;
        private ButtonItem gbDetail;
        private ButtonItem gbList;
        private ButtonItem gbIcon;
        private Panel detailsPanel;
        private ExpandableSplitter expandableSplitter1;
        private ButtonItem gbParameter;
        private ToolStripMenuItem miParameter;
        private ToolStripSeparator toolStripSeparator5;
        private ColumnHeader SchemaName;
        private ColumnHeader CatalogName;
        private TextBoxItem txtSearch;
        private ToolStripMenuItem miExecute;
        private ToolStripMenuItem miExecuteInputOutput;
        private ToolStripSeparator toolStripSeparator2;
        private ButtonItem gbExecute;
        private ToolStripMenuItem miExecuteText;
        private ButtonItem gbExecute1;
        private ButtonItem gbExecute2;
        private ButtonItem gbScriptNew;
        private ToolStripSeparator toolStripSeparator1;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void Initialize()
        {
            components = new Container();
            ComponentResourceManager componentResourceManager =
                new ComponentResourceManager(typeof(ProcedureManagerControl));
            listView = new ListViewEx();
            chName = new ColumnHeader();
            SchemaName = new ColumnHeader();
            CatalogName = new ColumnHeader();
            menuStrip = new ContextMenuStrip(components);
            miExecute = new ToolStripMenuItem();
            miExecuteInputOutput = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            miExecuteText = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            miParameter = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            miCopy = new ToolStripMenuItem();
            miCreateScript = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            miCopyDefinition = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            miNew = new ToolStripMenuItem();
            miEdit = new ToolStripMenuItem();
            miDelete = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            miSelectAll = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            miRefresh = new ToolStripMenuItem();
            largeImageList = new ImageList(components);
            imageList = new ImageList(components);
            propertyGrid = new AdvPropertyGrid();
            buttonBar = new Bar();
            gbNew = new ButtonItem();
            gbEdit = new ButtonItem();
            gbDelete = new ButtonItem();
            gbRefresh = new ButtonItem();
            gbExecute = new ButtonItem();
            gbExecute1 = new ButtonItem();
            gbExecute2 = new ButtonItem();
            gbScriptNew = new ButtonItem();
            gbParameter = new ButtonItem();
            LblInfo = new LabelItem();
            txtSearch = new TextBoxItem();
            gbDetail = new ButtonItem();
            gbList = new ButtonItem();
            gbIcon = new ButtonItem();
            detailsPanel = new Panel();
            expandableSplitter1 = new ExpandableSplitter();
            menuStrip.SuspendLayout();
            ((ISupportInitialize)propertyGrid).BeginInit();
            ((ISupportInitialize)buttonBar).BeginInit();
            detailsPanel.SuspendLayout();
            SuspendLayout();

            #region listView
            listView.Border.Class = "ListViewBorder";
            listView.Border.CornerType = eCornerType.Square;
            listView.Columns.AddRange(new[] { chName, SchemaName, CatalogName });
            listView.ContextMenuStrip = menuStrip;
            listView.Dock = DockStyle.Fill;
            listView.FullRowSelect = true;
            listView.LargeImageList = largeImageList;
            listView.Location = new System.Drawing.Point(0, 25);
            listView.Name = "listView";
            listView.Size = new System.Drawing.Size(831, 530);
            listView.SmallImageList = imageList;
            listView.TabIndex = 1;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            listView.SelectedIndexChanged += listView_SelectedIndexChanged;
            listView.MouseDoubleClick += listView_MouseDoubleClick;
            // 
            // chName
            // 
            chName.Text = "Name";
            chName.Width = 350;
            // 
            // SchemaName
            // 
            SchemaName.Text = "Schema";
            SchemaName.Width = 150;
            // 
            // CatalogName
            // 
            CatalogName.Text = "Catalog";
            CatalogName.Width = 150;
            #endregion

            #region listView menu strip
            menuStrip.Items.AddRange(
                new ToolStripItem[]
                    {
                        miExecute, miExecuteInputOutput, toolStripSeparator1, miExecuteText, toolStripSeparator2,
                        miParameter, toolStripSeparator3, miCopy, toolStripSeparator5, miNew, miEdit, miDelete,
                        toolStripSeparator6, miSelectAll, toolStripSeparator7, miRefresh
                    });
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new System.Drawing.Size(198, 260);
            // 
            // miExecute
            // 
            miExecute.Image = Images.Execute1;
            miExecute.Name = "miExecute";
            miExecute.Size = new System.Drawing.Size(197, 22);
            miExecute.Text = "Execute";
            miExecute.Click += miExecute_Click;
            // 
            // miExecuteInputOutput
            // 
            miExecuteInputOutput.Image = Images.Datasource_Execute;
            miExecuteInputOutput.Name = "miExecuteInputOutput";
            miExecuteInputOutput.Size = new System.Drawing.Size(197, 22);
            miExecuteInputOutput.Text = "Execute Input Output Procedure...";
            miExecuteInputOutput.Click += btnView_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(194, 6);
            // 
            // miExecuteText
            // 
            miExecuteText.Image = Images.Execute_New;
            miExecuteText.Name = "miExecuteText";
            miExecuteText.Size = new System.Drawing.Size(197, 22);
            miExecuteText.Text = "Execute Text...";
            miExecuteText.Click += miExecuteText_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(194, 6);
            // 
            // miParameter
            // 
            miParameter.Name = "miParameter";
            miParameter.Size = new System.Drawing.Size(197, 22);
            miParameter.Text = "Procedure Parameter...";
            miParameter.Click += miParameter_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(194, 6);
            // 
            // miCopy
            // 
            miCopy.DropDownItems.AddRange(new ToolStripItem[]
                                              {
                                                  miCreateScript, toolStripSeparator4, miCopyDefinition
                                              });
            miCopy.Image = Images.sql_script_new16;
            miCopy.Name = "miCopy";
            miCopy.ShortcutKeys = Keys.Control | Keys.C;
            miCopy.Size = new System.Drawing.Size(197, 22);
            miCopy.Text = "CopyText";
            // 
            // miCreateScript
            // 
            miCreateScript.Name = "miCreateScript";
            miCreateScript.ShortcutKeys = Keys.Control | Keys.S;
            miCreateScript.Size = new System.Drawing.Size(169, 22);
            miCreateScript.Text = "Create Script";
            miCreateScript.Click += miCreateScript_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(166, 6);
            // 
            // miCopyDefinition
            // 
            miCopyDefinition.Name = "miCopyDefinition";
            miCopyDefinition.ShortcutKeys = Keys.Control | Keys.D;
            miCopyDefinition.Size = new System.Drawing.Size(169, 22);
            miCopyDefinition.Text = "Copy Definition";
            miCopyDefinition.Click += miCopyDefinition_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(194, 6);
            // 
            // miNew
            // 
            miNew.Image = Images.new_document16;
            miNew.Name = "miNew";
            miNew.ShortcutKeys = Keys.Control | Keys.N;
            miNew.Size = new System.Drawing.Size(197, 22);
            miNew.Text = "New Procedure";
            miNew.Click += btnNew_Click;
            // 
            // miEdit
            // 
            miEdit.Image = Images.edit16;
            miEdit.Name = "miEdit";
            miEdit.ShortcutKeys = Keys.Control | Keys.E;
            miEdit.Size = new System.Drawing.Size(197, 22);
            miEdit.Text = "Edit Procedure";
            miEdit.Click += btnEdit_Click;
            // 
            // miDelete
            // 
            miDelete.Image = Images.delete_16;
            miDelete.Name = "miDelete";
            miDelete.ShortcutKeys = Keys.Delete;
            miDelete.Size = new System.Drawing.Size(197, 22);
            miDelete.Text = "Delete";
            miDelete.Click += btnDelete_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(194, 6);
            // 
            // miSelectAll
            // 
            miSelectAll.Image = Images.select16_h;
            miSelectAll.Name = "miSelectAll";
            miSelectAll.ShortcutKeys = Keys.Control | Keys.A;
            miSelectAll.Size = new System.Drawing.Size(197, 22);
            miSelectAll.Text = "Select All";
            miSelectAll.Click += miSelectAll_Click;
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(194, 6);
            // 
            // miRefresh
            // 
            miRefresh.Image = Images.refresh_16x16;
            miRefresh.Name = "miRefresh";
            miRefresh.ShortcutKeys = Keys.F5;
            miRefresh.Size = new System.Drawing.Size(197, 22);
            miRefresh.Text = "Refresh";
            miRefresh.Click += btnRefresh_Click;
            #endregion

            #region imageList
            // 
            // largeImageList
            // 
            largeImageList.ImageStream =
                ((ImageListStreamer)(componentResourceManager.GetObject("largeImageList.ImageStream")));
            largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            largeImageList.Images.SetKeyName(0, "user_gray.png");
            // 
            // imageList
            // 
            imageList.ImageStream = ((ImageListStreamer)(componentResourceManager.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            imageList.Images.SetKeyName(0, "user_gray.png");
            #endregion

            #region propertyGrid
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.GridLinesColor = System.Drawing.Color.LightGray;
            propertyGrid.Location = new System.Drawing.Point(0, 0);
            propertyGrid.Name = "propertyGrid";
            propertyGrid.Size = new System.Drawing.Size(221, 530);
            propertyGrid.TabIndex = 0;
            propertyGrid.Text = "advPropertyGrid1";
            #endregion

            #region buttonBar
            buttonBar.Dock = DockStyle.Top;
            buttonBar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            buttonBar.Items.AddRange(new BaseItem[]
                                         {
                                             gbNew, gbEdit, gbDelete, gbRefresh, gbExecute, gbScriptNew,
                                             gbParameter, LblInfo, txtSearch, gbDetail, gbList, gbIcon
                                         });
            buttonBar.Location = new System.Drawing.Point(0, 0);
            buttonBar.Name = "buttonBar";
            buttonBar.Size = new System.Drawing.Size(1058, 25);
            buttonBar.Stretch = true;
            buttonBar.Style = eDotNetBarStyle.StyleManagerControlled;
            buttonBar.TabIndex = 3;
            buttonBar.TabStop = false;
            buttonBar.Text = "bar1";
            buttonBar.ItemClick += buttonBar_ItemClick;
            // 
            // gbNew
            // 
            gbNew.ButtonStyle = eButtonStyle.ImageAndText;
            gbNew.Image = Images.new_document16;
            gbNew.Name = "gbNew";
            gbNew.Text = "New";
            gbNew.Tooltip = "Create New Procedure";
            gbNew.Click += btnNew_Click;
            // 
            // gbEdit
            // 
            gbEdit.ButtonStyle = eButtonStyle.ImageAndText;
            gbEdit.Image = Images.edit16;
            gbEdit.Name = "gbEdit";
            gbEdit.Text = "Edit";
            gbEdit.Tooltip = "Edit Selected Procedure";
            gbEdit.Click += btnEdit_Click;
            // 
            // gbDelete
            // 
            gbDelete.ButtonStyle = eButtonStyle.ImageAndText;
            gbDelete.Image = Images.delete_16;
            gbDelete.Name = "gbDelete";
            gbDelete.Text = "Delete";
            gbDelete.Click += btnDelete_Click;
            // 
            // buttonRefresh
            // 
            gbRefresh.BeginGroup = true;
            gbRefresh.ButtonStyle = eButtonStyle.ImageAndText;
            gbRefresh.Image = Images.refresh_16x16;
            gbRefresh.Name = "buttonRefresh";
            gbRefresh.Text = "Refresh";
            gbRefresh.Click += btnRefresh_Click;
            // 
            // gbButtonExecute
            // 
            gbExecute.AutoExpandOnClick = true;
            gbExecute.BeginGroup = true;
            gbExecute.ButtonStyle = eButtonStyle.ImageAndText;
            gbExecute.Image = Images.Execute1;
            gbExecute.Name = "gbButtonExecute";
            gbExecute.SubItems.AddRange(new BaseItem[] { gbExecute1, gbExecute2 });
            gbExecute.Text = "Execute";
            // 
            // gbExecute1
            // 
            gbExecute1.Image = Images.Execute1;
            gbExecute1.Name = "gbExecute1";
            gbExecute1.Text = "Execute";
            gbExecute1.Click += miExecute_Click;
            // 
            // gbExecute2
            // 
            gbExecute2.BeginGroup = true;
            gbExecute2.Image = Images.Datasource_Execute;
            gbExecute2.Name = "gbExecute2";
            gbExecute2.Text = "Execute Input Output Procedure...";
            gbExecute2.Click += btnView_Click;
            // 
            // gbScriptNew
            // 
            gbScriptNew.ButtonStyle = eButtonStyle.ImageAndText;
            gbScriptNew.Image = Images.Execute_New;
            gbScriptNew.Name = "gbScriptNew";
            gbScriptNew.Text = "Script New";
            gbScriptNew.Click += miExecuteText_Click;
            // 
            // gbParameter
            // 
            gbParameter.BeginGroup = true;
            gbParameter.Name = "gbParameter";
            gbParameter.Text = "Parameters";
            gbParameter.Tooltip = "Procedure Parameters";
            gbParameter.Click += miParameter_Click;
            // 
            // gbDetail
            // 
            gbDetail.BeginGroup = true;
            gbDetail.Image = Images.application_view_detail;
            gbDetail.ItemAlignment = eItemAlignment.Far;
            gbDetail.Name = "gbDetail";
            gbDetail.Text = "Detailed List";
            gbDetail.Tooltip = "Change tables' information view to Details";
            gbDetail.Click += miDetail_Click;
            // 
            // gbList
            // 
            gbList.Image = Images.application_view_icons;
            gbList.ItemAlignment = eItemAlignment.Far;
            gbList.Name = "gbList";
            gbList.Text = "List View";
            gbList.Tooltip = "Change tables to simple List";
            gbList.Click += miList_Click;
            // 
            // gbIcon
            // 
            gbIcon.Image = Images.application_view_tile;
            gbIcon.ItemAlignment = eItemAlignment.Far;
            gbIcon.Name = "gbIcon";
            gbIcon.Text = "Tile View";
            gbIcon.Tooltip = "Change to tile View";
            gbIcon.Click += miTile_Click;
            #endregion

            #region LblInfo
            LblInfo.ItemAlignment = eItemAlignment.Far;
            LblInfo.Name = "LblInfo";
            LblInfo.Text = "(0)";
            #endregion

            #region txtSearch
            txtSearch.ItemAlignment = eItemAlignment.Far;
            txtSearch.Name = "txtSearch";
            txtSearch.TextAlign = HorizontalAlignment.Left;
            txtSearch.TextBoxWidth = 80;
            txtSearch.WatermarkColor = System.Drawing.SystemColors.GrayText;
            txtSearch.WatermarkText = "Search...";
            txtSearch.TextChanged += txtSearch_TextChanged;
            #endregion

            #region detailspanel
            detailsPanel.Controls.Add(propertyGrid);
            detailsPanel.Dock = DockStyle.Right;
            detailsPanel.Location = new System.Drawing.Point(837, 25);
            detailsPanel.Name = "detailsPanel";
            detailsPanel.Size = new System.Drawing.Size(221, 530);
            detailsPanel.TabIndex = 4;
            // 
            // expandableSplitter1
            // 
            expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            expandableSplitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
            expandableSplitter1.Dock = DockStyle.Right;
            expandableSplitter1.ExpandableControl = detailsPanel;
            expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            expandableSplitter1.Location = new System.Drawing.Point(831, 25);
            expandableSplitter1.Name = "expandableSplitter1";
            expandableSplitter1.Size = new System.Drawing.Size(6, 530);
            expandableSplitter1.Style = eSplitterStyle.Office2007;
            expandableSplitter1.TabIndex = 5;
            expandableSplitter1.TabStop = false;
            #endregion

            #region ProcedureManagerControl
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listView);
            Controls.Add(expandableSplitter1);
            Controls.Add(detailsPanel);
            Controls.Add(buttonBar);
            Name = "ProcedureManagerControl";
            Size = new System.Drawing.Size(1058, 555);
            menuStrip.ResumeLayout(false);
            ((ISupportInitialize)propertyGrid).EndInit();
            ((ISupportInitialize)buttonBar).EndInit();
            detailsPanel.ResumeLayout(false);
            ResumeLayout(false);
            #endregion
        }
        #endregion
    }
}
