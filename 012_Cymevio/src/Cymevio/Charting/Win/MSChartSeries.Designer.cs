using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.DotNetBar;
using Cymevio.Charting.Win.Dialogs;
using Cymevio.Charting.Win.Pages;

namespace Cymevio.Charting.Win
{
    partial class MSChartSeries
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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySerieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeSerieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvSeries = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbShowLabel = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbValueX = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSerieType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbValueY = new System.Windows.Forms.ComboBox();
            this.tbSerieName = new System.Windows.Forms.TextBox();
            this.advPropertyGrid = new DevComponents.DotNetBar.AdvPropertyGridEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnAddSerie = new DevComponents.DotNetBar.ButtonItem();
            this.btnDelete = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopy = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();

            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.addToolStripMenuItem,
                this.copySerieToolStripMenuItem,
                this.toolStripSeparator1,
                this.removeSerieToolStripMenuItem,
                this.toolStripSeparator2,
                this.propertiesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(152, 104);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.addToolStripMenuItem.Text = "Add Serie";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.btnAddSerie_Click);
            // 
            // copySerieToolStripMenuItem
            // 
            this.copySerieToolStripMenuItem.Name = "copySerieToolStripMenuItem";
            this.copySerieToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.copySerieToolStripMenuItem.Text = "Copy Serie";
            this.copySerieToolStripMenuItem.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(148, 6);
            // 
            // removeSerieToolStripMenuItem
            // 
            this.removeSerieToolStripMenuItem.Name = "removeSerieToolStripMenuItem";
            this.removeSerieToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.removeSerieToolStripMenuItem.Text = "Remove Serie";
            this.removeSerieToolStripMenuItem.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(148, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            //
            // splitContainer2
            //
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.FixedPanel = FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 27);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel2.Controls.Add(this.advPropertyGrid);
            this.splitContainer2.Size = new System.Drawing.Size(430, 509);
            this.splitContainer2.SplitterDistance = 152;
            this.splitContainer2.TabIndex = 4;
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.lvSeries);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(430, 152);
            this.splitContainer1.SplitterDistance = 159;
            this.splitContainer1.TabIndex = 3;
            //
            // lvSeries
            //
            this.lvSeries.Border.Class = "ListViewBorder";
            this.lvSeries.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lvSeries.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1});
            this.lvSeries.ContextMenuStrip = this.contextMenuStrip1;
            this.lvSeries.DisabledBackColor = System.Drawing.Color.Empty;
            this.lvSeries.Dock = DockStyle.Fill;
            this.lvSeries.Location = new System.Drawing.Point(0, 0);
            this.lvSeries.MultiSelect = false;
            this.lvSeries.Name = "lvSeries";
            this.lvSeries.Size = new System.Drawing.Size(159, 152);
            this.lvSeries.TabIndex = 1;
            this.lvSeries.UseCompatibleStateImageBehavior = false;
            this.lvSeries.View = System.Windows.Forms.View.Details;
            this.lvSeries.SelectedIndexChanged += new System.EventHandler(this.listViewEx1_SelectedIndexChanged);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 150;
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.cbShowLabel);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.cbValueX);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.cbSerieType);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cbValueY);
            this.panel1.Controls.Add(this.tbSerieName);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(267, 152);
            this.panel1.TabIndex = 2;
            this.panel1.Visible = false;
            //
            // cbShowLabel
            //
            this.cbShowLabel.AutoSize = true;
            this.cbShowLabel.Location = new System.Drawing.Point(102, 115);
            this.cbShowLabel.Name = "cbShowLabel";
            this.cbShowLabel.Size = new System.Drawing.Size(126, 17);
            this.cbShowLabel.TabIndex = 31;
            this.cbShowLabel.Text = "Show Value as Label";
            this.cbShowLabel.UseVisualStyleBackColor = true;
            this.cbShowLabel.CheckedChanged += new System.EventHandler(this.cbShowLabel_CheckedChanged);
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 91);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 13);
            this.label5.TabIndex = 29;
            this.label5.Text = "X Value (Optional):";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 28;
            this.label6.Text = "Y Value:";
            //
            // cbValueX
            //
            this.cbValueX.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left 
                | AnchorStyles.Right;
            this.cbValueX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueX.FormattingEnabled = true;
            this.cbValueX.Location = new System.Drawing.Point(102, 88);
            this.cbValueX.Name = "cbValueX";
            this.cbValueX.Size = new System.Drawing.Size(162, 21);
            this.cbValueX.TabIndex = 17;
            this.cbValueX.SelectedIndexChanged += new System.EventHandler(this.cbValueX_SelectedIndexChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Chart Type:";
            //
            // cbSerieType
            //
            this.cbSerieType.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left 
                | AnchorStyles.Right;
            this.cbSerieType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerieType.FormattingEnabled = true;
            this.cbSerieType.Location = new System.Drawing.Point(102, 32);
            this.cbSerieType.Name = "cbSerieType";
            this.cbSerieType.Size = new System.Drawing.Size(162, 21);
            this.cbSerieType.TabIndex = 14;
            this.cbSerieType.SelectedIndexChanged += new System.EventHandler(this.cbSerieType_SelectedIndexChanged_1);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Name:";
            //
            // cbValueY
            //
            this.cbValueY.Anchor = AnchorStyles.Top
                | AnchorStyles.Left 
                | AnchorStyles.Right;
            this.cbValueY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueY.FormattingEnabled = true;
            this.cbValueY.Location = new System.Drawing.Point(102, 64);
            this.cbValueY.Name = "cbValueY";
            this.cbValueY.Size = new System.Drawing.Size(162, 21);
            this.cbValueY.TabIndex = 2;
            this.cbValueY.SelectedIndexChanged += new System.EventHandler(this.cbValueCol_SelectedIndexChanged);
            //
            // tbSerieName
            //
            this.tbSerieName.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left 
                | AnchorStyles.Right;
            this.tbSerieName.Location = new System.Drawing.Point(102, 8);
            this.tbSerieName.Name = "tbSerieName";
            this.tbSerieName.Size = new System.Drawing.Size(162, 20);
            this.tbSerieName.TabIndex = 0;
            this.tbSerieName.TextChanged += new System.EventHandler(this.tbSerieName_TextChanged);
            //
            // advPropertyGrid
            //
            this.advPropertyGrid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.advPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advPropertyGrid.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advPropertyGrid.GridLinesColor = System.Drawing.Color.Transparent;
            this.advPropertyGrid.HelpType = DevComponents.DotNetBar.ePropertyGridHelpType.DocComment;
            this.advPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.advPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.advPropertyGrid.Name = "advPropertyGrid";
            this.advPropertyGrid.PropertySort = DevComponents.DotNetBar.ePropertySort.Categorized;
            this.advPropertyGrid.Size = new System.Drawing.Size(430, 353);
            this.advPropertyGrid.TabIndex = 0;
            this.advPropertyGrid.Text = "advPropertyGrid1";
            //
            // bar1
            //
            this.bar1.AntiAlias = true;
            this.bar1.Dock = DockStyle.Top;
            this.bar1.Font = new Font("Tahoma", 8.25f);
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new BaseItem[] {
                this.btnAddSerie,
                this.btnDelete,
                this.btnCopy,
                this.labelItem1});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(430, 27);
            this.bar1.Stretch = true;
            this.bar1.Style = eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            //
            // btnAddSerie
            //
            this.btnAddSerie.Image = global::Cymevio.Charting.Win.Resources.Add_16;
            this.btnAddSerie.Name = "btnAddSerie";
            this.btnAddSerie.Text = "Add ";
            this.btnAddSerie.Click += new System.EventHandler(this.btnAddSerie_Click);
            //
            // btnDelete
            //
            this.btnDelete.BeginGroup = true;
            this.btnDelete.Image = global::Cymevio.Charting.Win.Resources.Delete2_16;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "Remove";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            //
            // btnCopy
            //
            this.btnCopy.BeginGroup = true;
            this.btnCopy.Image = global::Cymevio.Charting.Win.Resources.Copy16;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);

            //
            // labelItem1
            //
            this.labelItem1.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelItem1.ItemAlignment = eItemAlignment.Far;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "Series";
            this.labelItem1.TextAlignment = StringAlignment.Center;

            // 
            // MSChartSeries
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.bar1);
            this.Name = "MSChartSeries";
            this.Size = new System.Drawing.Size(430, 536);
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
