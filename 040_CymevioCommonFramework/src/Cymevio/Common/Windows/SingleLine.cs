using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Common.Windows
{
    /// <summary>
    /// A thin horizontal line under a dialog's title area.
    /// </summary>
    public class SingleLine : Control
    {
        public SingleLine()
        {
            Height = 1;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
        }
    }
}
