/*
 * Shows a chart for a dashboard item by loading a stored chart definition into a docked
 * NetChartViewerControl and filling it with query data. InitControl resolves the ChartDComponent
 * and its project item under the "Charts" module, and LoadVisualizer then reads the chart file
 * into the viewer. _VisualizeItem fetches a DataSet through GetData and passes it to the viewer,
 * together with this control as the IChartDataService. A failed load sets InitFailed, which makes
 * every later visualization return at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.IO;
using Cymevio.Dashboard.Core.Data;

using Cymevio.Dashboard.Core;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Framework.Services;
using Cymevio.Table.Core.Controls;
using Cymevio.Database.Provider;

using Cymevio.ChartEx.Core.Services;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(ChartComponentDesigner))]
    public class NetChartComponentWin : BaseComponent, IChartDataService
    {
        /// <summary>
        /// Content visibility makes the designer serialize the viewer's own properties instead of
        /// replacing the instance, which InitializeComponent creates.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Cymevio.ChartEx.Controls.NetChartViewerControl ChartViewer { get; private set; }


		private string errMsg = string.Empty;
        private ChartDComponent chartcomp = null;
        private bool InitFailed = false;
        /// <summary>
        /// Module key used for both the project item lookup and the chart file lookup.
        /// </summary>
        private readonly string ModuleName = "Charts";
        private System.ComponentModel.IContainer components = null;

        public NetChartComponentWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the whole setup in order: InitControl must set chartcomp before the event
        /// subscription and before LoadVisualizer reads its Name.
        /// </summary>
        public NetChartComponentWin(BaseDComponent bdc, IProjectService ips, IDashboardService ids,IMainService mainService, IFrameworkServiceProvider ifsp)
        {
            InitializeComponent();
            InitControl(ids, ips, mainService, ifsp, bdc);
            chartcomp.PropertyChanged += new PropertyChangedEventHandler(chartItem_PropertyChanged);
            LoadVisualizer();
            
        }

        private void chartItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public override void InitControl(IDashboardService dbService,IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent comp)
        {
            base.ips = ips;
            base.InitControl(dbService, ips, mainService, ifsp, comp);
            // comp must be a ChartDComponent; otherwise chartcomp is null and the Name lookup on
            // the next line throws.
            this.chartcomp = comp as ChartDComponent;

            projItem = ips.GetProjectItem(this.ModuleName, this.chartcomp.Name);
        }

        public override void LoadVisualizer()
        {
            ChartViewer.ToolbarVisible = false;
            try
            {
                Stream stream = this.ips.GetFile(ModuleName, chartcomp.Name);

                // An empty stream leaves the viewer without a loaded chart but does not count as a
                // failure.
                if (stream.Length > 0)
                {
                    ChartViewer.LoadChart(stream);
                }

            }
            catch (Exception e)
            {
                ShowError(e);
                this.InitFailed = true;
            }
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (InitFailed)
            {
                return;
            }

            StartProgress();
            ShowInfo("Loading Chart...", 10);

            // Design mode only shows and stops the progress; no data is queried.
            if (!designMode)
            {
                DataSet data = GetData();

                ShowInfo("Rendering Chart......", 50);

                ChartViewer.View(null, data, this);

                ShowInfo("Rendering Chart......", 100);
            }
            StopProgress();

        }

        public DataSet GetData()
        {
            Dictionary<string, string> pars = ids.GetPrameters();
            
            // A non-empty DataSource on the component overrides the one stored on the project
            // item.
            string ds = comp.DataSource != string.Empty ? comp.DataSource : projItem.DataSource;

            DataSet result = ids.GetDataSet(ds, pars, false);

            if (errMsg.Length > 0)
            {
                throw new Exception(errMsg);
            }

			return result;
        }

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
            this.ChartViewer = new Cymevio.ChartEx.Controls.NetChartViewerControl();
            this.SuspendLayout();
            // 
            // ChartViewer
            // 
            this.ChartViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartViewer.Location = new System.Drawing.Point(0, 0);
            this.ChartViewer.Name = "ChartViewer";
            this.ChartViewer.Size = new System.Drawing.Size(798, 505);
            this.ChartViewer.TabIndex = 0;
            // 
            // NetChartComponentWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChartViewer);
            this.Name = "ChartVisControl";
            this.Size = new System.Drawing.Size(798, 505);
            this.ResumeLayout(false);
        }
    }

    public class ChartComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            NetChartComponentWin control = (NetChartComponentWin)comp;

            // Exposes the inner chart viewer to the designer under the name ChartViewer.
            EnableDesignMode(control.ChartViewer, "ChartViewer");
        }

    }

    
}
