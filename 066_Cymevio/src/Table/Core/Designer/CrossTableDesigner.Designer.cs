using Cymevio.Table.Core.CrossTable;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;



namespace Cymevio.Table.Core.Designer
{
    partial class CrossTableDesigner
    {
        
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvSource = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lvRows = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lvColumns = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.btnAddRow = new DevComponents.DotNetBar.ButtonX();
            this.btnRemoveColumn = new DevComponents.DotNetBar.ButtonX();
            this.btnRemoveRow = new DevComponents.DotNetBar.ButtonX();
            this.btnAddColumn = new DevComponents.DotNetBar.ButtonX();
            this.lvDataField = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.cbAggregates = new System.Windows.Forms.ComboBox();
            this.gbDataField = new System.Windows.Forms.GroupBox();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.btnEditCond = new DevComponents.DotNetBar.ButtonX();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.bntRemoveCond = new DevComponents.DotNetBar.ButtonX();
            this.lvConditions = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.bntAddCondition = new DevComponents.DotNetBar.ButtonX();
            this.gbColumns = new System.Windows.Forms.GroupBox();
            this.btnEditColumn = new DevComponents.DotNetBar.ButtonX();
            this.gbFields = new System.Windows.Forms.GroupBox();
            this.btnEditRow = new DevComponents.DotNetBar.ButtonX();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pivotTableViewerHost = new System.Windows.Forms.Integration.ElementHost();
            this.pivotTableControl = new CrossTableViewerControlWpf();
            this.cbTotal = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbSubTotal = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnGetColumns = new DevComponents.DotNetBar.ButtonX();
            this.cbTables = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnSave1 = new DevComponents.DotNetBar.ButtonItem();
            this.gbDataField.SuspendLayout();
            this.gbColumns.SuspendLayout();
            this.gbFields.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // lvSource
            // 
            this.lvSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSource.Border.Class = "ListViewBorder";
            this.lvSource.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvSource.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            // 
            // 
            // 
            this.lvSource.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvSource.FullRowSelect = true;
            this.lvSource.Location = new System.Drawing.Point(269, 67);
            this.lvSource.Name = "lvSource";
            this.lvSource.Size = new System.Drawing.Size(167, 452);
            this.lvSource.TabIndex = 2;
            this.lvSource.UseCompatibleStateImageBehavior = false;
            this.lvSource.View = System.Windows.Forms.View.Details;
            this.lvSource.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvSource_ItemDrag);
            this.lvSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSource_DragDrop);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Source Columns";
            this.columnHeader1.Width = 158;
            // 
            // lvRows
            // 
            this.lvRows.AllowDrop = true;
            // 
            // 
            // 
            this.lvRows.Border.Class = "ListViewBorder";
            this.lvRows.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvRows.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            // 
            // 
            // 
            this.lvRows.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvRows.FullRowSelect = true;
            this.lvRows.Location = new System.Drawing.Point(6, 19);
            this.lvRows.Name = "lvRows";
            this.lvRows.Size = new System.Drawing.Size(184, 100);
            this.lvRows.TabIndex = 3;
            this.lvRows.UseCompatibleStateImageBehavior = false;
            this.lvRows.View = System.Windows.Forms.View.Details;
            this.lvRows.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvRows_DragDrop);
            this.lvRows.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvRows_DragEnter);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Rows";
            this.columnHeader2.Width = 180;
            // 
            // lvColumns
            // 
            this.lvColumns.AllowDrop = true;
            // 
            // 
            // 
            this.lvColumns.Border.Class = "ListViewBorder";
            this.lvColumns.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            // 
            // 
            // 
            this.lvColumns.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvColumns.FullRowSelect = true;
            this.lvColumns.Location = new System.Drawing.Point(6, 16);
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.Size = new System.Drawing.Size(183, 100);
            this.lvColumns.TabIndex = 4;
            this.lvColumns.UseCompatibleStateImageBehavior = false;
            this.lvColumns.View = System.Windows.Forms.View.Details;
            this.lvColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragDrop);
            this.lvColumns.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvColumns_DragEnter);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Columns";
            this.columnHeader3.Width = 180;
            // 
            // btnAddRow
            // 
            this.btnAddRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddRow.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnAddRow.Location = new System.Drawing.Point(196, 19);
            this.btnAddRow.Name = "btnAddRow";
            this.btnAddRow.Size = new System.Drawing.Size(55, 23);
            this.btnAddRow.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddRow.TabIndex = 5;
            this.btnAddRow.Text = "< Add";
            this.btnAddRow.Click += new System.EventHandler(this.btnAddRow_Click);
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemoveColumn.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnRemoveColumn.Location = new System.Drawing.Point(195, 48);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(55, 23);
            this.btnRemoveColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemoveColumn.TabIndex = 6;
            this.btnRemoveColumn.Text = "Remove >";
            this.btnRemoveColumn.Click += new System.EventHandler(this.btnRemoveColumn_Click);
            // 
            // btnRemoveRow
            // 
            this.btnRemoveRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemoveRow.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnRemoveRow.Location = new System.Drawing.Point(196, 48);
            this.btnRemoveRow.Name = "btnRemoveRow";
            this.btnRemoveRow.Size = new System.Drawing.Size(55, 23);
            this.btnRemoveRow.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnRemoveRow.TabIndex = 7;
            this.btnRemoveRow.Text = "Remove >";
            this.btnRemoveRow.Click += new System.EventHandler(this.btnRemoveRow_Click);
            // 
            // btnAddColumn
            // 
            this.btnAddColumn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAddColumn.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnAddColumn.Location = new System.Drawing.Point(195, 19);
            this.btnAddColumn.Name = "btnAddColumn";
            this.btnAddColumn.Size = new System.Drawing.Size(55, 23);
            this.btnAddColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnAddColumn.TabIndex = 8;
            this.btnAddColumn.Text = "< Add";
            this.btnAddColumn.Click += new System.EventHandler(this.btnAddColumn_Click);
            // 
            // lvDataField
            // 
            this.lvDataField.AllowDrop = true;
            // 
            // 
            // 
            this.lvDataField.Border.Class = "ListViewBorder";
            this.lvDataField.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvDataField.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            // 
            // 
            // 
            this.lvDataField.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvDataField.FullRowSelect = true;
            this.lvDataField.Location = new System.Drawing.Point(6, 14);
            this.lvDataField.Name = "lvDataField";
            this.lvDataField.Size = new System.Drawing.Size(182, 76);
            this.lvDataField.TabIndex = 10;
            this.lvDataField.UseCompatibleStateImageBehavior = false;
            this.lvDataField.View = System.Windows.Forms.View.Details;
            this.lvDataField.SelectedIndexChanged += new System.EventHandler(this.lvDataField_SelectedIndexChanged);
            this.lvDataField.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvDataField_DragDrop);
            this.lvDataField.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvDataField_DragEnter);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Column";
            this.columnHeader4.Width = 180;
            // 
            // cbAggregates
            // 
            this.cbAggregates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAggregates.FormattingEnabled = true;
            this.cbAggregates.Location = new System.Drawing.Point(6, 19);
            this.cbAggregates.Name = "cbAggregates";
            this.cbAggregates.Size = new System.Drawing.Size(243, 21);
            this.cbAggregates.TabIndex = 11;
            this.cbAggregates.SelectedIndexChanged += new System.EventHandler(this.cbAggregates_SelectedIndexChanged);
            // 
            // gbDataField
            // 
            this.gbDataField.Controls.Add(this.buttonX3);
            this.gbDataField.Controls.Add(this.btnEditCond);
            this.gbDataField.Controls.Add(this.buttonX1);
            this.gbDataField.Controls.Add(this.buttonX2);
            this.gbDataField.Controls.Add(this.lvDataField);
            this.gbDataField.Controls.Add(this.bntRemoveCond);
            this.gbDataField.Controls.Add(this.lvConditions);
            this.gbDataField.Controls.Add(this.bntAddCondition);
            this.gbDataField.Location = new System.Drawing.Point(8, 323);
            this.gbDataField.Name = "gbDataField";
            this.gbDataField.Size = new System.Drawing.Size(255, 196);
            this.gbDataField.TabIndex = 13;
            this.gbDataField.TabStop = false;
            this.gbDataField.Text = "Data Field";
            // 
            // buttonX3
            // 
            this.buttonX3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX3.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX3.Location = new System.Drawing.Point(194, 67);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.Size = new System.Drawing.Size(55, 23);
            this.buttonX3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX3.TabIndex = 21;
            this.buttonX3.Text = "Edit";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            // 
            // btnEditCond
            // 
            this.btnEditCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditCond.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnEditCond.Location = new System.Drawing.Point(194, 162);
            this.btnEditCond.Name = "btnEditCond";
            this.btnEditCond.Size = new System.Drawing.Size(55, 23);
            this.btnEditCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditCond.TabIndex = 20;
            this.btnEditCond.Text = "Edit";
            this.btnEditCond.Click += new System.EventHandler(this.btnEditCond_Click);
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX1.Location = new System.Drawing.Point(194, 41);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(55, 23);
            this.buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX1.TabIndex = 13;
            this.buttonX1.Text = "Remove >";
            this.buttonX1.Click += new System.EventHandler(this.btnRemoveDataField_Click);
            // 
            // buttonX2
            // 
            this.buttonX2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX2.Location = new System.Drawing.Point(194, 14);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(55, 23);
            this.buttonX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX2.TabIndex = 14;
            this.buttonX2.Text = "< Add";
            this.buttonX2.Click += new System.EventHandler(this.btnAddDataField_Click);
            // 
            // bntRemoveCond
            // 
            this.bntRemoveCond.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bntRemoveCond.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bntRemoveCond.Location = new System.Drawing.Point(194, 133);
            this.bntRemoveCond.Name = "bntRemoveCond";
            this.bntRemoveCond.Size = new System.Drawing.Size(55, 23);
            this.bntRemoveCond.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bntRemoveCond.TabIndex = 17;
            this.bntRemoveCond.Text = "Remove";
            this.bntRemoveCond.Click += new System.EventHandler(this.bntRemoveCondition_Click);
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
            // 
            // 
            // 
            this.lvConditions.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.Location = new System.Drawing.Point(6, 104);
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new System.Drawing.Size(182, 81);
            this.lvConditions.SmallImageList = this.imageList;
            this.lvConditions.TabIndex = 15;
            this.lvConditions.UseCompatibleStateImageBehavior = false;
            this.lvConditions.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Conditions";
            this.columnHeader5.Width = 180;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bntAddCondition
            // 
            this.bntAddCondition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bntAddCondition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bntAddCondition.Location = new System.Drawing.Point(194, 104);
            this.bntAddCondition.Name = "bntAddCondition";
            this.bntAddCondition.Size = new System.Drawing.Size(55, 23);
            this.bntAddCondition.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bntAddCondition.TabIndex = 16;
            this.bntAddCondition.Text = "Add";
            this.bntAddCondition.Click += new System.EventHandler(this.bntAddCondition_Click);
            // 
            // gbColumns
            // 
            this.gbColumns.Controls.Add(this.btnEditColumn);
            this.gbColumns.Controls.Add(this.lvColumns);
            this.gbColumns.Controls.Add(this.btnRemoveColumn);
            this.gbColumns.Controls.Add(this.btnAddColumn);
            this.gbColumns.Location = new System.Drawing.Point(7, 192);
            this.gbColumns.Name = "gbColumns";
            this.gbColumns.Size = new System.Drawing.Size(256, 125);
            this.gbColumns.TabIndex = 14;
            this.gbColumns.TabStop = false;
            this.gbColumns.Text = "Colum Fields";
            // 
            // btnEditColumn
            // 
            this.btnEditColumn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditColumn.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnEditColumn.Location = new System.Drawing.Point(195, 77);
            this.btnEditColumn.Name = "btnEditColumn";
            this.btnEditColumn.Size = new System.Drawing.Size(55, 23);
            this.btnEditColumn.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditColumn.TabIndex = 22;
            this.btnEditColumn.Text = "Edit";
            this.btnEditColumn.Click += new System.EventHandler(this.btnEditColumn_Click);
            // 
            // gbFields
            // 
            this.gbFields.Controls.Add(this.btnEditRow);
            this.gbFields.Controls.Add(this.lvRows);
            this.gbFields.Controls.Add(this.btnAddRow);
            this.gbFields.Controls.Add(this.btnRemoveRow);
            this.gbFields.Location = new System.Drawing.Point(6, 60);
            this.gbFields.Name = "gbFields";
            this.gbFields.Size = new System.Drawing.Size(257, 126);
            this.gbFields.TabIndex = 15;
            this.gbFields.TabStop = false;
            this.gbFields.Text = "Row Fields";
            // 
            // btnEditRow
            // 
            this.btnEditRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnEditRow.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnEditRow.Location = new System.Drawing.Point(196, 77);
            this.btnEditRow.Name = "btnEditRow";
            this.btnEditRow.Size = new System.Drawing.Size(55, 23);
            this.btnEditRow.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnEditRow.TabIndex = 21;
            this.btnEditRow.Text = "Edit";
            this.btnEditRow.Click += new System.EventHandler(this.btnEditRow_Click);
            // 
            // btnSave
            // 
            this.btnSave.BeginGroup = true;
            this.btnSave.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRefresh.Image = global::Cymevio.Table.Core.Properties.Resources.Refresh;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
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
            this.splitContainer1.Panel1.Controls.Add(this.pivotTableViewerHost);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitContainer1.Panel2.Controls.Add(this.cbTotal);
            this.splitContainer1.Panel2.Controls.Add(this.cbSubTotal);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.gbFields);
            this.splitContainer1.Panel2.Controls.Add(this.lvSource);
            this.splitContainer1.Panel2.Controls.Add(this.gbDataField);
            this.splitContainer1.Panel2.Controls.Add(this.gbColumns);
            this.splitContainer1.Size = new System.Drawing.Size(917, 673);
            this.splitContainer1.SplitterDistance = 461;
            this.splitContainer1.TabIndex = 16;
            // 
            // pivotTableViewerHost
            // 
            this.pivotTableViewerHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pivotTableViewerHost.Location = new System.Drawing.Point(0, 0);
            this.pivotTableViewerHost.Name = "pivotTableViewerHost";
            this.pivotTableViewerHost.Size = new System.Drawing.Size(459, 671);
            this.pivotTableViewerHost.TabIndex = 0;
            this.pivotTableViewerHost.Child = this.pivotTableControl;
            // 
            // cbTotal
            // 
            // 
            // 
            // 
            this.cbTotal.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbTotal.Location = new System.Drawing.Point(10, 591);
            this.cbTotal.Name = "cbTotal";
            this.cbTotal.Size = new System.Drawing.Size(100, 19);
            this.cbTotal.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbTotal.TabIndex = 22;
            this.cbTotal.Text = "Add Total";
            this.cbTotal.CheckedChanged += new System.EventHandler(this.cbTotal_CheckedChanged);
            // 
            // cbSubTotal
            // 
            // 
            // 
            // 
            this.cbSubTotal.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cbSubTotal.Location = new System.Drawing.Point(150, 591);
            this.cbSubTotal.Name = "cbSubTotal";
            this.cbSubTotal.Size = new System.Drawing.Size(100, 19);
            this.cbSubTotal.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cbSubTotal.TabIndex = 22;
            this.cbSubTotal.Text = "Add Sub Total";
            this.cbSubTotal.CheckedChanged += new System.EventHandler(this.cbSubTotal_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbAggregates);
            this.groupBox2.Location = new System.Drawing.Point(8, 537);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(255, 48);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Aggregate Function:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnGetColumns);
            this.groupBox1.Controls.Add(this.cbTables);
            this.groupBox1.Location = new System.Drawing.Point(7, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(429, 54);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Source";
            // 
            // btnGetColumns
            // 
            this.btnGetColumns.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGetColumns.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnGetColumns.Location = new System.Drawing.Point(332, 17);
            this.btnGetColumns.Name = "btnGetColumns";
            this.btnGetColumns.Size = new System.Drawing.Size(57, 23);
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
            this.cbTables.ForeColor = System.Drawing.Color.Black;
            this.cbTables.FormattingEnabled = true;
            this.cbTables.ItemHeight = 14;
            this.cbTables.Location = new System.Drawing.Point(7, 20);
            this.cbTables.Name = "cbTables";
            this.cbTables.Size = new System.Drawing.Size(319, 20);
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
            this.btnSave1,
            this.btnRefresh});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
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
            // CrossTableDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Name = "CrossTableDesigner";
            this.Size = new System.Drawing.Size(917, 698);
            this.Load += new System.EventHandler(this.PivotTableDesigner_Load);
            this.gbDataField.ResumeLayout(false);
            this.gbColumns.ResumeLayout(false);
            this.gbFields.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevComponents.DotNetBar.Controls.ListViewEx lvSource;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private DevComponents.DotNetBar.Controls.ListViewEx lvRows;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private DevComponents.DotNetBar.Controls.ListViewEx lvColumns;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private DevComponents.DotNetBar.ButtonX btnAddRow;
        private DevComponents.DotNetBar.ButtonX btnRemoveColumn;
        private DevComponents.DotNetBar.ButtonX btnRemoveRow;
        private DevComponents.DotNetBar.ButtonX btnAddColumn;
        private CrossTableViewerControlWpf pivotTableControl;
        private System.Windows.Forms.Integration.ElementHost pivotTableViewerHost;
        private DevComponents.DotNetBar.Controls.ListViewEx lvDataField;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ComboBox cbAggregates;
        private System.Windows.Forms.GroupBox gbDataField;
        private System.Windows.Forms.GroupBox gbColumns;
        private System.Windows.Forms.GroupBox gbFields;
        private DevComponents.DotNetBar.ButtonItem btnSave;
        private DevComponents.DotNetBar.ButtonItem btnRefresh;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnSave1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbTables;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevComponents.DotNetBar.ButtonX bntRemoveCond;
        private DevComponents.DotNetBar.ButtonX bntAddCondition;
        private DevComponents.DotNetBar.Controls.ListViewEx lvConditions;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private DevComponents.DotNetBar.ButtonX btnEditCond;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSubTotal;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbTotal;
        private DevComponents.DotNetBar.ButtonX btnEditRow;
        private DevComponents.DotNetBar.ButtonX btnEditColumn;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private System.Windows.Forms.ImageList imageList;
        private DevComponents.DotNetBar.ButtonX btnGetColumns;
    }
}
