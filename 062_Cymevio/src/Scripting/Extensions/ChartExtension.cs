/*
 * Renders charts to bitmap images for scripts using the Windows Forms charting control. The
 * constructor gives the chart held in a field a "Default" area. Init, AddChartArea, AddSerie,
 * AddLegend and the DataBind methods then configure that chart, Clear drops its series, titles and
 * legends, and the DataTable GetChart binds and renders it. The string-based GetChart builds its
 * own local chart from comma-separated lists and leaves the field untouched. Both renderers save a
 * PNG into memory and return a copy.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Visualization", "System DataVisualization Charting")]
    public class ChartExtension : BaseExtension
    {
        /// <summary>
        /// Shared across calls, so series and legends accumulate until Clear. ChartAreas[0] stays
        /// the "Default" area added in the constructor, since nothing here removes areas.
        /// </summary>
        private readonly Chart chart = new Chart();
        

        public ChartExtension()
        {
            var area = new ChartArea();
            area.Name = "Default";
            chart.ChartAreas.Add(area);
            chart.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            chart.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
        }


        /// <summary>
        /// Overrides the constructor's gridline settings, so it must run before GetChart for the
        /// choices to appear in the image.
        /// </summary>
        public void Init(bool XAxisEnabled, bool YAxisEnabled, bool MajorGridEnabled)
        {
            chart.ChartAreas[0].AxisX.Enabled = XAxisEnabled ? AxisEnabled.True : AxisEnabled.False;
            chart.ChartAreas[0].AxisY.Enabled = YAxisEnabled ? AxisEnabled.True : AxisEnabled.False;
            chart.ChartAreas[0].AxisX.MajorGrid.Enabled = MajorGridEnabled;
            chart.ChartAreas[0].AxisY.MajorGrid.Enabled = MajorGridEnabled;
        }

        public void Clear()
        {
            chart.Series.Clear();
            chart.Titles.Clear();
            chart.Legends.Clear();
        }

        public void AddChartArea(string areaName)
        {
            var area = new ChartArea();
            area.Name = areaName;
            chart.ChartAreas.Add(area);
        }

        public void AddSerie(string serieName, string chartType, string XValueMember, string YValueMembers)
        {
           // A chart type name that fails to parse leaves the default enum value, Point, so bad
           // input draws a point chart instead of throwing.
           Enum.TryParse(chartType, true, out SeriesChartType seriesChartType);
            var s = new Series();
            s.Name = serieName;
            s.ChartType = seriesChartType;
            // These name columns of the table later passed to GetChart, where DataBind reads them
            // to fill the series.
            s.XValueMember = XValueMember;
            s.YValueMembers = YValueMembers;
            chart.Series.Add(s);
        }

        public void AddLegend(string name, string title)
        {
            var legend = new Legend();
            legend.Name = name;
            legend.Title = title;
            chart.Legends.Add(legend);
        }

        public void DataBindTable(DataTable data, string xField)
        {
            // Binding through DefaultView means the view's current sort and row filter apply.
            chart.DataBindTable(data.DefaultView, xField);   
        }

        public void DataBindCrossTable(DataTable data, string seriesGroupByField, string xField, string yFields, string otherFields)
        {
            chart.DataBindCrossTable(data.DefaultView, seriesGroupByField, xField, yFields, otherFields);
        }
        public Image GetChart(DataTable table, bool enable3D)
        {
            // Only the first area receives the 3D setting.
            chart.ChartAreas[0].Area3DStyle.Enable3D = enable3D;
            chart.DataSource = table;
            chart.DataBind();
            chart.Refresh();
            using (var stream = new MemoryStream())
            {
                chart.SaveImage(stream, ChartImageFormat.Png);
                stream.Position = 0;
                // The Bitmap copy is needed because an Image from FromStream depends on its
                // stream, and this stream is disposed on return.
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }


        /// <summary>
        /// Gets the chart.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="series">The series example -> 'serie1,serie2'.</param>
        /// <param name="values">The values example -> '20,40'.</param>
        /// <param name="chartType">Type of the chart.</param>
        /// <param name="size">The size example -> '800,400'.</param>
        /// <param name="enable3D">The enable3 d.</param>
        /// <returns>Chart as Image for Base64 output</returns>
        public Image GetChart(string title, string series, string values, string chartType, string size, string enable3D )
        {
            // A size of "800,400" gives width 800 and height 400. A non-integer entry throws here,
            // and fewer than two entries fail at the Size below.
            int[] sizeArray = Array.ConvertAll(size.Split(','), n => int.Parse(n));
            var chart = new Chart();
            var chartArea = new ChartArea();
            // bool.Parse accepts only "true" or "false", in any case, and throws otherwise.
            chartArea.Area3DStyle.Enable3D = bool.Parse(enable3D);
            chartArea.Name = "Default";
            chart.ChartAreas.Add(chartArea);
            chart.Size = new Size(sizeArray[0],sizeArray[1]);
            chart.ChartAreas[0].AxisX.LabelStyle.Interval = 2;
            chart.ChartAreas[0].AxisX.Interval = 2;
            Enum.TryParse(chartType, true, out SeriesChartType seriesChartType);
            string[] series1 = series.Split(',');
            int[] values1 = Array.ConvertAll(values.Split(','), n => int.Parse(n));
            chart.Palette = ChartColorPalette.EarthTones;
            chart.Titles.Add(title);

            // Names and values pair by index, so values needs at least as many entries as series.
            // With series "a,b" and values "20,40", a Pie gets one series "Data" holding points
            // a=20 and b=40, while other types get series a and b with one point each.
            if (seriesChartType == SeriesChartType.Pie)
            {
                var seria = chart.Series.Add("Data");
                seria.ChartType = seriesChartType;
                seria["PieLabelStyle"] = "Outside";
                for (int i = 0; i < series1.Length; i++)
                {
                    var index = seria.Points.AddXY(series1[i],values1[i]);
                    chart.Series["Data"].Points[index].LegendText = "#VALX: #VALY";
                }

            }
            else
            {
                for (int i = 0; i < series1.Length; i++)
                {
                    var series_temp = chart.Series.Add(series1[i]);
                    series_temp.ChartType = seriesChartType;
                    series_temp.IsValueShownAsLabel = true;
                    series_temp.BorderWidth = 2;
                    series_temp.Palette = ChartColorPalette.BrightPastel;
                    series_temp.Points.Add(values1[i]);
                }
            }
            chart.Invalidate();
            chart.Refresh();
            using (var stream = new MemoryStream())
            {
                chart.SaveImage(stream, ChartImageFormat.Png);
                stream.Position = 0;
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }
    }
}
