/*
 * Converts colors between HSL, with each component on a 0..1 scale, and 8-bit RGB held in a small
 * struct that converts to and from System.Drawing.Color. HSL2RGB derives the largest and smallest
 * channel from lightness and saturation, then picks the hue sextant to set which channel rises or
 * falls between them; RGB2HSL reverses this from the channel max and min.
 */
namespace Cymevio.Business.App.Win.Colors
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ColorUtility
    {
        public static ColorRGB HSL2RGB(double h, double sl, double l)
        {
            double r;
            double red = l;
            double green = l;
            double blue = l;
            // r is the largest channel and m the smallest; for l=0.5, s=1 they are 1 and 0.
            r = l <= 0.5 ? (l * (1.0 + sl)) : ((l + sl) - (l * sl));
            if (r > 0)
            {
                double m = l + l - r;
                double v = (r - m) / r;
                // Worked example: h=0.25, s=1, l=0.5 gives h=1.5, so sextant 1 and fract 0.5; mid2
                // is then 0.5, giving red 0.5, green 1, blue 0, which becomes (128, 255, 0).
                h = (h % 1.0) * 6.0;
                int sextant = (int)h;
                double fract = h - sextant;
                double vsf = r * v * fract;
                double mid1 = m + vsf;
                double mid2 = r - vsf;
                switch (sextant)
                {
                    case 0:
                        red = r;
                        green = mid1;
                        blue = m;
                        break;
                    case 1:
                        red = mid2;
                        green = r;
                        blue = m;
                        break;
                    case 2:
                        red = m;
                        green = r;
                        blue = mid1;
                        break;
                    case 3:
                        red = m;
                        green = mid2;
                        blue = r;
                        break;
                    case 4:
                        red = mid1;
                        green = m;
                        blue = r;
                        break;
                    case 5:
                        red = r;
                        green = m;
                        blue = mid2;
                        break;
                }
            }
            ColorRGB rgb;
            // Convert.ToByte rounds to nearest with ties to even and throws OverflowException
            // outside 0..255.
            rgb.R = Convert.ToByte(red * 255.0);
            rgb.G = Convert.ToByte(green * 255.0);
            rgb.B = Convert.ToByte(blue * 255.0);
            return rgb;
        }

        public static void RGB2HSL(ColorRGB rgb, out double h, out double s, out double l)
        {
            double r = rgb.R / 255.0;
            double g = rgb.G / 255.0;
            double b = rgb.B / 255.0;
            h = 0.0;
            s = 0.0;
            l = 0.0;
            double v = Math.Max(r, g);
            v = Math.Max(v, b);
            double m = Math.Min(r, g);
            m = Math.Min(m, b);
            l = (m + v) / 2;
            // Black returns with h and s left at 0.
            if (l <= 0)
                return;
            double vm = v - m;
            s = vm;
            // The divisor depends on which half of the lightness range the color is in. Gray
            // colors, where max equals min, return with hue 0.
            if (s > 0)
                s /= (l <= 0.5) ? (v + m) : (2 - v - m);
            else
                return;
            double r2 = (v - r) / vm;
            double g2 = (v - g) / vm;
            double b2 = (v - b) / vm;
            // Hue is found on a 0..6 scale from which channel is the maximum; for (255,128,0) it
            // is 1-0.498, so about 0.084 after dividing by 6.
            if (r == v)
                h = g == m ? 5.0 + b2 : 1.0 - g2;
            else if (g == v)
                h = b == m ? 1.0 + r2 : 3.0 - b2;
            else
                h = r == m ? 3.0 + g2 : 5.0 - r2;
            h /= 6.0;
        }

        public struct ColorRGB
        {
            public byte R;
            public byte G;
            public byte B;
            public ColorRGB(Color value)
            {
                R = value.R;
                G = value.G;
                B = value.B;
            }

            /// <summary>
            /// The three-argument FromArgb makes the result fully opaque. The explicit conversion
            /// back drops alpha.
            /// </summary>
            public static implicit operator Color(ColorRGB rgb)
            {
                Color c = Color.FromArgb(rgb.R, rgb.G, rgb.B);
                return c;
            }
            public static explicit operator ColorRGB(Color c)
            {
                return new ColorRGB(c);
            }
        }

    }
}
