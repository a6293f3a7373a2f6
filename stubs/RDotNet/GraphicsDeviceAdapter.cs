// Stand-in for R.NET's GraphicsDeviceAdapter: R draws on its xfig device, and when R closes that device the figure is replayed on the IGraphicsDevice.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RDotNet.Graphics;

namespace RDotNet.Devices
{
    /// <summary>
    /// R.NET's adapter hands each of R's device callbacks to the matching method, but this stub
    /// never calls Clip, GetMetricInfo, MeasureWidth, DrawPath, ConfirmNewFrame or OnDeactivated,
    /// so R's xfig device decides text sizes and clipping.
    /// </summary>
    public class GraphicsDeviceAdapter
    {
        // xfig works in 1/1200 inch and centres the figure on the paper (here A4 landscape, 297 x 210 mm).
        // The device is opened at 288 pixels to the inch with a 3-point font, which lays out like 12
        // points at 72 pixels to the inch and lets figures up to about 3200 x 2200 pixels fit the paper.
        const double Dpi = 288, Scale = Dpi / 1200;
        static readonly string[] BaseColors = { "#000000", "#0000ff", "#00ff00", "#00ffff", "#ff0000", "#ff00ff", "#ffff00", "#ffffff" };
        readonly IGraphicsDevice device;
        /// <summary>
        /// Apart from StartBackground this is never filled in, so devices see zero Bounds and
        /// ClipBounds, while in R.NET the description carries R's device values.
        /// </summary>
        readonly DeviceDescription description = new DeviceDescription();
        Rectangle size;
        string prefix;

        public GraphicsDeviceAdapter(IGraphicsDevice device)
        {
            this.device = device;
        }

        internal int Number { get; private set; }

        public void SetEngine(REngine engine)
        {
            device.OnActivated(description);
            size = device.GetSize(new GraphicsContext(), description);
            prefix = engine.TempFile(Guid.NewGuid().ToString("N"));
            var call = FormattableString.Invariant($"xfig('{prefix.Replace("\\", "/")}%03d.fig', width = {size.Width / Dpi}, height = {size.Height / Dpi}, pointsize = 3, paper = 'A4', horizontal = TRUE, onefile = FALSE)");
            Number = engine.OpenDevice(this, call);
        }

        internal void Replay()
        {
            description.StartBackground = new Color(255, 255, 255, 255);
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(prefix), Path.GetFileName(prefix) + "*.fig").OrderBy(f => f))
            {
                device.OnNewPageRequested(new GraphicsContext { Foreground = description.StartBackground }, description);
                device.OnDrawStarted(description);
                DrawPage(File.ReadAllLines(file));
                device.OnDrawStopped(description);
                File.Delete(file);
            }
            device.OnClosed(description);
        }

        void DrawPage(string[] lines)
        {
            var colors = new Dictionary<int, string>();
            for (var i = 0; i < lines.Length; i++)
            {
                var f = lines[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                if (f[0] == "0" && f.Length == 3)
                    colors[Int(f[1])] = f[2];
                else if (f[0] == "1" && f.Length >= 16)
                    device.DrawCircle(ToPoint(f[12], f[13]), Double(f[14]) * Scale, Context(colors, f[4], 0), description);
                else if (f[0] == "2" && f.Length == 16)
                {
                    var values = new List<string>();
                    while (values.Count < 2 * Int(f[15]) && i + 1 < lines.Length)
                        values.AddRange(lines[++i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                    var points = Enumerable.Range(0, values.Count / 2).Select(k => ToPoint(values[2 * k], values[2 * k + 1])).ToList();
                    // Only a foreground colour and a font face reach the device here, so the
                    // fills, line widths and font sizes R set are lost, while R.NET passes R's
                    // whole graphics context.
                    var context = Context(colors, f[4], 0);
                    if (f[1] == "2")
                    {
                        double left = points.Min(p => p.X), bottom = points.Min(p => p.Y);
                        device.DrawRectangle(new Rectangle(left, bottom, points.Max(p => p.X) - left, points.Max(p => p.Y) - bottom), context, description);
                    }
                    else if (f[1] == "3")
                        device.DrawPolygon(points.Take(points.Count - 1), context, description);
                    else if (points.Count == 2)
                        device.DrawLine(points[0], points[1], context, description);
                    else
                        device.DrawPolyline(points, context, description);
                }
                else if (f[0] == "4")
                {
                    f = lines[i].Split(new[] { ' ' }, 14);
                    var text = Regex.Replace(f[13].Substring(0, f[13].Length - 4), @"\\(\d{3}|\\)", m => m.Value == @"\\" ? @"\" : ((char)Convert.ToInt32(m.Groups[1].Value, 8)).ToString());
                    device.DrawText(text, ToPoint(f[11], f[12]), Double(f[7]) * 180 / Math.PI, Int(f[1]) / 2.0, Context(colors, f[2], Int(f[5])), description);
                }
            }
        }

        Point ToPoint(string x, string y)
        {
            var left = (297 / 25.4 * 1200 - size.Width / Scale) / 2;
            var top = (210 / 25.4 * 1200 - size.Height / Scale) / 2;
            return new Point((Double(x) - left) * Scale, size.Height - (Double(y) - top) * Scale);
        }

        static GraphicsContext Context(Dictionary<int, string> colors, string color, int font)
        {
            var number = Int(color);
            if (!colors.TryGetValue(number, out var hex))
                hex = number >= 0 && number < BaseColors.Length ? BaseColors[number] : BaseColors[0];
            var rgb = Convert.ToInt32(hex.Substring(1), 16);
            var face = new[] { FontFace.Plain, FontFace.Italic, FontFace.Bold, FontFace.BoldItalic }[font % 4];
            return new GraphicsContext { Foreground = new Color(255, (byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb), FontFace = face };
        }

        static int Int(string s) => int.Parse(s, CultureInfo.InvariantCulture);

        static double Double(string s) => double.Parse(s, CultureInfo.InvariantCulture);
    }
}
