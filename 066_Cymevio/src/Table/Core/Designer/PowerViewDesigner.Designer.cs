namespace Cymevio.Table.Core.Designer
{
    partial class PowerViewDesigner
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.btnAddColumn = new DevComponents.DotNetBar.ButtonX();
            this.btnRemColumn = new DevComponents.DotNetBar.ButtonX();
            this.lvColumns = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.gbDataField = new System.Windows.Forms.GroupBox();
            this.btnEditFooter = new DevComponents.DotNetBar.ButtonX();
            this.btnRemFooter = new DevComponents.DotNetBar.ButtonX();
            this.btnAddFooter = new DevComponents.DotNetBar.ButtonX();
            this.lvFooters = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnEditColumn = new DevComponents.DotNetBar.ButtonX();
            this.btnEditCond = new DevComponents.DotNetBar.ButtonX();
            this.bntRemCond = new DevComponents.DotNetBar.ButtonX();
            this.lvConditions = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.bntAddCond = new DevComponents.DotNetBar.ButtonX();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.viewControl = new Cymevio.Table.Core.Controls.PowerViewViewer();
            this.propertyGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnGetColumns = new DevComponents.DotNetBar.ButtonX();
            this.cbTables = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnSave1 = new DevComponents.DotNetBar.ButtonItem();
            this.gbDataField.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddColumn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAddColumn.Image = global::Cymevio.Table.Core.Properties.Resources.add16;
            this.btnAddColumn.Location = new System.Drawing.Point(195, 19);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(68, 23);
            this.btnAddColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddColumn.TabIndex = 5;
            this.btnAddColumn.Text = "Add";
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            // 
            // btnRemColumn
            // 
            this.btnRemColumn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemColumn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRemColumn.Image = global::Cymevio.Table.Core.Properties.Resources.delete16;
            this.btnRemColumn.Location = new System.Drawing.Point(195, 48);
            this.btnRemColumn.Name = "btnRemColumn";
            this.btnRemColumn.Size = new System.Drawing.Size(68, 23);
            this.btnRemColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemColumn.TabIndex = 7;
            this.btnRemColumn.Text = "Remove";
            this.btnRemColumn.Click += new System.EventHandler(this.btnRemoveColumn_Click);
            // 
            // lvColumns
            // 
            this.lvColumns.AllowDrop = true;
            this.lvColumns.Border.Class = "ListViewBorder";
            this.lvColumns.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.lvColumns.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvColumns.FullRowSelect = true;
            this.lvColumns.Location = new System.Drawing.Point(6, 14);
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.Size = new System.Drawing.Size(182, 288);
            this.lvColumns.TabIndex = 10;
            this.lvColumns.UseCompatibleStateImageBehavior = false;
            this.lvColumns.View = System.Windows.Forms.View.Details;
            this.lvColumns.SelectedIndexChanged += new System.EventHandler(this.lvDataField_SelectedIndexChanged);
            this.lvColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvDataField_DragDrop);
            this.lvColumns.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvDataField_DragEnter);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Column";
            this.columnHeader4.Width = 180;
            // 
            // gbDataField
            // 
            this.gbDataField.Controls.Add(this.btnEditFooter);
            this.gbDataField.Controls.Add(this.btnRemFooter);
            this.gbDataField.Controls.Add(this.btnAddFooter);
            this.gbDataField.Controls.Add(this.lvFooters);
            this.gbDataField.Controls.Add(this.btnEditColumn);
            this.gbDataField.Controls.Add(this.btnEditCond);
            this.gbDataField.Controls.Add(this.btnRemColumn);
            this.gbDataField.Controls.Add(this.btnAddColumn);
            this.gbDataField.Controls.Add(this.lvColumns);
            this.gbDataField.Controls.Add(this.bntRemCond);
            this.gbDataField.Controls.Add(this.lvConditions);
            this.gbDataField.Controls.Add(this.bntAddCond);
            this.gbDataField.Location = new System.Drawing.Point(7, 66);
            this.gbDataField.Name = "gbDataField";
            this.gbDataField.Size = new System.Drawing.Size(281, 592);
            this.gbDataField.TabIndex = 13;
            this.gbDataField.TabStop = false;
            this.gbDataField.Text = "Columns";
            // 
            // btnEditFooter
            // 
            this.btnEditFooter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditFooter.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEditFooter.Image = global::Cymevio.Table.Core.Properties.Resources.edit161;
            this.btnEditFooter.Location = new System.Drawing.Point(195, 484);
            this.btnEditFooter.Name = "btnEditFooter";
            this.btnEditFooter.Size = new System.Drawing.Size(68, 23);
            this.btnEditFooter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditFooter.TabIndex = 25;
            this.btnEditFooter.Text = "Edit";
            this.btnEditFooter.Click += new System.EventHandler(this.btnEditFooter_Click);
            // 
            // btnRemFooter
            // 
            this.btnRemFooter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemFooter.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRemFooter.Image = global::Cymevio.Table.Core.Properties.Resources.delete16;
            this.btnRemFooter.Location = new System.Drawing.Point(196, 455);
            this.btnRemFooter.Name = "btnRemFooter";
            this.btnRemFooter.Size = new System.Drawing.Size(67, 23);
            this.btnRemFooter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemFooter.TabIndex = 24;
            this.btnRemFooter.Text = "Remove";
            this.btnRemFooter.Click += new System.EventHandler(this.btnRemFooter_Click);
            // 
            // btnAddFooter
            // 
            this.btnAddFooter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddFooter.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAddFooter.Image = global::Cymevio.Table.Core.Properties.Resources.add16;
            this.btnAddFooter.Location = new System.Drawing.Point(195, 426);
            this.btnAddFooter.Name = "btnAddFooter";
            this.btnAddFooter.Size = new System.Drawing.Size(67, 23);
            this.btnAddFooter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddFooter.TabIndex = 23;
            this.btnAddFooter.Text = "Add";
            this.btnAddFooter.Click += new System.EventHandler(this.btnAddFooter_Click);
            // 
            // lvFooters
            // 
            this.lvFooters.AllowDrop = true;
            this.lvFooters.Border.Class = "ListViewBorder";
            this.lvFooters.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvFooters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvFooters.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvFooters.FullRowSelect = true;
            this.lvFooters.Location = new System.Drawing.Point(6, 426);
            this.lvFooters.Name = "lvFooters";
            this.lvFooters.Size = new System.Drawing.Size(182, 113);
            this.lvFooters.SmallImageList = this.imageList;
            this.lvFooters.TabIndex = 22;
            this.lvFooters.UseCompatibleStateImageBehavior = false;
            this.lvFooters.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Footers";
            this.columnHeader1.Width = 180;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnEditColumn
            // 
            this.btnEditColumn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditColumn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEditColumn.Image = global::Cymevio.Table.Core.Properties.Resources.edit161;
            this.btnEditColumn.Location = new System.Drawing.Point(196, 77);
            this.btnEditColumn.Name = "btnEditColumn";
            this.btnEditColumn.Size = new System.Drawing.Size(67, 23);
            this.btnEditColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditColumn.TabIndex = 21;
            this.btnEditColumn.Text = "Edit";
            this.btnEditColumn.Click += new System.EventHandler(this.btnEditColumn_Click);
            // 
            // btnEditCond
            // 
            this.btnEditCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditCond.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEditCond.Image = global::Cymevio.Table.Core.Properties.Resources.edit161;
            this.btnEditCond.Location = new System.Drawing.Point(196, 366);
            this.btnEditCond.Name = "btnEditCond";
            this.btnEditCond.Size = new System.Drawing.Size(67, 23);
            this.btnEditCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditCond.TabIndex = 20;
            this.btnEditCond.Text = "Edit";
            this.btnEditCond.Click += new System.EventHandler(this.btnEditCond_Click);
            // 
            // bntRemCond
            // 
            this.bntRemCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bntRemCond.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bntRemCond.Image = global::Cymevio.Table.Core.Properties.Resources.delete16;
            this.bntRemCond.Location = new System.Drawing.Point(196, 337);
            this.bntRemCond.Name = "bntRemCond";
            this.bntRemCond.Size = new System.Drawing.Size(67, 23);
            this.bntRemCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bntRemCond.TabIndex = 17;
            this.bntRemCond.Text = "Remove";
            this.bntRemCond.Click += new System.EventHandler(this.bntRemoveCondition_Click);
            // 
            // lvConditions
            // 
            this.lvConditions.AllowDrop = true;
            this.lvConditions.Border.Class = "ListViewBorder";
            this.lvConditions.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvConditions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5});
            this.lvConditions.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.Location = new System.Drawing.Point(6, 308);
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new System.Drawing.Size(182, 112);
            this.lvConditions.SmallImageList = this.imageList;
            this.lvConditions.TabIndex = 15;
            this.lvConditions.UseCompatibleStateImageBehavior = false;
            this.lvConditions.View = System.Windows.Forms.View.Details;
            this.lvConditions.SelectedIndexChanged += new System.EventHandler(this.lvConditions_SelectedIndexChanged);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Conditions";
            this.columnHeader5.Width = 180;
            // 
            // bntAddCond
            // 
            this.bntAddCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bntAddCond.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bntAddCond.Image = global::Cymevio.Table.Core.Properties.Resources.add16;
            this.bntAddCond.Location = new System.Drawing.Point(196, 308);
            this.bntAddCond.Name = "bntAddCond";
            this.bntAddCond.Size = new System.Drawing.Size(67, 23);
            this.bntAddCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bntAddCond.TabIndex = 16;
            this.bntAddCond.Text = "Add";
            this.bntAddCond.Click += new System.EventHandler(this.bntAddCondition_Click);
            // 
            // btnSave
            // 
            this.btnSave.BeginGroup = true;
            this.btnSave.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(917, 673);
            this.panel1.TabIndex = 16;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.viewControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.gbDataField);
            this.splitContainer1.Size = new System.Drawing.Size(917, 673);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.TabIndex = 16;
            // 
            // viewControl
            // 
            this.viewControl.AppService = null;
            this.viewControl.connService = null;
            this.viewControl.dataService = null;
            this.viewControl.DbConnection = null;
            this.viewControl.DbProvider = null;
            this.viewControl.docItem = null;
            this.viewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewControl.editorService = null;
            this.viewControl.fileSys = null;
            this.viewControl.hint = null;
            this.viewControl.iapp = null;
            this.viewControl.ifsp = null;
            this.viewControl.InitShield = false;
            this.viewControl.IsDirty = false;
            this.viewControl.Location = new System.Drawing.Point(0, 0);
            this.viewControl.mainService = null;
            this.viewControl.MainService = null;
            this.viewControl.ModuleName = null;
            this.viewControl.Name = "viewControl";
            this.viewControl.ProjectItem = null;
            this.viewControl.provider = null;
            this.viewControl.Size = new System.Drawing.Size(358, 671);
            this.viewControl.TabIndex = 9;
            this.viewControl.Title = "";
            this.viewControl.UsesBlockingAnimation = false;
            // 
            // propertyGrid
            // 
            this.propertyGrid.GridLinesColor = System.Drawing.Color.WhiteSmoke;
            this.propertyGrid.Location = new System.Drawing.Point(294, 70);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(237, 474);
            this.propertyGrid.TabIndex = 23;
            this.propertyGrid.Text = "advPropertyGrid1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnGetColumns);
            this.groupBox1.Controls.Add(this.cbTables);
            this.groupBox1.Location = new System.Drawing.Point(7, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(524, 56);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Source";
            // 
            // btnGetColumns
            // 
            this.btnGetColumns.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGetColumns.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGetColumns.Location = new System.Drawing.Point(430, 19);
            this.btnGetColumns.Name = "btnGetColumns";
            this.btnGetColumns.Size = new System.Drawing.Size(58, 23);
            this.btnGetColumns.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnGetColumns.TabIndex = 20;
            this.btnGetColumns.Text = "Retrieve";
            this.btnGetColumns.Tooltip = "Retrieve Columns";
            this.btnGetColumns.Click += new System.EventHandler(this.btnGetColumns_Click);
            // 
            // cbTables
            // 
            this.cbTables.DisplayMember = "Text";
            this.cbTables.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTables.FormattingEnabled = true;
            this.cbTables.ItemHeight = 14;
            this.cbTables.Location = new System.Drawing.Point(6, 20);
            this.cbTables.Name = "cbTables";
            this.cbTables.Size = new System.Drawing.Size(418, 20);
            this.cbTables.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbTables.TabIndex = 16;
            this.cbTables.SelectedIndexChanged += new System.EventHandler(this.cbTables_SelectedIndexChanged);
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSave1});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(917, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 17;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            this.bar1.Closing += new DevComponents.DotNetBar.DotNetBarManager.BarClosingEventHandler(this.bar1_Closing);
            // 
            // btnSave1
            // 
            this.btnSave1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSave1.Image = global::Cymevio.Table.Core.Properties.Resources.save16;
            this.btnSave1.Name = "btnSave1";
            this.btnSave1.Text = "Save";
            this.btnSave1.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // PowerViewDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Name = "PowerViewDesigner";
            this.Size = new System.Drawing.Size(917, 698);
            this.Load += new System.EventHandler(this.CrossTableDesigner_Load);
            this.gbDataField.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.ButtonX btnAddColumn;
        private DevComponents.DotNetBar.ButtonX btnRemColumn;
        private Cymevio.Table.Core.Controls.PowerViewViewer viewControl;
        private DevComponents.DotNetBar.Controls.ListViewEx lvColumns;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.GroupBox gbDataField;
        private DevComponents.DotNetBar.ButtonItem btnSave;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnSave1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbTables;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.ButtonX bntRemCond;
        private DevComponents.DotNetBar.ButtonX bntAddCond;
        private DevComponents.DotNetBar.ButtonX btnEditCond;
        private DevComponents.DotNetBar.ButtonX btnEditColumn;
        private System.Windows.Forms.ImageList imageList;
        private DevComponents.DotNetBar.ButtonX btnGetColumns;
        private DevComponents.DotNetBar.AdvPropertyGrid propertyGrid;
        private DevComponents.DotNetBar.Controls.ListViewEx lvFooters;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private DevComponents.DotNetBar.Controls.ListViewEx lvConditions;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private DevComponents.DotNetBar.ButtonX btnAddFooter;
        private DevComponents.DotNetBar.ButtonX btnEditFooter;
        private DevComponents.DotNetBar.ButtonX btnRemFooter;
    }
}
