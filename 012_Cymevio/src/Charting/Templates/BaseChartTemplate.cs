/*
 * Builds a small preview chart for a template. GetChart makes a 64 by 64 chart with one
 * three-point series of the template's ChartType, then GetChart(Chart) applies the area style,
 * then the border style, then the AddFeatures hook. GetChartImage renders that chart to PNG once
 * and caches the bitmap in imgChart. GetChartAsStream serializes whatever chart the Chart property
 * holds, so GetChart must have run first.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using Charting.Templates.Styles;

namespace Charting.Templates
{
    public class BaseChartTemplate
    {
        public BaseChartBorderStyle bordertyle;
        public BaseChartAreaStyle chartArea;
        public Image imgChart;

        public Chart Chart { get; set; }

        public SeriesChartType ChartType { get; set; }

        public void InitChart()
        {
        }

        public virtual void InitChart(Chart chart)
        {
        }

        public Stream GetChartAsStream()
        {
            Stream stream = new MemoryStream();
            Chart.Serializer.Save(stream);
            return stream;
        }

        public Image GetChartImage()
        {
            // Once an image has been rendered, every later call returns it, even if the styles
            // have changed since.
            if (imgChart != null)
                return imgChart;

            var chart = GetChart();
            chart.Invalidate();
            Stream stream = new MemoryStream();
            chart.SaveImage(stream, ChartImageFormat.Png);
            stream.Position = 0;
            using (var img = Image.FromStream(stream))
                imgChart = new Bitmap(img);
            stream.Dispose();
            return imgChart;
        }

        public virtual void AddFeatures()
        {
        }

        public Chart GetChart()
        {
            Chart = new Chart();
            Chart.Size = new Size(64, 64);
            var series = new Series("Serie1");
            series.ChartType = ChartType;
            series.Points.AddY(30d);
            series.Points.AddY(60d);
            series.Points.AddY(80d);
            series.ShadowColor = Color.Transparent;
            // This must match the "Default" name that BaseChartAreaStyle gives the area it adds.
            series.ChartArea = "Default";
            series.Color = Color.FromArgb(65, 140, 240);
            // The preview chart has no legend, so the series names none.
            series.Legend = string.Empty;
            Chart.Series.Add(series);
            return GetChart(Chart);
        }

        public Chart GetChart(Chart mychart)
        {
            chartArea.AddChartArea(mychart);
            bordertyle.AddBorderStyle(mychart);
            AddFeatures();
            mychart.Invalidate();
            return mychart;
        }
    }
}
