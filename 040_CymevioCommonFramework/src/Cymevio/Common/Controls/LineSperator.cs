/*
 * A two-pixel high control that draws a dark line over a light one across its middle, giving an
 * etched divider.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Common.Controls
{
    /// <summary>
    /// A horizontal separator line between groups of fields.
    /// </summary>
    public class LineSperator : Control
    {
        public LineSperator()
        {
            Height = 2;
            // Repaints the whole control on every resize, so the line always spans the current
            // width.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, y + 1, Width, y + 1);
        }
    }
}
