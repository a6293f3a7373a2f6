using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.ChartEx.Core.Services
{
    /// <summary>
    /// Chart designer window: the chart, bound to the first table of the data set, beside a property
    /// grid that edits it (areas, series and their value members). Save raises SavingChart.
    /// </summary>
    public class NetChartDesigner : Form
    {
        private Chart chart = new Chart();
        private PropertyGrid propertyGrid = new PropertyGrid();
        private DataSet dataSet;

        public event EventHandler SavingChart;

        public NetChartDesigner()
        {
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add("Save", null, (s, e) => SaveChart());
            toolStrip.Items.Add("Refresh", null, (s, e) => BindChart());

            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 560 };
            chart.Dock = DockStyle.Fill;
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.SelectedObject = chart;
            propertyGrid.PropertyValueChanged += (s, e) => BindChart();
            split.Panel1.Controls.Add(chart);
            split.Panel2.Controls.Add(propertyGrid);

            Controls.Add(split);
            Controls.Add(toolStrip);
            Size = new Size(900, 600);
            Text = "Chart Designer";
        }

        public string ChartPath { get; set; }

        public Chart ChartCtrl
        {
            get { return chart; }
        }

        /// <summary>
        /// The chart was loaded into ChartCtrl by the caller.
        /// </summary>
        public void OpeChart(NetChart netChart, string name, Stream stream, DataSet ds)
        {
            netChart.ChartCtrl = chart;
            dataSet = ds;
            Text = "Chart Designer - " + name;
            BindChart();
        }

        /// <summary>
        /// A new chart starts with one area and one serie.
        /// </summary>
        public void NewChart(NetChart netChart, string name, DataSet ds)
        {
            netChart.ChartCtrl = chart;
            chart.ChartAreas.Add(new ChartArea("ChartArea1"));
            chart.Series.Add(new Series("Series1"));
            dataSet = ds;
            Text = "Chart Designer - " + name;
            BindChart();
        }

        public Image GetThumbnail(int width, int height)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                chart.SaveImage(ms, ChartImageFormat.Png);
                using (Image image = Image.FromStream(ms))
                    return new Bitmap(image, width, height);
            }
        }

        private void SaveChart()
        {
            SavingChart?.Invoke(this, EventArgs.Empty);
            BindChart();
        }

        /// <summary>
        /// Series whose value members name no column of the table are left empty.
        /// </summary>
        private void BindChart()
        {
            if (dataSet == null || dataSet.Tables.Count == 0)
                return;
            try
            {
                chart.DataSource = dataSet.Tables[0];
                chart.DataBind();
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, Text);
            }
        }
    }
}
