namespace Cymevio.Business.Statistics
{
    partial class StatisticsDesigner
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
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
            this.gbDataField = new System.Windows.Forms.GroupBox();
            this.btnEditFooter = new DevComponents.DotNetBar.ButtonX();
            this.btnRemFooter = new DevComponents.DotNetBar.ButtonX();
            this.btnAddSta = new DevComponents.DotNetBar.ButtonX();
            this.lvStaFields = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnEditCond = new DevComponents.DotNetBar.ButtonX();
            this.bntRemCond = new DevComponents.DotNetBar.ButtonX();
            this.lvConditions = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.bntAddCond = new DevComponents.DotNetBar.ButtonX();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.viewControl = new Cymevio.Business.Statistics.StatisticsViewer();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.lvSource = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnGetColumns = new DevComponents.DotNetBar.ButtonX();
            this.rtfQuery = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.rbQuery = new System.Windows.Forms.RadioButton();
            this.rbTable = new System.Windows.Forms.RadioButton();
            this.cbTables = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnSave1 = new DevComponents.DotNetBar.ButtonItem();
            this.gbDataField.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbDataField
            // 
            this.gbDataField.Controls.Add(this.btnEditFooter);
            this.gbDataField.Controls.Add(this.btnRemFooter);
            this.gbDataField.Controls.Add(this.btnAddSta);
            this.gbDataField.Controls.Add(this.lvStaFields);
            this.gbDataField.Controls.Add(this.btnEditCond);
            this.gbDataField.Controls.Add(this.bntRemCond);
            this.gbDataField.Controls.Add(this.lvConditions);
            this.gbDataField.Controls.Add(this.bntAddCond);
            this.gbDataField.Location = new System.Drawing.Point(5, 113);
            this.gbDataField.Name = "gbDataField";
            this.gbDataField.Size = new System.Drawing.Size(290, 390);
            this.gbDataField.TabIndex = 13;
            this.gbDataField.TabStop = false;
            this.gbDataField.Text = "Statistic Fields and Operations";
            // 
            // btnEditFooter
            // 
            this.btnEditFooter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditFooter.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEditFooter.Image = global::Cymevio.Business.Table.Properties.Resources.edit161;
            this.btnEditFooter.Location = new System.Drawing.Point(219, 77);
            this.btnEditFooter.Name = "btnEditFooter";
            this.btnEditFooter.Size = new System.Drawing.Size(64, 23);
            this.btnEditFooter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditFooter.TabIndex = 25;
            this.btnEditFooter.Text = "Edit";
            this.btnEditFooter.Click += new System.EventHandler(this.btnEditFooter_Click);
            // 
            // btnRemFooter
            // 
            this.btnRemFooter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemFooter.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRemFooter.Image = global::Cymevio.Business.Table.Properties.Resources.delete16;
            this.btnRemFooter.Location = new System.Drawing.Point(219, 48);
            this.btnRemFooter.Name = "btnRemFooter";
            this.btnRemFooter.Size = new System.Drawing.Size(65, 23);
            this.btnRemFooter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemFooter.TabIndex = 24;
            this.btnRemFooter.Text = "Remove";
            this.btnRemFooter.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnRemFooter.Click += new System.EventHandler(this.btnRemFooter_Click);
            // 
            // btnAddSta
            // 
            this.btnAddSta.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddSta.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAddSta.Image = global::Cymevio.Business.Table.Properties.Resources.add16;
            this.btnAddSta.Location = new System.Drawing.Point(219, 19);
            this.btnAddSta.Name = "btnAddSta";
            this.btnAddSta.Size = new System.Drawing.Size(65, 23);
            this.btnAddSta.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddSta.TabIndex = 23;
            this.btnAddSta.Text = "Add";
            this.btnAddSta.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnAddSta.Click += new System.EventHandler(this.btnAddFooter_Click);
            // 
            // lvStaFields
            // 
            this.lvStaFields.AllowDrop = true;
            // 
            // 
            // 
            this.lvStaFields.Border.Class = "ListViewBorder";
            this.lvStaFields.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvStaFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvStaFields.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvStaFields.FullRowSelect = true;
            this.lvStaFields.Location = new System.Drawing.Point(9, 19);
            this.lvStaFields.Name = "lvStaFields";
            this.lvStaFields.ShowGroups = false;
            this.lvStaFields.Size = new System.Drawing.Size(204, 241);
            this.lvStaFields.TabIndex = 22;
            this.lvStaFields.UseCompatibleStateImageBehavior = false;
            this.lvStaFields.View = System.Windows.Forms.View.Details;
            this.lvStaFields.SelectedIndexChanged += new System.EventHandler(this.lvDataField_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Statistics Fields";
            this.columnHeader1.Width = 180;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnEditCond
            // 
            this.btnEditCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditCond.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnEditCond.Image = global::Cymevio.Business.Table.Properties.Resources.edit161;
            this.btnEditCond.Location = new System.Drawing.Point(218, 324);
            this.btnEditCond.Name = "btnEditCond";
            this.btnEditCond.Size = new System.Drawing.Size(65, 23);
            this.btnEditCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditCond.TabIndex = 20;
            this.btnEditCond.Text = "Edit";
            this.btnEditCond.Click += new System.EventHandler(this.btnEditCond_Click);
            // 
            // bntRemCond
            // 
            this.bntRemCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bntRemCond.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bntRemCond.Image = global::Cymevio.Business.Table.Properties.Resources.delete16;
            this.bntRemCond.Location = new System.Drawing.Point(218, 295);
            this.bntRemCond.Margin = new System.Windows.Forms.Padding(0);
            this.bntRemCond.Name = "bntRemCond";
            this.bntRemCond.Size = new System.Drawing.Size(65, 23);
            this.bntRemCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bntRemCond.TabIndex = 17;
            this.bntRemCond.Text = "Remove";
            this.bntRemCond.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.bntRemCond.UseMnemonic = false;
            this.bntRemCond.Click += new System.EventHandler(this.bntRemoveCondition_Click);
            // 
            // lvConditions
            // 
            this.lvConditions.AllowDrop = true;
            // 
            // 
            // 
            this.lvConditions.Border.Class = "ListViewBorder";
            this.lvConditions.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvConditions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5});
            this.lvConditions.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.Location = new System.Drawing.Point(8, 266);
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new System.Drawing.Size(204, 112);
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
            this.bntAddCond.Image = global::Cymevio.Business.Table.Properties.Resources.add16;
            this.bntAddCond.Location = new System.Drawing.Point(218, 266);
            this.bntAddCond.Name = "bntAddCond";
            this.bntAddCond.Size = new System.Drawing.Size(65, 23);
            this.bntAddCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bntAddCond.TabIndex = 16;
            this.bntAddCond.Text = "Add";
            this.bntAddCond.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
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
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer1.Panel2.Controls.Add(this.lvSource);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.gbDataField);
            this.splitContainer1.Size = new System.Drawing.Size(917, 673);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.TabIndex = 16;
            // 
            // viewControl
            // 
            this.viewControl.DbProvider = null;
            this.viewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewControl.IsDirty = false;
            this.viewControl.Location = new System.Drawing.Point(0, 0);
            this.viewControl.Name = "viewControl";
            this.viewControl.Size = new System.Drawing.Size(358, 671);
            this.viewControl.TabIndex = 9;
            this.viewControl.Title = "";
            this.viewControl.UsesBlockingAnimation = false;
            this.viewControl.Click += new System.EventHandler(this.dataGrid_Click);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.Location = new System.Drawing.Point(7, 509);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(541, 159);
            this.propertyGrid.TabIndex = 25;
            // 
            // lvSource
            // 
            this.lvSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.lvSource.Border.Class = "ListViewBorder";
            this.lvSource.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvSource.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lvSource.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvSource.FullRowSelect = true;
            this.lvSource.Location = new System.Drawing.Point(301, 113);
            this.lvSource.Name = "lvSource";
            this.lvSource.Size = new System.Drawing.Size(247, 390);
            this.lvSource.TabIndex = 24;
            this.lvSource.UseCompatibleStateImageBehavior = false;
            this.lvSource.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Source Columns";
            this.columnHeader2.Width = 200;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnGetColumns);
            this.groupBox1.Controls.Add(this.rtfQuery);
            this.groupBox1.Controls.Add(this.rbQuery);
            this.groupBox1.Controls.Add(this.rbTable);
            this.groupBox1.Controls.Add(this.cbTables);
            this.groupBox1.Location = new System.Drawing.Point(7, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(541, 103);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Source";
            // 
            // btnGetColumns
            // 
            this.btnGetColumns.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGetColumns.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGetColumns.Location = new System.Drawing.Point(473, 45);
            this.btnGetColumns.Name = "btnGetColumns";
            this.btnGetColumns.Size = new System.Drawing.Size(62, 23);
            this.btnGetColumns.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnGetColumns.TabIndex = 20;
            this.btnGetColumns.Text = "Retrieve";
            this.btnGetColumns.Tooltip = "Retrieve Columns";
            this.btnGetColumns.Click += new System.EventHandler(this.btnGetColumns_Click);
            // 
            // rtfQuery
            // 
            // 
            // 
            // 
            this.rtfQuery.BackgroundStyle.Class = "RichTextBoxBorder";
            this.rtfQuery.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rtfQuery.Location = new System.Drawing.Point(24, 45);
            this.rtfQuery.Name = "rtfQuery";
            this.rtfQuery.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang3079{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft " +
    "Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.rtfQuery.Size = new System.Drawing.Size(443, 51);
            this.rtfQuery.TabIndex = 19;
            this.rtfQuery.TextChanged += new System.EventHandler(this.rtfQuery_TextChanged);
            // 
            // rbQuery
            // 
            this.rbQuery.AutoSize = true;
            this.rbQuery.Location = new System.Drawing.Point(7, 55);
            this.rbQuery.Name = "rbQuery";
            this.rbQuery.Size = new System.Drawing.Size(14, 13);
            this.rbQuery.TabIndex = 18;
            this.rbQuery.TabStop = true;
            this.rbQuery.UseVisualStyleBackColor = true;
            this.rbQuery.CheckedChanged += new System.EventHandler(this.rbQuery_CheckedChanged);
            // 
            // rbTable
            // 
            this.rbTable.AutoSize = true;
            this.rbTable.Location = new System.Drawing.Point(6, 26);
            this.rbTable.Name = "rbTable";
            this.rbTable.Size = new System.Drawing.Size(14, 13);
            this.rbTable.TabIndex = 17;
            this.rbTable.TabStop = true;
            this.rbTable.UseVisualStyleBackColor = true;
            this.rbTable.CheckedChanged += new System.EventHandler(this.rbTable_CheckedChanged);
            // 
            // cbTables
            // 
            this.cbTables.DisplayMember = "Text";
            this.cbTables.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTables.FormattingEnabled = true;
            this.cbTables.ItemHeight = 14;
            this.cbTables.Location = new System.Drawing.Point(24, 20);
            this.cbTables.Name = "cbTables";
            this.cbTables.Size = new System.Drawing.Size(443, 20);
            this.cbTables.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbTables.TabIndex = 16;
            this.cbTables.SelectedIndexChanged += new System.EventHandler(this.cbTables_SelectedIndexChanged);
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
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
            this.btnSave1.Image = global::Cymevio.Business.Table.Properties.Resources.save16;
            this.btnSave1.Name = "btnSave1";
            this.btnSave1.Text = "Save";
            this.btnSave1.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // StatisticsDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Name = "StatisticsDesigner";
            this.Size = new System.Drawing.Size(917, 698);
            this.Load += new System.EventHandler(this.PivotTableDesigner_Load);
            this.gbDataField.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
