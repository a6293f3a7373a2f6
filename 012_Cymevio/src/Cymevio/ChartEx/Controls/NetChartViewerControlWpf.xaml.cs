/*
 * Hosts a chart viewer inside a WPF work control. LoadChart builds a NetChart from a stream onto
 * the viewer's chart. ViewChart then binds a DataSet and renders it, handing NetChart the data
 * timer of the embedded Windows Forms viewer. ViewChart must follow LoadChart, because netChart
 * stays null until a chart is loaded. The toolbar buttons save, print and toggle 3D on that same
 * viewer.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.ChartEx.Core;
using Cymevio.ChartEx.Controls.Views;
using Cymevio.Common.Gui;
using Cymevio.Database.Provider;


namespace Cymevio.ChartEx.Controls
{
    /// <summary>
    /// Interaction logic for NetChartViewerControlWpf.xaml
    /// </summary>
    public partial class NetChartViewerControlWpf : BaseWorkControlWpf, IDisposable
    {

        /// <summary>
        /// Set by LoadChart and used by ViewChart; calling ViewChart before any chart is loaded
        /// throws NullReferenceException.
        /// </summary>
        private NetChart netChart = null;

        public NetChartViewerControlWpf()
        {
            InitializeComponent();
        }

        public void ToolbarVisible(bool isVisible)
        {
            if (!isVisible)
            {
                // Collapsing the toolbar alone would leave its grid row holding space, so the row
                // height is zeroed as well. Passing true later does not restore that height.
                this.rowToolBar.Height = new GridLength(0);
            }
            this.toolbar.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void InitChart(NetChart chartData)
        {
        }
        #region Properties

        public System.Windows.Forms.DataVisualization.Charting.Chart Chart
        {
            get { return this.netChartViewer.ChartCtrl; }
        }

        public Cymevio.ChartEx.Controls.Views.NetChartViewerWpf ChartViewerWpf
        {
            get
            {
                return netChartViewer;
            }
            set
            {
                netChartViewer = value;
            }
        }
        #endregion

        public void LoadChart(Stream stream)
        {
            netChart = new NetChart();
            netChart.Load(this.netChartViewer.ChartCtrl, stream);
        }


        public void ViewChart(DatabaseProvider provider, DataSet ds, Core.Services.IChartDataService chartDataService)
        {
            netChart.BindData(ds);
            netChart.Render(false, this.netChartViewer.ChartViewerWin.dataTimer, chartDataService);
        }


        #region Menu handling code
        // This is a collection of event handlers required to support the menu command

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            var fileName = GuiUtil.SaveFile("png", @"Image File (*.png)|*.png");
            // An empty file name skips the save.
            if (fileName.Length != 0)
            {
                this.netChartViewer.SaveChartAsImage(fileName);
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            this.netChartViewer.Print();
        }

        private void btn3DView_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; reading Value throws if the toggle is ever in its
            // indeterminate (null) state.
            this.netChartViewer.Enable3D(this.btn3D.IsChecked.Value);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only the viewer is disposed here; the NetChart built by LoadChart is left as it is.
            this.netChartViewer.Dispose();
        }

        #endregion
    }
}
