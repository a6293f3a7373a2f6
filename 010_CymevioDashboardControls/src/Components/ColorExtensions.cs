using Cymevio.Dashboard.Controls.Visualizers;

namespace Cymevio.Dashboard.Controls.Components
{
    public static class ColorExtensions
    {
        public static System.Windows.Media.Brush ConvertToBrush(this System.Drawing.Color color)
        {
            return MediaUtility.ConvertToBrush(color);
        }
    }
}
