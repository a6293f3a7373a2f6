/*
 * A Windows Forms control that shows host information for a database provider in three tabs:
 * general labels, a server-parameter grid and a process list. PopulateData loads everything from
 * the provider through one OracleInfoManager and fills each tab. Two handlers then reuse that
 * loaded state: the filter box re-filters the parameter grid, and the Refresh button re-reads and
 * rebinds the process list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;

using Cymevio.Common.Gui;
using Cymevio.Common.Controls;
using Cymevio.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Main.Controls.Host;

namespace Cymevio.Database.Logic.Win.Host
{
	public class OracleHostInfoControl : BaseHostInfoControl
	{
		private IContainer components;
		private Panel panel1;
		private Label lbVersion;
		private Label lbHost;
		private Label label3;
		private Label label1;
		private Label label2;
		private LineSperator lineSperator2;
		private DevComponents.DotNetBar.TabControl tabControl1;
		private TabControlPanel tabControlPanel1;
		private TabItem tabItem1;
		private TabControlPanel tabControlPanel2;
		private TabItem tabItem2;
		private Bar bar1;
		private TextBoxItem tbFilter;
		private LabelItem labelItem1;
		private TabControlPanel tabControlPanel3;
		private Bar bar2;
		private ButtonItem btnRefresh;
		private TabItem tabItem3;
		private CommonInfoControl commonInfoControl;
		private DevComponents.DotNetBar.Controls.DataGridViewX dgvParameters;
		private DataGridViewTextBoxColumn PNAME;
		private DataGridViewTextBoxColumn NUM;
		private DataGridViewTextBoxColumn TYPE;
		private DataGridViewTextBoxColumn VALUE;
		private DataGridViewTextBoxColumn DISPLAY_VALUE;
		private DataGridViewTextBoxColumn ISDEFAULT;
		private DataGridViewTextBoxColumn ISSES_MODIFIABLE;
		private DataGridViewTextBoxColumn ISSYS_MODIFIABLE;
		private DataGridViewTextBoxColumn ISINSTANCE_MODIFIABLE;
		private DataGridViewTextBoxColumn ISMODIFIED;
		private DataGridViewTextBoxColumn ISADJUSTED;
		private DataGridViewTextBoxColumn ISDEPRECATED;
		private DataGridViewTextBoxColumn DESCRIPTION;
		private DataGridViewTextBoxColumn UPDATE_COMMENT;
		private Label lbSource;
		private Label label5;

		/// <summary>
		/// Holds the settings and process list read from the provider. PopulateData, the filter
		/// handler and the refresh handler all read this one instance.
		/// </summary>
		readonly OracleInfoManager infoManager = new OracleInfoManager();

		public OracleHostInfoControl()
		{
			InitializeComponent();
		}

		public override void PopulateData(DatabaseProvider provider, IMainService mainService)
		{
			base.PopulateData(provider, mainService);
			
			// InitInfo must run before Settings and ProcessList are read below. The filter and
			// refresh handlers also depend on this call having been made.
			infoManager.InitInfo(provider);
			// Starts with an empty filter string. The filter handler repeats this call with the
			// typed text against the same Settings.
			GuiUtil.DataGridViewFilter(infoManager.Settings, dgvParameters, "");
			GuiUtil.PopulateData(infoManager.ProcessList, commonInfoControl.GetDataGridView);
			lbHost.Text = provider.HostName;
			lbVersion.Text = provider.HostVersion;
			lbSource.Text = provider.DataSource;
		}

		/// <summary>
		/// Wired to tbFilter.TextChanged in InitializeComponent, so every edit re-filters the grid.
		/// </summary>
		private void textBoxItem1_TextChanged(object sender, EventArgs e)
		{
			GuiUtil.DataGridViewFilter(infoManager.Settings, dgvParameters, tbFilter.Text);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// Re-queries the process list before rebinding it. Without this call the grid would
			// show the list from the last load.
			infoManager.GetProcessList();
			GuiUtil.PopulateData(infoManager.ProcessList, commonInfoControl.GetDataGridView);
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the tab items, which are created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			panel1 = new Panel();
			lbSource = new Label();
			label5 = new Label();
			lbVersion = new Label();
			lbHost = new Label();
			label3 = new Label();
			label1 = new Label();
			label2 = new Label();
			lineSperator2 = new LineSperator();
			tabControl1 = new DevComponents.DotNetBar.TabControl();
			tabControlPanel1 = new TabControlPanel();
			tabItem1 = new TabItem(components);
			tabControlPanel3 = new TabControlPanel();
			commonInfoControl = new CommonInfoControl();
			bar2 = new Bar();
			btnRefresh = new ButtonItem();
			tabItem3 = new TabItem(components);
			tabControlPanel2 = new TabControlPanel();
			dgvParameters = new DevComponents.DotNetBar.Controls.DataGridViewX();
			PNAME = new DataGridViewTextBoxColumn();
			NUM = new DataGridViewTextBoxColumn();
			TYPE = new DataGridViewTextBoxColumn();
			VALUE = new DataGridViewTextBoxColumn();
			DISPLAY_VALUE = new DataGridViewTextBoxColumn();
			ISDEFAULT = new DataGridViewTextBoxColumn();
			ISSES_MODIFIABLE = new DataGridViewTextBoxColumn();
			ISSYS_MODIFIABLE = new DataGridViewTextBoxColumn();
			ISINSTANCE_MODIFIABLE = new DataGridViewTextBoxColumn();
			ISMODIFIED = new DataGridViewTextBoxColumn();
			ISADJUSTED = new DataGridViewTextBoxColumn();
			ISDEPRECATED = new DataGridViewTextBoxColumn();
			DESCRIPTION = new DataGridViewTextBoxColumn();
			UPDATE_COMMENT = new DataGridViewTextBoxColumn();
			bar1 = new Bar();
			labelItem1 = new LabelItem();
			tbFilter = new TextBoxItem();
			tabItem2 = new TabItem(components);
			panel1.SuspendLayout();
			((ISupportInitialize)tabControl1).BeginInit();
			tabControl1.SuspendLayout();
			tabControlPanel1.SuspendLayout();
			tabControlPanel3.SuspendLayout();
			((ISupportInitialize)bar2).BeginInit();
			tabControlPanel2.SuspendLayout();
			((ISupportInitialize)dgvParameters).BeginInit();
			((ISupportInitialize)bar1).BeginInit();
			SuspendLayout();
			// 
			// panel1
			// 
			panel1.BackColor = SystemColors.Window;
			panel1.Controls.Add(lbSource);
			panel1.Controls.Add(label5);
			panel1.Controls.Add(lbVersion);
			panel1.Controls.Add(lbHost);
			panel1.Controls.Add(label3);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(lineSperator2);
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(1, 1);
			panel1.Name = "panel1";
			panel1.Size = new Size(840, 549);
			panel1.TabIndex = 2;
			// 
			// lbSource
			// 
			lbSource.AutoSize = true;
			lbSource.Location = new Point(87, 93);
			lbSource.Name = "lbSource";
			lbSource.Size = new Size(16, 13);
			lbSource.TabIndex = 11;
			lbSource.Text = "...";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new Point(11, 93);
			label5.Name = "label5";
			label5.Size = new Size(70, 13);
			label5.TabIndex = 10;
			label5.Text = "Data Source:";
			// 
			// lbVersion
			// 
			lbVersion.AutoSize = true;
			lbVersion.Location = new Point(87, 69);
			lbVersion.Name = "lbVersion";
			lbVersion.Size = new Size(16, 13);
			lbVersion.TabIndex = 9;
			lbVersion.Text = "...";
			// 
			// lbHost
			// 
			lbHost.AutoSize = true;
			lbHost.Location = new Point(87, 47);
			lbHost.Name = "lbHost";
			lbHost.Size = new Size(16, 13);
			lbHost.TabIndex = 8;
			lbHost.Text = "...";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(10, 69);
			label3.Name = "label3";
			label3.Size = new Size(45, 13);
			label3.TabIndex = 7;
			label3.Text = "Version:";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(10, 47);
			label1.Name = "label1";
			label1.Size = new Size(32, 13);
			label1.TabIndex = 6;
			label1.Text = "Host:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			label2.Location = new Point(7, 13);
			label2.Name = "label2";
			label2.Size = new Size(143, 16);
			label2.TabIndex = 5;
			label2.Text = "General Information";
			// 
			// lineSperator2
			// 
			lineSperator2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lineSperator2.Location = new Point(6, 30);
			lineSperator2.MaximumSize = new Size(650, 2);
			lineSperator2.MinimumSize = new Size(0, 2);
			lineSperator2.Name = "lineSperator2";
			lineSperator2.Size = new Size(650, 2);
			lineSperator2.TabIndex = 4;
			// 
			// tabControl1
			// 
			tabControl1.BackColor = Color.FromArgb(194, 217, 247);
			tabControl1.CanReorderTabs = true;
			tabControl1.Controls.Add(tabControlPanel1);
			tabControl1.Controls.Add(tabControlPanel3);
			tabControl1.Controls.Add(tabControlPanel2);
			tabControl1.Dock = DockStyle.Fill;
			tabControl1.Location = new Point(0, 0);
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedTabFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			tabControl1.SelectedTabIndex = 0;
			tabControl1.Size = new Size(842, 573);
			tabControl1.Style = eTabStripStyle.Office2007Dock;
			tabControl1.TabIndex = 0;
			tabControl1.TabLayoutType = eTabLayoutType.FixedWithNavigationBox;
			tabControl1.Tabs.Add(tabItem1);
			tabControl1.Tabs.Add(tabItem2);
			tabControl1.Tabs.Add(tabItem3);
			tabControl1.Text = "tabControl1";
			// 
			// tabControlPanel1
			// 
			tabControlPanel1.Controls.Add(panel1);
			tabControlPanel1.DisabledBackColor = Color.Empty;
			tabControlPanel1.Dock = DockStyle.Fill;
			tabControlPanel1.Location = new Point(0, 22);
			tabControlPanel1.Name = "tabControlPanel1";
			tabControlPanel1.Padding = new Padding(1);
			tabControlPanel1.Size = new Size(842, 551);
			tabControlPanel1.Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
			tabControlPanel1.Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
			tabControlPanel1.Style.Border = eBorderType.SingleLine;
			tabControlPanel1.Style.BorderColor.Color = Color.FromArgb(146, 165, 199);
			tabControlPanel1.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
			tabControlPanel1.Style.GradientAngle = 90;
			tabControlPanel1.TabIndex = 1;
			tabControlPanel1.TabItem = tabItem1;
			// 
			// tabItem1
			// 
			tabItem1.AttachedControl = tabControlPanel1;
			tabItem1.Name = "tabItem1";
			tabItem1.Text = "General Info";
			// 
			// tabControlPanel3
			// 
			tabControlPanel3.Controls.Add(commonInfoControl);
			tabControlPanel3.Controls.Add(bar2);
			tabControlPanel3.DisabledBackColor = Color.Empty;
			tabControlPanel3.Dock = DockStyle.Fill;
			tabControlPanel3.Location = new Point(0, 22);
			tabControlPanel3.Name = "tabControlPanel3";
			tabControlPanel3.Padding = new Padding(1);
			tabControlPanel3.Size = new Size(842, 551);
			tabControlPanel3.Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
			tabControlPanel3.Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
			tabControlPanel3.Style.Border = eBorderType.SingleLine;
			tabControlPanel3.Style.BorderColor.Color = Color.FromArgb(146, 165, 199);
			tabControlPanel3.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
			tabControlPanel3.Style.GradientAngle = 90;
			tabControlPanel3.TabIndex = 3;
			tabControlPanel3.TabItem = tabItem3;
			// 
			// commonInfoControl
			// 
			commonInfoControl.Dock = DockStyle.Fill;
			commonInfoControl.Location = new Point(1, 26);
			commonInfoControl.Name = "commonInfoControl";
			commonInfoControl.Size = new Size(840, 524);
			commonInfoControl.TabIndex = 1;
			// 
			// bar2
			// 
			bar2.Dock = DockStyle.Top;
			bar2.DockSide = eDockSide.Document;
			bar2.Font = new Font("Tahoma", 8.25F);
			bar2.Items.AddRange(new BaseItem[] { btnRefresh });
			bar2.Location = new Point(1, 1);
			bar2.Name = "bar2";
			bar2.Size = new Size(840, 25);
			bar2.Stretch = true;
			bar2.Style = eDotNetBarStyle.StyleManagerControlled;
			bar2.TabIndex = 0;
			bar2.TabStop = false;
			bar2.Text = "bar2";
			// 
			// btnRefresh
			// 
			btnRefresh.ButtonStyle = eButtonStyle.ImageAndText;
			btnRefresh.Image = Images.refresh_16x16;
			btnRefresh.Name = "btnRefresh";
			btnRefresh.Text = "Refresh";
			btnRefresh.Click += new EventHandler(btnRefresh_Click);
			// 
			// tabItem3
			// 
			tabItem3.AttachedControl = tabControlPanel3;
			tabItem3.Name = "tabItem3";
			tabItem3.Text = "Process List";
			// 
			// tabControlPanel2
			// 
			tabControlPanel2.Controls.Add(dgvParameters);
			tabControlPanel2.Controls.Add(bar1);
			tabControlPanel2.DisabledBackColor = Color.Empty;
			tabControlPanel2.Dock = DockStyle.Fill;
			tabControlPanel2.Location = new Point(0, 22);
			tabControlPanel2.Name = "tabControlPanel2";
			tabControlPanel2.Padding = new Padding(1);
			tabControlPanel2.Size = new Size(842, 551);
			tabControlPanel2.Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
			tabControlPanel2.Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
			tabControlPanel2.Style.Border = eBorderType.SingleLine;
			tabControlPanel2.Style.BorderColor.Color = Color.FromArgb(146, 165, 199);
			tabControlPanel2.Style.BorderSide = eBorderSide.Left | eBorderSide.Right | eBorderSide.Bottom;
			tabControlPanel2.Style.GradientAngle = 90;
			tabControlPanel2.TabIndex = 2;
			tabControlPanel2.TabItem = tabItem2;
			// 
			// dgvParameters
			// 
			dgvParameters.AllowUserToAddRows = false;
			dgvParameters.AllowUserToDeleteRows = false;
			dgvParameters.BackgroundColor = SystemColors.Window;
			dgvParameters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgvParameters.Columns.AddRange(new DataGridViewColumn[] {
				PNAME,
				NUM,
				TYPE,
				VALUE,
				DISPLAY_VALUE,
				ISDEFAULT,
				ISSES_MODIFIABLE,
				ISSYS_MODIFIABLE,
				ISINSTANCE_MODIFIABLE,
				ISMODIFIED,
				ISADJUSTED,
				ISDEPRECATED,
				DESCRIPTION,
				UPDATE_COMMENT});
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Window;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			dgvParameters.DefaultCellStyle = dataGridViewCellStyle1;
			dgvParameters.Dock = DockStyle.Fill;
			dgvParameters.GridColor = Color.FromArgb(208, 215, 229);
			dgvParameters.Location = new Point(1, 25);
			dgvParameters.Name = "dgvParameters";
			dgvParameters.ReadOnly = true;
			dgvParameters.RowHeadersVisible = false;
			dgvParameters.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvParameters.Size = new Size(840, 525);
			dgvParameters.TabIndex = 1;
			// 
			// PNAME
			// 
			PNAME.HeaderText = "PNAME";
			PNAME.Name = "PNAME";
			PNAME.ReadOnly = true;
			// 
			// NUM
			// 
			NUM.HeaderText = "NUM";
			NUM.Name = "NUM";
			NUM.ReadOnly = true;
			// 
			// TYPE
			// 
			TYPE.HeaderText = "TYPE";
			TYPE.Name = "TYPE";
			TYPE.ReadOnly = true;
			// 
			// VALUE
			// 
			VALUE.HeaderText = "VALUE";
			VALUE.Name = "VALUE";
			VALUE.ReadOnly = true;
			// 
			// DISPLAY_VALUE
			// 
			DISPLAY_VALUE.HeaderText = "DISPLAY_VALUE";
			DISPLAY_VALUE.Name = "DISPLAY_VALUE";
			DISPLAY_VALUE.ReadOnly = true;
			// 
			// ISDEFAULT
			// 
			ISDEFAULT.HeaderText = "ISDEFAULT";
			ISDEFAULT.Name = "ISDEFAULT";
			ISDEFAULT.ReadOnly = true;
			// 
			// ISSES_MODIFIABLE
			// 
			ISSES_MODIFIABLE.HeaderText = "ISSES_MODIFIABLE";
			ISSES_MODIFIABLE.Name = "ISSES_MODIFIABLE";
			ISSES_MODIFIABLE.ReadOnly = true;
			// 
			// ISSYS_MODIFIABLE
			// 
			ISSYS_MODIFIABLE.HeaderText = "ISSYS_MODIFIABLE";
			ISSYS_MODIFIABLE.Name = "ISSYS_MODIFIABLE";
			ISSYS_MODIFIABLE.ReadOnly = true;
			// 
			// ISINSTANCE_MODIFIABLE
			// 
			ISINSTANCE_MODIFIABLE.HeaderText = "ISINSTANCE_MODIFIABLE";
			ISINSTANCE_MODIFIABLE.Name = "ISINSTANCE_MODIFIABLE";
			ISINSTANCE_MODIFIABLE.ReadOnly = true;
			// 
			// ISMODIFIED
			// 
			ISMODIFIED.HeaderText = "ISMODIFIED";
			ISMODIFIED.Name = "ISMODIFIED";
			ISMODIFIED.ReadOnly = true;
			// 
			// ISADJUSTED
			// 
			ISADJUSTED.HeaderText = "ISADJUSTED";
			ISADJUSTED.Name = "ISADJUSTED";
			ISADJUSTED.ReadOnly = true;
			// 
			// ISDEPRECATED
			// 
			ISDEPRECATED.HeaderText = "ISDEPRECATED";
			ISDEPRECATED.Name = "ISDEPRECATED";
			ISDEPRECATED.ReadOnly = true;
			// 
			// DESCRIPTION
			// 
			DESCRIPTION.HeaderText = "DESCRIPTION";
			DESCRIPTION.Name = "DESCRIPTION";
			DESCRIPTION.ReadOnly = true;
			// 
			// UPDATE_COMMENT
			// 
			UPDATE_COMMENT.HeaderText = "UPDATE_COMMENT";
			UPDATE_COMMENT.Name = "UPDATE_COMMENT";
			UPDATE_COMMENT.ReadOnly = true;
			// 
			// bar1
			// 
			bar1.Dock = DockStyle.Top;
			bar1.DockSide = eDockSide.Document;
			bar1.Font = new Font("Tahoma", 8.25F);
			bar1.Items.AddRange(new BaseItem[] {
				labelItem1,
				tbFilter});
			bar1.Location = new Point(1, 1);
			bar1.Name = "bar1";
			bar1.Size = new Size(840, 24);
			bar1.Stretch = true;
			bar1.Style = eDotNetBarStyle.StyleManagerControlled;
			bar1.TabIndex = 0;
			bar1.TabStop = false;
			bar1.Text = "bar1";
			// 
			// labelItem1
			// 
			labelItem1.Image = Images.filter16_h;
			labelItem1.Name = "labelItem1";
			labelItem1.Text = "Filter:";
			// 
			// tbFilter
			// 
			tbFilter.Name = "tbFilter";
			tbFilter.TextBoxWidth = 150;
			tbFilter.WatermarkColor = SystemColors.GrayText;
			tbFilter.TextChanged += new EventHandler(textBoxItem1_TextChanged);
			// 
			// tabItem2
			// 
			tabItem2.AttachedControl = tabControlPanel2;
			tabItem2.Name = "tabItem2";
			tabItem2.Text = "Server Parameters";
			// 
			// OracleHostInfoControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(tabControl1);
			Name = "OracleHostInfoControl";
			Size = new Size(842, 573);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((ISupportInitialize)tabControl1).EndInit();
			tabControl1.ResumeLayout(false);
			tabControlPanel1.ResumeLayout(false);
			tabControlPanel3.ResumeLayout(false);
			((ISupportInitialize)bar2).EndInit();
			tabControlPanel2.ResumeLayout(false);
			((ISupportInitialize)dgvParameters).EndInit();
			((ISupportInitialize)bar1).EndInit();
			ResumeLayout(false);
		}
	}
}
