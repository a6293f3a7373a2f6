using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar;
using Cymevio.Business.Charting;

namespace Cymevio.ChartEx.Controls
{
    public class NetChartViewerControl : Cymevio.Common.Framework.Controls.BaseWorkControlWin
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolBar = new DevComponents.DotNetBar.Bar();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.btnPrintPreview = new DevComponents.DotNetBar.ButtonItem();
            this.btn3DSettings = new DevComponents.DotNetBar.ButtonItem();
            this.msChartControl = new NetChartViewer();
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
            this.btnSave,
            this.btnPrint,
            this.btnPrintPreview,
            this.btn3DSettings});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RoundCorners = false;
            this.toolBar.Size = new System.Drawing.Size(903, 25);
            this.toolBar.Stretch = true;
            this.toolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.toolBar.TabIndex = 5;
            this.toolBar.TabStop = false;
            this.toolBar.Text = "bar2";
            // 
            // btnSave
            // 
            this.btnSave.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSave.Image = global::Cymevio.ChartEx.Controls.Resources.Save16;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Text = "Print Preview";
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btn3DSettings
            // 
            this.btn3DSettings.Name = "btn3DSettings";
            this.btn3DSettings.Text = "3D Settings";
            this.btn3DSettings.Click += new System.EventHandler(buttonItem1_Click);
            // 
            // msChartControl
            // 
            this.msChartControl.BackColor = Color.Transparent;
            this.msChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.msChartControl.Location = new System.Drawing.Point(0, 25);
            this.msChartControl.Name = "msChartControl";
            this.msChartControl.Size = new System.Drawing.Size(903, 457);
            this.msChartControl.TabIndex = 7;
            // 
            // NetChartViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.msChartControl);
            this.Controls.Add(this.toolBar);
            this.Name = "NetChartViewerControl";
            this.Size = new System.Drawing.Size(903, 482);
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Cymevio.ChartEx.Core.NetChart netChart;
        private Bar toolBar;
        private ButtonItem btnSave;
        private NetChartViewer msChartControl;
        private ButtonItem btnPrint;
        private ButtonItem btnPrintPreview;
        private ButtonItem btn3DSettings;

        public NetChartViewerControl()
        {
            InitializeComponent();
            this.btnPrint.Image = Resources.Printer16;
            this.btnPrintPreview.Image = Resources.PrintPreviewHS;
        }

        public System.Windows.Forms.DataVisualization.Charting.Chart Chart
        {
            get { return this.msChartControl.ChartCtrl; }
            set { this.msChartControl.ChartCtrl = value; }
        }

        public bool ToolbarVisible
        {
            set { this.toolBar.Visible = value; }
        }

        public void LoadChart(System.IO.Stream stream)
        {
            netChart = new Core.NetChart();
            netChart.Load(this.msChartControl.ChartCtrl, stream);
            this.msChartControl.TimerInit(netChart.ChartInfo.IsLiveChart, (double)100);
        }

        public void View(Database.Provider.DatabaseProvider provider, System.Data.DataSet ds, Core.Services.IChartDataService callbackDataService)
        {
            netChart.BindData(ds);
            netChart.Render(false, msChartControl.DataTimer, callbackDataService);
        }

        void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        void btnSave_Click(object sender, System.EventArgs e)
        {
            string fileName = Common.Gui.GuiUtil.SaveFile("png", "Image File (*.png)|*.png");
            if (fileName.Length != 0)
            {
                this.msChartControl.SaveChartAsImage(fileName);
            }
        }

        void miClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        void miAbout_Click(object sender, System.EventArgs e)
        {
        }

        void btnPrint_Click(object sender, System.EventArgs e)
        {
            this.msChartControl.Print();
        }

        void btnPreview_Click(object sender, System.EventArgs e)
        {
            this.msChartControl.PrintPreview();
        }

        void btnPageSetup_Click(object sender, System.EventArgs e)
        {
            this.msChartControl.PageSetup();
        }

        void btn3DView_Click(object sender, System.EventArgs e)
        {
        }

        private void btn3DSettings1_Click(object sender, System.EventArgs e)
        {
            
        }

        void buttonItem1_Click(object sender, System.EventArgs e)
        {
            using (Cymevio.ChartEx.Controls.Dialogs.ChartPropertiesDialog d = new Cymevio.ChartEx.Controls.Dialogs.ChartPropertiesDialog("3D Settings"))
            {
                d.Visualize(this.msChartControl.ChartCtrl.ChartAreas[0].Area3DStyle);
                d.ShowDialog(this);
            }
        }
    }
}
