/*
 * Shows a chart from the project's Charts module and acts as that chart's IChartDataService.
 * LoadVisualizer reads the project item and the chart definition named after the component; if
 * either throws, the error is shown and every later redraw is skipped. Each redraw outside design
 * mode fetches a DataSet for the current request parameters and passes it, along with this object
 * as data service, to the chart viewer.
 */
using Cymevio.Dashboard.Controls.Components;
using Cymevio.Dashboard.Core.Data;
using Cymevio.ChartEx.Core.Services;
using Cymevio.ChartEx.Controls;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for NetChartComponentWpf.xaml
    /// </summary>
    public partial class NetChartComponentWpf : BaseComponentWpf, IChartDataService
    {
        private readonly string ModuleName = "Charts";
        /// <summary>
        /// Set only when LoadVisualizer fails and never reset, so one failed load turns drawing off
        /// for the life of the control.
        /// </summary>
        bool InitFailed = false;
        private string errMsg = string.Empty;


        public NetChartComponentWpf()
        {
            InitializeComponent();
          
            this.chartViewer.ToolbarVisible(false);
        }

        public override void LoadVisualizer()
        {
            try
            {
                this.chartViewer.ToolbarVisible(false);
                this.projItem = this.ips.GetProjectItem(ModuleName, comp.Name);
                var stream = this.ips.GetFile(ModuleName, comp.Name);
                // An empty definition stream leaves the viewer without a chart but does not count
                // as a failed load.
                if (stream.Length > 0)
                {
                    this.chartViewer.LoadChart(stream);
                }
            }
            catch (System.Exception ex)
            {
                this.ShowError(ex);
                this.InitFailed = true;

            }

        }
        protected override void _VisualizeItem(bool designMode)
        {
            if (this.InitFailed)
                return;

            // Progress starts and stops around the data fetch; in design mode nothing happens
            // between the two calls.
            this.StartProgress();
            if (!designMode)
            {
                var ds = GetData();


                this.chartViewer.ViewChart(null, ds, this);
            }
            this.StopProgress();

        }
        #region IChartDataService Members

        public System.Data.DataSet GetData()
        {
            var reqPars = ids.GetPrameters();
            // The component's own DataSource wins, and an empty string means not set; only then is
            // projItem read, which LoadVisualizer must have filled.
            var dataSource = this.comp.DataSource != string.Empty ? this.comp.DataSource : this.projItem.DataSource;
            var ds = ids.GetDataSet(dataSource, reqPars, false);
            if (errMsg.Length > 0)
                throw new System.Exception(errMsg);

            return ds;
        }

        #endregion
    }
}
