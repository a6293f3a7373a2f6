namespace Cymevio.Business.Table.Controls
{
    partial class PivotTableViewerControl
    {
        /// <summary>
        ///  Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar toolBar;
        private DevComponents.DotNetBar.ButtonItem btnExport;
        private DevComponents.DotNetBar.ButtonItem btnExportToExcel;
        private PivotTableViewer dataGrid;
        private DevComponents.DotNetBar.LabelItem lbInfo;
        private DevComponents.DotNetBar.ButtonItem btnRefresh;
        private Cymevio.Table.Core.InfoControl infoControl;

        /// <summary>
        ///  Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolBar = new DevComponents.DotNetBar.Bar();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.lbInfo = new DevComponents.DotNetBar.LabelItem();
            this.dataGrid = new PivotTableViewer();
            this.infoControl = new Cymevio.Table.Core.InfoControl();
            this.btnExportToExcel = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AntiAlias = true;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExport,
            this.btnExportToExcel,
            this.btnRefresh,
            this.lbInfo});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(819, 25);
            this.toolBar.Stretch = true;
            this.toolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.toolBar.TabIndex = 1;
            this.toolBar.TabStop = false;
            this.toolBar.Text = "bar1";
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Image;
            this.btnExport.Image = global::Cymevio.Business.Table.Properties.Resources.export_data16_h;
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Text = "...";
            this.lbInfo.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // dataGrid
            // 
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(0, 25);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(819, 450);
            this.dataGrid.TabIndex = 2;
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
            // btnExportToExcel
            // 
            this.btnExportToExcel.BeginGroup = true;
            this.btnExportToExcel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Image;
            this.btnExportToExcel.Image = global::Cymevio.Business.Table.Properties.Resources.ExportToEXCEL;
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Text = "Excel";
            this.btnExportToExcel.Click += new System.EventHandler(this.btnExportToExcel_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.Image;
            this.btnRefresh.Image = global::Cymevio.Business.Table.Properties.Resources.Refresh;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // PivotTableViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.infoControl);
            this.Name = "PivotTableViewerControl";
            this.Size = new System.Drawing.Size(819, 475);
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
