/*
 * Converts colours between the System.Drawing and WPF forms and reads colours stored as text. Each
 * conversion copies the alpha, red, green and blue bytes unchanged, and ConvertToBrush wraps the
 * WPF colour in a new SolidColorBrush.
 */
using Cymevio.Dashboard.Core.Data;
using System;
using System.Windows.Media;
using SysColor = System.Drawing.Color;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public class MediaUtility
    {
        public static System.Windows.Media.Brush ConvertToBrush(SysColor color)
        {
            return new SolidColorBrush(ConvertToColor(color));
        }

        public static System.Windows.Media.Brush ConvertToBrush(Color color)
        {
            return new SolidColorBrush(color);
        }

        public static Color ConvertToColor(SysColor color)
        {
            byte a = color.A, r = color.R, g = color.G, b = color.B;
            System.Windows.Media.Color tColor = System.Windows.Media.Color.FromArgb(a, r, g, b);
            return tColor;
        }

        public static SysColor ConvertFromWpfColor(Color color)
        {
            byte a = color.A, r = color.R, g = color.G, b = color.B;
            SysColor tColor = SysColor.FromArgb(a, r, g, b);
            return tColor;
        }

        /// <summary>
        /// Splits the text on ':' and reads the first part as a ColorFormat, ignoring case. For
        /// example, "NamedColor:Red" gives the named colour, and "argbcolor:255:0:128:0" gives
        /// alpha 255, red 0, green 128 and blue 0. Any other format value falls through to White.
        /// An unknown format name, a missing part or a number outside 0 to 255 throws.
        /// </summary>
        public static SysColor DeserializeColor(string color)
        {
            string[] arr = color.Split(':');

            switch ((ColorFormat)Enum.Parse(typeof(ColorFormat), arr[0], true))
            {
                case ColorFormat.NamedColor:
                    return SysColor.FromName(arr[1]);

                case ColorFormat.ARGBColor:
                    byte a = byte.Parse(arr[1]);
                    byte r = byte.Parse(arr[2]);
                    byte g = byte.Parse(arr[3]);
                    byte b = byte.Parse(arr[4]);
                    return SysColor.FromArgb(a, r, g, b);
            }

            return SysColor.White;
        }
    }
}
