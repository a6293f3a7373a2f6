namespace Cymevio.Business.Statistics
{
    partial class StatisticsViewer
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed through the Controls collection by the base class. This
            // only releases designer components.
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
            this.toolBar = new global::DevComponents.DotNetBar.Bar();
            this.btnExport = new global::DevComponents.DotNetBar.ButtonItem();
            this.btnExportToExcel = new global::DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new global::DevComponents.DotNetBar.ButtonItem();
            this.lbInfo = new global::DevComponents.DotNetBar.LabelItem();
            this.infoControl = new Cymevio.Business.Table.InfoControl();
            this.powerViewer = new global::Cymevio.Business.Statistics.StatisticsDataView();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AntiAlias = true;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolBar.Items.AddRange(new global::DevComponents.DotNetBar.BaseItem[] {
            this.btnExport,
            this.btnExportToExcel,
            this.btnRefresh,
            this.lbInfo});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RoundCorners = false;
            this.toolBar.Size = new System.Drawing.Size(819, 25);
            this.toolBar.Stretch = true;
            this.toolBar.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.toolBar.TabIndex = 1;
            this.toolBar.TabStop = false;
            this.toolBar.Text = "bar1";
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = global::DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExport.Image = global::Cymevio.Business.Table.Properties.Resources.export_data16_h;
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExportToExcel
            // 
            this.btnExportToExcel.BeginGroup = true;
            this.btnExportToExcel.ButtonStyle = global::DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExportToExcel.Image = global::Cymevio.Business.Table.Properties.Resources.ExportToEXCEL;
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Text = "Excel";
            this.btnExportToExcel.Click += new System.EventHandler(this.btnExportToExcel_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.ButtonStyle = global::DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRefresh.Image = global::Cymevio.Business.Table.Properties.Resources.Refresh;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.ItemAlignment = global::DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Text = "...";
            this.lbInfo.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // infoControl
            // 
            this.infoControl.BackColor = System.Drawing.SystemColors.Window;
            this.infoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoControl.Location = new System.Drawing.Point(0, 0);
            this.infoControl.Name = "infoControl";
            this.infoControl.Size = new System.Drawing.Size(819, 475);
            this.infoControl.TabIndex = 0;
            // 
            // powerViewer
            // 
            this.powerViewer.DbProvider = null;
            this.powerViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.powerViewer.IsDirty = false;
            this.powerViewer.Location = new System.Drawing.Point(0, 25);
            this.powerViewer.Name = "powerViewer";
            this.powerViewer.Size = new System.Drawing.Size(819, 450);
            this.powerViewer.TabIndex = 2;
            this.powerViewer.Title = "";
            // 
            // StatisticsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.powerViewer);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.infoControl);
            this.Name = "PowerViewWorkControl";
            this.Size = new System.Drawing.Size(819, 475);
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

      
        private Cymevio.Business.Table.InfoControl infoControl;
        private global::DevComponents.DotNetBar.Bar toolBar;
        private global::DevComponents.DotNetBar.ButtonItem btnExport;
        private global::DevComponents.DotNetBar.ButtonItem btnRefresh;
        private global::DevComponents.DotNetBar.ButtonItem btnExportToExcel;
        private global::DevComponents.DotNetBar.LabelItem lbInfo;
        /// <summary>
        /// BindData passes the computed table here, and the toolbar buttons hand export and report
        /// to it.
        /// </summary>
        public StatisticsDataView powerViewer;
    }
}
