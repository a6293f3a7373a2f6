using DevComponents.DotNetBar;
using Cymevio.Table.Core;
using Cymevio.Table.Core.Properties;
namespace Cymevio.Business.Statistics
{
    partial class StatisticsViewer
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolBar = new DevComponents.DotNetBar.Bar();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.lbInfo = new DevComponents.DotNetBar.LabelItem();
            this.powerViewer = new StatisticsDataView();
            this.infoControl = new Cymevio.Table.Core.InfoControl();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AntiAlias = true;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolBar.IsMaximized = false;
            this.toolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnExport,
            this.btnRefresh,
            this.lbInfo});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RoundCorners = false;
            this.toolBar.Size = new System.Drawing.Size(819, 25);
            this.toolBar.Stretch = true;
            this.toolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.toolBar.TabIndex = 1;
            this.toolBar.TabStop = false;
            this.toolBar.Text = "bar1";
            // 
            // btnExport
            // 
            this.btnExport.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnExport.Image = global::Cymevio.Table.Core.Properties.Resources.export_data16_h;
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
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
            // lbInfo
            // 
            this.lbInfo.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Text = "...";
            this.lbInfo.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // powerViewer
            // 
            this.powerViewer.AppService = null;
            this.powerViewer.connService = null;
            this.powerViewer.currentSchemaName = "";
            this.powerViewer.currentTableName = "";
            this.powerViewer.DbConnection = null;
            this.powerViewer.DbProvider = null;
            this.powerViewer.docItem = null;
            this.powerViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.powerViewer.editorService = null;
            this.powerViewer.FilePath = null;
            this.powerViewer.fileSys = null;
            this.powerViewer.hint = null;
            this.powerViewer.iapp = null;
            this.powerViewer.ifsp = null;
            this.powerViewer.InitShield = false;
            this.powerViewer.IsDirty = false;
            this.powerViewer.IsFreemium = false;
            this.powerViewer.Location = new System.Drawing.Point(0, 25);
            this.powerViewer.MainService = null;
            this.powerViewer.mainService = null;
            this.powerViewer.ModuleName = null;
            this.powerViewer.Name = "powerViewer";
            this.powerViewer.ProjectItem = null;
            this.powerViewer.provider = null;
            this.powerViewer.Size = new System.Drawing.Size(819, 450);
            this.powerViewer.TabIndex = 2;
            this.powerViewer.Title = "";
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
            // StatisticsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.powerViewer);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.infoControl);
            this.Name = "StatisticsViewer";
            this.Size = new System.Drawing.Size(819, 475);
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Bar toolBar;
        private ButtonItem btnExport;
        private ButtonItem btnRefresh;
        private InfoControl infoControl;
        private LabelItem lbInfo;
        public StatisticsDataView powerViewer;

    }
}
