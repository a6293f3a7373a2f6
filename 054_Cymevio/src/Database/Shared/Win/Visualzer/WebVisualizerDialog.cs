/*
 * A fixed-size window, centered on its parent and kept out of the taskbar, that holds one
 * WebVisualizer filling its whole area.
 */
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Shared.Win.Visualzer
{
    /// <summary>
    /// A window with a WebVisualizer, for help pages and HTML values.
    /// </summary>
    public class WebVisualizerDialog : Form
    {
        private readonly WebVisualizer visualizer = new WebVisualizer { Dock = DockStyle.Fill };

        public WebVisualizerDialog()
        {
            Text = "Viewer";
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Controls.Add(visualizer);
        }

        public void VisualizeText(string html, IMessageService ims)
        {
            // Goes through WebVisualizer.VisualizeData, so a text that is an absolute http or
            // https URL opens that page instead of being shown as HTML.
            visualizer.VisualizeData(html, ims);
        }
    }
}
