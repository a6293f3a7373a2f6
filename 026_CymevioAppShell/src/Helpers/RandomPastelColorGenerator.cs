/*
 * Produces opaque pastel colors, and frozen brushes of them, from a random generator with the
 * fixed seed 2, so every instance yields the same color sequence.
 */
using System.Windows.Media;
using System;

namespace Cymevio.App.Shell.Helpers
{
    public class RandomPastelColorGenerator
    {        
        private readonly Random _random;                

        public RandomPastelColorGenerator()
        {
            this._random = new Random(2);
        }
        
        public SolidColorBrush GetNextBrush()
        {
            SolidColorBrush brush = new SolidColorBrush(this.GetNext());
            // Freezing makes the brush read-only, which lets WPF share it across threads.
            brush.Freeze();

            return brush;
        }

        public Color GetNext()
        {
            // Next(128) gives 0 to 127, so each channel ends up between 80 and 207.
            byte[] colorBuffer = new byte[3]; // 3 bytes = 24 bits

            // Lighten the color to make it pastel
            colorBuffer[0] = (byte)(this._random.Next(128) + 80);
            colorBuffer[1] = (byte)(this._random.Next(128) + 80);
            colorBuffer[2] = (byte)(this._random.Next(128) + 80);

            return new Color
            {
                A = 255,
                R = colorBuffer[0],
                B = colorBuffer[1],
                G = colorBuffer[2],
            };
        }
    }
}
