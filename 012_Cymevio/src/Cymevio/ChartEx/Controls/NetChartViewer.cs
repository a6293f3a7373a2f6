using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Business.Charting
{
    /// <summary>
    /// Hosts the chart a NetChart draws on, with the timer that feeds a live chart.
    /// </summary>
    public class NetChartViewer : UserControl
    {
        public Timer dataTimer = new Timer();
        private Chart chart;

        public NetChartViewer()
        {
            ChartCtrl = new Chart();
        }

        public Chart ChartCtrl
        {
            get { return chart; }
            set
            {
                if (chart != null)
                    Controls.Remove(chart);
                chart = value;
                chart.Dock = DockStyle.Fill;
                Controls.Add(chart);
            }
        }

        public Timer DataTimer
        {
            get { return dataTimer; }
        }

        /// <summary>
        /// The interval is in milliseconds; NetChart starts the timer when it renders a live chart.
        /// </summary>
        public void TimerInit(bool isLiveChart, double interval)
        {
            dataTimer.Stop();
            if (isLiveChart)
                dataTimer.Interval = (int)interval;
        }

        public void SaveChartAsImage(string fileName)
        {
            chart.SaveImage(fileName, ChartImageFormat.Png);
        }

        public void Print()
        {
            chart.Printing.Print(true);
        }

        public void PrintPreview()
        {
            chart.Printing.PrintPreview();
        }

        public void PageSetup()
        {
            chart.Printing.PageSetup();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dataTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
