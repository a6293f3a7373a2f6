namespace Cymevio.Common.Utility.Controls
{
    partial class DataSourceListView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceListView));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.listView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.cboxChecked = new DevComponents.DotNetBar.ButtonItem();
            this.cboxUnChecked = new DevComponents.DotNetBar.ButtonItem();
            this.cboxTables = new DevComponents.DotNetBar.CheckBoxItem();
            this.cboxViews = new DevComponents.DotNetBar.CheckBoxItem();
            this.checkBoxItem1 = new DevComponents.DotNetBar.CheckBoxItem();
            this.cbDataSet = new DevComponents.DotNetBar.CheckBoxItem();
            this.cboxCollections = new DevComponents.DotNetBar.CheckBoxItem();
            this.cboxDocuments = new DevComponents.DotNetBar.CheckBoxItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 300;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 250;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 300;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Type";
            this.columnHeader4.Width = 250;
            // 
            // listView
            // 
            this.listView.Border.Class = "ListViewBorder";
            this.listView.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader7});
            this.listView.DisabledBackColor = System.Drawing.Color.Empty;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(606, 410);
            this.listView.SmallImageList = this.imageList1;
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_ItemChecked);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Name";
            this.columnHeader5.Width = 350;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Data Source";
            this.columnHeader7.Width = 250;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cboxChecked,
            this.cboxUnChecked,
            this.cboxTables,
            this.cboxCollections,
            this.cboxDocuments,
            this.cboxViews,
            this.cbDataSet});
            this.bar1.Location = new System.Drawing.Point(0, 410);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(606, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 2;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // cboxChecked
            // 
            this.cboxChecked.Image = ((System.Drawing.Image)(resources.GetObject("cboxChecked.Image")));
            this.cboxChecked.Name = "cboxChecked";
            this.cboxChecked.Text = "Check All";
            this.cboxChecked.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // cboxUnChecked
            // 
            this.cboxUnChecked.Image = ((System.Drawing.Image)(resources.GetObject("cboxUnChecked.Image")));
            this.cboxUnChecked.Name = "cboxUnChecked";
            this.cboxUnChecked.Text = "Uncheck All";
            this.cboxUnChecked.CheckedChanged += new System.EventHandler(this.cboxUnChecked_CheckedChanged);
            this.cboxUnChecked.Click += new System.EventHandler(this.btnUncheck_Click);
            // 
            // cboxTables
            // 
            this.cboxTables.BeginGroup = true;
            this.cboxTables.Name = "cboxTables";
            this.cboxTables.Text = "Tables";
            this.cboxTables.Tooltip = "Check Only Tables";
            this.cboxTables.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.cboxTables_CheckedChanged);
            // 
            // cboxViews
            // 
            this.cboxViews.Name = "cboxViews";
            this.cboxViews.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.checkBoxItem1});
            this.cboxViews.Text = "Views";
            this.cboxViews.Tooltip = "Check Only Views";
            this.cboxViews.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.cboxViews_CheckedChanged);
            // 
            // checkBoxItem1
            // 
            this.checkBoxItem1.Name = "checkBoxItem1";
            this.checkBoxItem1.Text = "Views";
            this.checkBoxItem1.Tooltip = "Check Only Views";
            // 
            // cbDataSet
            // 
            this.cbDataSet.Name = "cbDataSet";
            this.cbDataSet.Text = "DataSets";
            this.cbDataSet.Click += new System.EventHandler(this.cbDataSet_Click);
            // 
            // cboxCollections
            // 
            this.cboxCollections.BeginGroup = true;
            this.cboxCollections.Name = "cboxCollections";
            this.cboxCollections.Text = "Collections";
            this.cboxCollections.Tooltip = "Check Only Collections";
            this.cboxCollections.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.cboxCollections_CheckedChanged);
            // 
            // cboxDocuments
            // 
            this.cboxDocuments.BeginGroup = true;
            this.cboxDocuments.Name = "cboxDocuments";
            this.cboxDocuments.Text = "Documents";
            this.cboxDocuments.Tooltip = "Check Only Documents";
            this.cboxDocuments.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.cboxDocuments_CheckedChanged);
            // 
            // DataSourceListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.bar1);
            this.Name = "DataSourceListView";
            this.Size = new System.Drawing.Size(606, 435);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private DevComponents.DotNetBar.Controls.ListViewEx listView;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem cboxChecked;
        private DevComponents.DotNetBar.ButtonItem cboxUnChecked;
        private System.Windows.Forms.ImageList imageList1;
        private DevComponents.DotNetBar.CheckBoxItem cboxTables;
        private DevComponents.DotNetBar.CheckBoxItem cboxViews;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem1;
        private DevComponents.DotNetBar.CheckBoxItem cbDataSet;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private DevComponents.DotNetBar.CheckBoxItem cboxCollections;
        private DevComponents.DotNetBar.CheckBoxItem cboxDocuments;
    }
}
