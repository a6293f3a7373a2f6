namespace Cymevio.ChartEx.Controls.Views
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Windows.Forms.Integration;

    using Cymevio.Business.Charting;

    /// <summary>
    /// The WinForms chart viewer hosted in WPF.
    /// </summary>
    public class NetChartViewerWpf : UserControl, IDisposable
    {
        public NetChartViewerWpf()
        {
            ChartViewerWin = new NetChartViewer();
            Content = new WindowsFormsHost { Child = ChartViewerWin };
        }

        public NetChartViewer ChartViewerWin { get; private set; }

        public Chart ChartCtrl
        {
            get { return ChartViewerWin.ChartCtrl; }
        }

        public void SaveChartAsImage(string fileName)
        {
            ChartViewerWin.SaveChartAsImage(fileName);
        }

        public void Print()
        {
            ChartViewerWin.Print();
        }

        public void Enable3D(bool enable)
        {
            foreach (ChartArea area in ChartCtrl.ChartAreas)
                area.Area3DStyle.Enable3D = enable;
        }

        public void Dispose()
        {
            ChartViewerWin.Dispose();
        }
    }
}
