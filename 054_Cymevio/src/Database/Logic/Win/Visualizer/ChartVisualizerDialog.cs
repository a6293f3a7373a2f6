/*
 * A non-modal tool window that hosts a ChartVisualizer filling its client area. It passes the
 * visualizer settings once at construction and then each table handed to VisualizeData.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Logic.Win.Visualizer
{
    /// <summary>
    /// A tool window charting the data it is given (the selected cells of a grid).
    /// </summary>
    public class ChartVisualizerDialog : Form
    {
        private readonly ChartVisualizer visualizer = new ChartVisualizer { Dock = DockStyle.Fill };

        public ChartVisualizerDialog(Form owner, IMessageService ims, VisualizerSettings visualizerSettings)
        {
            // An owned form stays above its owner and is minimized and closed along with it.
            Owner = owner;
            Text = "Chart";
            Size = new Size(800, 600);
            ShowInTaskbar = false;
            visualizer.InitSettings(visualizerSettings);
            Controls.Add(visualizer);
        }

        public void VisualizeData(DataTable table)
        {
            visualizer.VisualizeData(table);
        }
    }
}
