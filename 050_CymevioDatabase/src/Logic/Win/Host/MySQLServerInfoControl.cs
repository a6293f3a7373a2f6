/*
 * A WinForms user control that shows details of a MySQL server in four tabs: general information
 * labels, a server variables grid, a status grid and a process list. PopulateData is the entry
 * point. It builds a MySQLHostInfoManager, asks it for the host information, and then fills the
 * labels and grids from that manager. The manager is kept in a field, so the filter boxes and the
 * Refresh and Report buttons work on the same instance. PopulateData has to run before any of
 * those handlers fire, since until then the field is unset.
 */
using Cymevio.Common.Controls;
using Cymevio.Common.Gui;
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Main.Controls.Host;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared;
using Cymevio.Framework.Services;
using System;
using System.Data;
using System.Diagnostics;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Logic.Win.Host
{
    public class MySQLServerInfoControl : BaseHostInfoControl
    {
        /// <summary>
        /// Created in PopulateData. The filter, refresh and report handlers all read from this
        /// field.
        /// </summary>
        private MySQLHostInfoManager serverManager;
        private IContainer components;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private Cymevio.Database.Main.Controls.Host.CommonInfoControl processListDataGrid;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgvVariables;
        private System.Windows.Forms.DataGridViewTextBoxColumn Variable;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.Label lbconCharSet;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbHOst;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbDataDir;
        private System.Windows.Forms.Label lbBaseDir;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCollation;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Label lbCharset;
        private Cymevio.Common.Controls.LineSperator lineSperator2;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.TextBoxItem tbFilter;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem tabItem3;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem tabItem4;
        private DevComponents.DotNetBar.Bar bar3;
        private DevComponents.DotNetBar.ButtonItem btnRefresh;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.Bar bar2;
        private DevComponents.DotNetBar.TextBoxItem tbStatusFilter;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelUptime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.Label label10;

        public MySQLServerInfoControl()
        {
            InitializeComponent();
        }

        public override void PopulateData(DatabaseProvider provider, IMainService mainService)
        {
            base.PopulateData(provider, mainService);
            base.DbProvider = provider;
            serverManager = new MySQLHostInfoManager(provider);
            // Called before any of the manager's HostInfo, UptimeSince, Variables, Status or
            // ProcessList are read in the lines below.
            serverManager.GetHostInfo();
            ShowServerInfo(serverManager);
            labelUptime.Text = serverManager.UptimeSince;
            // Uses the same call as the filter boxes, but with an empty filter text for the first
            // fill of both grids.
            GuiUtil.DataGridViewFilter(serverManager.Variables, dgvVariables, "");
            GuiUtil.DataGridViewFilter(serverManager.Status, dataGridViewStatus, "");
            // Shows the ProcessList that the manager already holds; it does not run a new query.
            GuiUtil.PopulateData(serverManager.ProcessList, processListDataGrid.GetDataGridView);
        }

        private void ShowServerInfo(MySQLHostInfoManager him)
        {
            // Version and host name come from the provider, outside the try block, so they are set
            // even if the lookups below fail.
            lbVersion.Text = base.provider.HostVersion;
            lbHOst.Text = base.provider.HostName;
            try
            {
                // Joins the data source and the reported port, so "localhost" and "3306" give
                // "localhost:3306".
                labelSource.Text = base.provider.DataSource + ":" + him.HostInfo["port"];
                lbCollation.Text = him.HostInfo["collation_server"];
                lbCharset.Text = him.HostInfo["character_set_server"];
                lbDataDir.Text = him.HostInfo["datadir"];
                lbBaseDir.Text = him.HostInfo["basedir"];
                lbconCharSet.Text = him.HostInfo["character_set_connection"];
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message);
            }
        }

        /// <summary>
        /// Runs on each keystroke and filters the cached variables table by the whole current text.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            GuiUtil.DataGridViewFilter(serverManager.Variables, dgvVariables, tbFilter.Text);
        }

        private void tbStatusFilter_TextChanged(object sender, EventArgs e)
        {
            GuiUtil.DataGridViewFilter(serverManager.Status, dataGridViewStatus, tbStatusFilter.Text);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Calls GetProcessList to run a fresh query, unlike PopulateData, which uses the
            // cached list.
            GuiUtil.PopulateData(serverManager.GetProcessList(), processListDataGrid.GetDataGridView);
        }

        private void btnKillProc_Click_1(object sender, EventArgs e)
        {
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            // Builds a one-table DataSet from a freshly queried process list, converted by
            // DataTableUtil. It passes this to the main service as the "ProcessList" report,
            // together with the base connection.
            DataSet ds = new DataSet();
            var dataT = serverManager.GetProcessList();
            dataT = Cymevio.Common.Util.DataTableUtil.ConvertDataTable(dataT);
            ds.Tables.Add(dataT);
            base.mainService.ShowReport(ds, "ProcessList", "Process List", base.DbConnection);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The tab items and their panels are paired through AttachedControl and
        /// TabItem, and tabItem1 (General Info) is added first and selected. Both filter text boxes
        /// and both toolbar buttons have their event handlers connected here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            dataGridViewStatus = new DevComponents.DotNetBar.Controls.DataGridViewX();
            Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dgvVariables = new DevComponents.DotNetBar.Controls.DataGridViewX();
            Variable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbconCharSet = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            lbHOst = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            lbDataDir = new System.Windows.Forms.Label();
            lbBaseDir = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lbCollation = new System.Windows.Forms.Label();
            lbVersion = new System.Windows.Forms.Label();
            lbCharset = new System.Windows.Forms.Label();
            lineSperator2 = new Cymevio.Common.Controls.LineSperator();
            tabControl1 = new DevComponents.DotNetBar.TabControl();
            tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            bar1 = new DevComponents.DotNetBar.Bar();
            labelItem1 = new DevComponents.DotNetBar.LabelItem();
            tbFilter = new DevComponents.DotNetBar.TextBoxItem();
            tabItem2 = new DevComponents.DotNetBar.TabItem(components);
            tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            bar3 = new DevComponents.DotNetBar.Bar();
            btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            processListDataGrid = new Cymevio.Database.Main.Controls.Host.CommonInfoControl();
            tabItem4 = new DevComponents.DotNetBar.TabItem(components);
            tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            bar2 = new DevComponents.DotNetBar.Bar();
            labelItem2 = new DevComponents.DotNetBar.LabelItem();
            tbStatusFilter = new DevComponents.DotNetBar.TextBoxItem();
            tabItem3 = new DevComponents.DotNetBar.TabItem(components);
            tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            panel1 = new System.Windows.Forms.Panel();
            labelSource = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            labelUptime = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            tabItem1 = new DevComponents.DotNetBar.TabItem(components);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dgvVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabControl1)).BeginInit();
            tabControl1.SuspendLayout();
            tabControlPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(bar1)).BeginInit();
            tabControlPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(bar3)).BeginInit();
            tabControlPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(bar2)).BeginInit();
            tabControlPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tabControlPanel2
            // 
            tabControlPanel2.Dock = DockStyle.Fill;
            tabControlPanel2.Location = new Point(0, 26);
            tabControlPanel2.Name = "tabControlPanel2";
            tabControlPanel2.Padding = new Padding(1);
            tabControlPanel2.Size = new Size(479, 334);
            tabControlPanel2.Style.BackColor1.Color = Color.FromArgb(144, 156, 187);
            tabControlPanel2.Style.BackColor2.Color = Color.FromArgb(230, 233, 240);
            tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            tabControlPanel2.Style.BorderColor.Color = SystemColors.ControlDark;
            tabControlPanel2.Style.BorderSide = (DevComponents.DotNetBar.eBorderSide)(DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom);
            tabControlPanel2.Style.GradientAngle = 90;
            tabControlPanel2.TabIndex = 2;
            // 
            // dataGridViewStatus
            // 
            dataGridViewStatus.AllowUserToDeleteRows = false;
            dataGridViewStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewStatus.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dataGridViewStatus.BackgroundColor = SystemColors.Window;
            dataGridViewStatus.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewStatus.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2 });
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            dataGridViewStatus.DefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewStatus.GridColor = Color.FromArgb(170, 170, 170);
            dataGridViewStatus.Location = new Point(1, 24);
            dataGridViewStatus.Name = "dataGridViewStatus";
            dataGridViewStatus.ReadOnly = true;
            dataGridViewStatus.RowHeadersVisible = false;
            dataGridViewStatus.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewStatus.Size = new Size(841, 530);
            dataGridViewStatus.TabIndex = 0;
            // 
            // Column1
            // 
            Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Column1.HeaderText = "Variable";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Width = 370;
            // 
            // Column2
            // 
            Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Column2.HeaderText = "Value";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            Column2.Width = 370;
            // 
            // dgvVariables
            // 
            dgvVariables.AllowUserToAddRows = false;
            dgvVariables.AllowUserToDeleteRows = false;
            dgvVariables.AllowUserToOrderColumns = true;
            dgvVariables.BackgroundColor = SystemColors.Window;
            dgvVariables.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvVariables.Columns.AddRange(new DataGridViewColumn[] { Variable, Value });
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            dgvVariables.DefaultCellStyle = dataGridViewCellStyle1;
            dgvVariables.Dock = DockStyle.Fill;
            dgvVariables.GridColor = Color.FromArgb(170, 170, 170);
            dgvVariables.Location = new Point(1, 25);
            dgvVariables.Name = "dgvVariables";
            dgvVariables.ReadOnly = true;
            dgvVariables.RowHeadersVisible = false;
            dgvVariables.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvVariables.Size = new Size(840, 525);
            dgvVariables.TabIndex = 0;
            // 
            // Variable
            // 
            Variable.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Variable.HeaderText = "Variable";
            Variable.Name = "Variable";
            Variable.ReadOnly = true;
            Variable.Width = 350;
            // 
            // Value
            // 
            Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Value.HeaderText = "Value";
            Value.Name = "Value";
            Value.ReadOnly = true;
            Value.Width = 350;
            // 
            // lbconCharSet
            // 
            lbconCharSet.AutoSize = true;
            lbconCharSet.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbconCharSet.Location = new Point(131, 228);
            lbconCharSet.Name = "lbconCharSet";
            lbconCharSet.Size = new Size(16, 14);
            lbconCharSet.TabIndex = 18;
            lbconCharSet.Text = "...";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label5.Location = new Point(9, 228);
            label5.Name = "label5";
            label5.Size = new Size(105, 14);
            label5.TabIndex = 17;
            label5.Text = "Connection Charset:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.Location = new Point(9, 44);
            label6.Name = "label6";
            label6.Size = new Size(32, 14);
            label6.TabIndex = 16;
            label6.Text = "Host:";
            // 
            // lbHOst
            // 
            lbHOst.AutoSize = true;
            lbHOst.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbHOst.Location = new Point(131, 44);
            lbHOst.Name = "lbHOst";
            lbHOst.Size = new Size(16, 14);
            lbHOst.TabIndex = 15;
            lbHOst.Text = "...";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.Location = new Point(9, 144);
            label4.Name = "label4";
            label4.Size = new Size(79, 14);
            label4.TabIndex = 14;
            label4.Text = "Data Directory:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.Location = new Point(8, 116);
            label3.Name = "label3";
            label3.Size = new Size(82, 14);
            label3.TabIndex = 13;
            label3.Text = "Base Directory:";
            // 
            // lbDataDir
            // 
            lbDataDir.AutoSize = true;
            lbDataDir.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbDataDir.Location = new Point(131, 144);
            lbDataDir.Name = "lbDataDir";
            lbDataDir.Size = new Size(16, 14);
            lbDataDir.TabIndex = 11;
            lbDataDir.Text = "...";
            // 
            // lbBaseDir
            // 
            lbBaseDir.AutoSize = true;
            lbBaseDir.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbBaseDir.Location = new Point(131, 116);
            lbBaseDir.Name = "lbBaseDir";
            lbBaseDir.Size = new Size(16, 14);
            lbBaseDir.TabIndex = 10;
            lbBaseDir.Text = "...";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label8.Location = new Point(8, 198);
            label8.Name = "label8";
            label8.Size = new Size(89, 14);
            label8.TabIndex = 9;
            label8.Text = "Collation System:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(3, 10);
            label2.Name = "label2";
            label2.Size = new Size(143, 16);
            label2.TabIndex = 3;
            label2.Text = "General Information";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.Location = new Point(8, 171);
            label7.Name = "label7";
            label7.Size = new Size(84, 14);
            label7.TabIndex = 8;
            label7.Text = "Charset Server:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(8, 68);
            label1.Name = "label1";
            label1.Size = new Size(48, 14);
            label1.TabIndex = 0;
            label1.Text = "Version:";
            // 
            // lbCollation
            // 
            lbCollation.AutoSize = true;
            lbCollation.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbCollation.Location = new Point(131, 194);
            lbCollation.Name = "lbCollation";
            lbCollation.Size = new Size(16, 14);
            lbCollation.TabIndex = 6;
            lbCollation.Text = "...";
            // 
            // lbVersion
            // 
            lbVersion.AutoSize = true;
            lbVersion.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbVersion.Location = new Point(131, 66);
            lbVersion.Name = "lbVersion";
            lbVersion.Size = new Size(16, 14);
            lbVersion.TabIndex = 1;
            lbVersion.Text = "...";
            // 
            // lbCharset
            // 
            lbCharset.AutoSize = true;
            lbCharset.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbCharset.Location = new Point(131, 169);
            lbCharset.Name = "lbCharset";
            lbCharset.Size = new Size(16, 14);
            lbCharset.TabIndex = 5;
            lbCharset.Text = "...";
            // 
            // lineSperator2
            // 
            lineSperator2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lineSperator2.Location = new Point(6, 28);
            lineSperator2.MaximumSize = new Size(2000, 2);
            lineSperator2.MinimumSize = new Size(0, 2);
            lineSperator2.Name = "lineSperator2";
            lineSperator2.Size = new Size(706, 2);
            lineSperator2.TabIndex = 2;
            // 
            // tabControl1
            // 
            tabControl1.BackColor = Color.FromArgb(194, 217, 247);
            tabControl1.CanReorderTabs = true;
            tabControl1.Controls.Add(tabControlPanel1);
            tabControl1.Controls.Add(tabControlPanel3);
            tabControl1.Controls.Add(tabControlPanel5);
            tabControl1.Controls.Add(tabControlPanel4);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedTabFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            tabControl1.SelectedTabIndex = 0;
            tabControl1.Size = new Size(842, 573);
            tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            tabControl1.TabIndex = 3;
            tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            tabControl1.Tabs.Add(tabItem1);
            tabControl1.Tabs.Add(tabItem2);
            tabControl1.Tabs.Add(tabItem3);
            tabControl1.Tabs.Add(tabItem4);
            tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel3
            // 
            tabControlPanel3.Controls.Add(dgvVariables);
            tabControlPanel3.Controls.Add(bar1);
            tabControlPanel3.Dock = DockStyle.Fill;
            tabControlPanel3.Location = new Point(0, 22);
            tabControlPanel3.Name = "tabControlPanel3";
            tabControlPanel3.Padding = new Padding(1);
            tabControlPanel3.Size = new Size(842, 551);
            tabControlPanel3.Style.BackColor1.Color = Color.FromArgb(255, 255, 255);
            tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            tabControlPanel3.Style.BorderColor.Color = Color.FromArgb(133, 145, 162);
            tabControlPanel3.Style.BorderSide = (DevComponents.DotNetBar.eBorderSide)(DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom);
            tabControlPanel3.Style.GradientAngle = 90;
            tabControlPanel3.TabIndex = 2;
            tabControlPanel3.TabItem = tabItem2;
            // 
            // bar1
            // 
            bar1.Dock = DockStyle.Top;
            bar1.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            bar1.Font = new Font("Tahoma", 8.25F);
            bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] { labelItem1, tbFilter });
            bar1.Location = new Point(1, 1);
            bar1.Name = "bar1";
            bar1.Size = new Size(840, 24);
            bar1.Stretch = true;
            bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            bar1.TabIndex = 0;
            bar1.TabStop = false;
            bar1.Text = "bar1";
            // 
            // labelItem1
            // 
            labelItem1.BeginGroup = true;
            labelItem1.Image = Images.filter16_h;
            labelItem1.Name = "labelItem1";
            labelItem1.Text = "Filter:";
            // 
            // tbFilter
            // 
            tbFilter.Name = "tbFilter";
            tbFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tbFilter.TextBoxWidth = 150;
            tbFilter.WatermarkColor = SystemColors.GrayText;
            tbFilter.TextChanged += new EventHandler(tbFilter_TextChanged);
            // 
            // tabItem2
            // 
            tabItem2.AttachedControl = tabControlPanel3;
            tabItem2.Name = "tabItem2";
            tabItem2.Text = "   Variables";
            // 
            // tabControlPanel5
            // 
            tabControlPanel5.Controls.Add(bar3);
            tabControlPanel5.Controls.Add(processListDataGrid);
            tabControlPanel5.Dock = DockStyle.Fill;
            tabControlPanel5.Location = new Point(0, 22);
            tabControlPanel5.Name = "tabControlPanel5";
            tabControlPanel5.Padding = new Padding(1);
            tabControlPanel5.Size = new Size(842, 551);
            tabControlPanel5.Style.BackColor1.Color = Color.FromArgb(255, 255, 255);
            tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            tabControlPanel5.Style.BorderColor.Color = Color.FromArgb(133, 145, 162);
            tabControlPanel5.Style.BorderSide = (DevComponents.DotNetBar.eBorderSide)(DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom);
            tabControlPanel5.Style.GradientAngle = 90;
            tabControlPanel5.TabIndex = 4;
            tabControlPanel5.TabItem = tabItem4;
            // 
            // bar3
            // 
            bar3.Dock = DockStyle.Top;
            bar3.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            bar3.Font = new Font("Tahoma", 8.25F);
            bar3.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] { btnRefresh, buttonItem2 });
            bar3.Location = new Point(1, 1);
            bar3.Name = "bar3";
            bar3.Size = new Size(840, 25);
            bar3.Stretch = true;
            bar3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            bar3.TabIndex = 0;
            bar3.TabStop = false;
            bar3.Text = "bar3";
            // 
            // btnRefresh
            // 
            btnRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            btnRefresh.Image = Images.refresh_16x16;
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Text = "Refresh";
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            // 
            // buttonItem2
            // 
            buttonItem2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            buttonItem2.Image = Images.Report16;
            buttonItem2.Name = "buttonItem2";
            buttonItem2.Text = "Report";
            buttonItem2.Click += new EventHandler(btnReport_Click);
            // 
            // processListDataGrid
            // 
            processListDataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            processListDataGrid.Location = new Point(1, 26);
            processListDataGrid.Name = "processListDataGrid";
            processListDataGrid.Size = new Size(838, 525);
            processListDataGrid.TabIndex = 0;
            // 
            // tabItem4
            // 
            tabItem4.AttachedControl = tabControlPanel5;
            tabItem4.Name = "tabItem4";
            tabItem4.Text = "  Process List";
            // 
            // tabControlPanel4
            // 
            tabControlPanel4.Controls.Add(bar2);
            tabControlPanel4.Controls.Add(dataGridViewStatus);
            tabControlPanel4.Dock = DockStyle.Fill;
            tabControlPanel4.Location = new Point(0, 22);
            tabControlPanel4.Name = "tabControlPanel4";
            tabControlPanel4.Padding = new Padding(1);
            tabControlPanel4.Size = new Size(842, 551);
            tabControlPanel4.Style.BackColor1.Color = Color.FromArgb(255, 255, 255);
            tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            tabControlPanel4.Style.BorderColor.Color = Color.FromArgb(133, 145, 162);
            tabControlPanel4.Style.BorderSide = (DevComponents.DotNetBar.eBorderSide)(DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom);
            tabControlPanel4.Style.GradientAngle = 90;
            tabControlPanel4.TabIndex = 3;
            tabControlPanel4.TabItem = tabItem3;
            // 
            // bar2
            // 
            bar2.Dock = DockStyle.Top;
            bar2.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            bar2.Font = new Font("Tahoma", 8.25F);
            bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] { labelItem2, tbStatusFilter });
            bar2.Location = new Point(1, 1);
            bar2.Name = "bar2";
            bar2.Size = new Size(840, 24);
            bar2.Stretch = true;
            bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            bar2.TabIndex = 0;
            bar2.TabStop = false;
            bar2.Text = "bar2";
            // 
            // labelItem2
            // 
            labelItem2.Image = Images.filter16_h;
            labelItem2.Name = "labelItem2";
            labelItem2.Text = "Filter:";
            // 
            // tbStatusFilter
            // 
            tbStatusFilter.Name = "tbStatusFilter";
            tbStatusFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            tbStatusFilter.TextBoxWidth = 150;
            tbStatusFilter.WatermarkColor = SystemColors.GrayText;
            tbStatusFilter.TextChanged += new EventHandler(tbStatusFilter_TextChanged);
            // 
            // tabItem3
            // 
            tabItem3.AttachedControl = tabControlPanel4;
            tabItem3.Name = "tabItem3";
            tabItem3.Text = "   Status";
            // 
            // tabControlPanel1
            // 
            tabControlPanel1.Controls.Add(panel1);
            tabControlPanel1.Dock = DockStyle.Fill;
            tabControlPanel1.Location = new Point(0, 22);
            tabControlPanel1.Name = "tabControlPanel1";
            tabControlPanel1.Padding = new Padding(1);
            tabControlPanel1.Size = new Size(842, 551);
            tabControlPanel1.Style.BackColor1.Color = Color.FromArgb(255, 255, 255);
            tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            tabControlPanel1.Style.BorderColor.Color = Color.FromArgb(133, 145, 162);
            tabControlPanel1.Style.BorderSide = (DevComponents.DotNetBar.eBorderSide)(DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom);
            tabControlPanel1.Style.GradientAngle = 90;
            tabControlPanel1.TabIndex = 1;
            tabControlPanel1.TabItem = tabItem1;
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.Window;
            panel1.Controls.Add(labelSource);
            panel1.Controls.Add(label10);
            panel1.Controls.Add(labelUptime);
            panel1.Controls.Add(label9);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(lineSperator2);
            panel1.Controls.Add(lbconCharSet);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(lbBaseDir);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(lbDataDir);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(lbCharset);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(lbHOst);
            panel1.Controls.Add(lbCollation);
            panel1.Controls.Add(lbVersion);
            panel1.Controls.Add(label4);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(1, 1);
            panel1.Name = "panel1";
            panel1.Size = new Size(840, 549);
            panel1.TabIndex = 19;
            // 
            // labelSource
            // 
            labelSource.AutoSize = true;
            labelSource.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelSource.Location = new Point(130, 90);
            labelSource.Name = "labelSource";
            labelSource.Size = new Size(16, 14);
            labelSource.TabIndex = 22;
            labelSource.Text = "...";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label10.Location = new Point(8, 91);
            label10.Name = "label10";
            label10.Size = new Size(70, 14);
            label10.TabIndex = 21;
            label10.Text = "Data Source:";
            // 
            // labelUptime
            // 
            labelUptime.AutoSize = true;
            labelUptime.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelUptime.Location = new Point(537, 44);
            labelUptime.Name = "labelUptime";
            labelUptime.Size = new Size(16, 14);
            labelUptime.TabIndex = 20;
            labelUptime.Text = "...";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label9.Location = new Point(442, 44);
            label9.Name = "label9";
            label9.Size = new Size(72, 14);
            label9.TabIndex = 19;
            label9.Text = "Uptime Since:";
            // 
            // tabItem1
            // 
            tabItem1.AttachedControl = tabControlPanel1;
            tabItem1.Name = "tabItem1";
            tabItem1.Text = "General Info";
            // 
            // MySQLServerInfoControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            MinimumSize = new Size(400, 300);
            Name = "MySQLServerInfoControl";
            Size = new Size(842, 573);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dgvVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabControl1)).EndInit();
            tabControl1.ResumeLayout(false);
            tabControlPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(bar1)).EndInit();
            tabControlPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(bar3)).EndInit();
            tabControlPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(bar2)).EndInit();
            tabControlPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
