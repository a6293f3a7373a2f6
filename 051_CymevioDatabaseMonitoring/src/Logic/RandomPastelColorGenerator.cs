/*
 * Hands out colours from a fixed list in round-robin order. The list and the position are static,
 * so every instance and the static GetNextColor share one cycle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Cymevio.Database.Monitoring.Logic
{
    public class RandomPastelColorGenerator
    {
        readonly Random _random;

        public RandomPastelColorGenerator() {
            _random = new Random(2);
        }

        public Color GetNext() {
            return GetNextColor();
        }

        /// <summary>
        /// Appends seventeen built-in colours; it runs whenever the list holds fewer than ten.
        /// </summary>
        static void InitColor()
        {
            _Color.Add(Color.Red);
            _Color.Add(Color.Blue);
            _Color.Add(Color.Green);
            _Color.Add(Color.HotPink);
            _Color.Add(Color.Orange);
            _Color.Add(Color.SeaGreen);
            _Color.Add(Color.YellowGreen);
            _Color.Add(Color.Olive);
            _Color.Add(Color.DarkRed);
            _Color.Add(Color.Purple);
            _Color.Add(Color.Wheat);
            _Color.Add(Color.Turquoise);
            _Color.Add(Color.Indigo);
            _Color.Add(Color.Chocolate);
            _Color.Add(Color.Brown);
            _Color.Add(Color.DarkBlue);
            _Color.Add(Color.DarkMagenta);
        }

        private static List<Color> _Color = new List<Color>();

        private static int brushId = -1;
        
        public static void AddBrush(Color brush) {
            _Color.Add (brush);
        }

        /// <summary>
        /// The first call fills the list and returns Red at index 0; after DarkMagenta at index 16
        /// the index reaches Count and wraps to 0. A colour added through AddBrush before the first
        /// call sits ahead of the defaults, because InitColor appends behind it.
        /// </summary>
        public static Color GetNextColor()
        {
            if (_Color.Count < 10)
                InitColor();

            brushId++;

            if (_Color.Count == brushId)
                brushId = 0;

            return _Color[brushId];
        }
    }

}
