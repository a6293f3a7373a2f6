/*
 * Implements an R graphics device that draws R plot output onto an in-memory GDI+ bitmap. Each
 * drawing call opens a fresh Graphics on the bitmap and converts R's points, rectangles and
 * colours to their System.Drawing forms. It then strokes a one-pixel pen outline, or fills text
 * with a solid brush. Y values are flipped against the bitmap height because R measures y upward
 * from the bottom. OnActivated publishes Bounds into the device description, and GetSize later
 * reads those clip bounds back. A new page clears the whole bitmap to the description's starting
 * background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using RDotNet.Graphics;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using FontFamily = System.Drawing.FontFamily;
using Point = RDotNet.Graphics.Point;
using Rectangle = RDotNet.Graphics.Rectangle;

namespace Cymevio.Scripting.Engine
{
    public partial class BitmapDevice : IGraphicsDevice
    {
        /// <summary>
        /// The drawing surface; its Height drives every y flip in ConvertPointF and
        /// ConvertRectangle, so swapping in a bitmap of another height changes where all later
        /// output lands.
        /// </summary>
        public Bitmap bmp;

        /// <summary>
        /// Used only for the ascent and descent in GetMetricInfo, which stay Arial-based even if
        /// Font is later set to another family.
        /// </summary>
        private FontFamily fontFamily = new FontFamily("Arial");
        /// <summary>
        /// Bounds is set to the full bitmap size so that OnActivated can hand the same area to R as
        /// both bounds and clip bounds.
        /// </summary>
        public BitmapDevice(int width, int height)
        {
            bmp = new Bitmap(width, height);
            Bounds = new Rectangle(0, 0, width, height);
            Font = new Font("Arial", 12);
        }


        public int Version => 9;

        string IGraphicsDevice.Name => "WinGraph";

        /// <summary>
        /// Returns the clip bounds that OnActivated filled from Bounds, so R sees the bitmap size.
        /// </summary>
        Rectangle IGraphicsDevice.GetSize(GraphicsContext context, DeviceDescription description)
        {
            return description.ClipBounds;
        }

        bool IGraphicsDevice.ConfirmNewFrame(DeviceDescription description)
        {
            return true;
        }

        void IGraphicsDevice.DrawCircle(Point center, double radius, GraphicsContext context, DeviceDescription description)
        {
            // DrawEllipse takes a bounding box, so the top-left corner sits one radius left and
            // above the centre: in a 100-pixel-high bitmap, centre (50, 30) with radius 10 maps to
            // (50, 70) and a 20-by-20 box at (40, 60).
            var diameter = (float)(2 * radius);

            var point = this.ConvertPointF(center);
            var color = this.ConvertColor(context.Foreground);

            using (var graphics = this.CreateGraphics())
            using (var pen = new Pen(color))
            {
                graphics.DrawEllipse(pen, (float)(point.X - radius), (float)(point.Y - radius), diameter, diameter);
            }
        }

        void IGraphicsDevice.Clip(Rectangle rectangle, DeviceDescription description)
        {
        }

        void IGraphicsDevice.DrawLine(Point source, Point destination, GraphicsContext context, DeviceDescription description)
        {
            var color = this.ConvertColor(context.Foreground);
            var start = this.ConvertPointF(source);
            var end = this.ConvertPointF(destination);

            using (var graphics = this.CreateGraphics())
            using (var pen = new Pen(color))
            {
                graphics.DrawLine(pen, start, end);
            }
        }

        public Rectangle Bounds { get; set; }

        public virtual Font Font { get; set; }

        protected int FontHeight { get; set; }

        MetricsInfo IGraphicsDevice.GetMetricInfo(int character, GraphicsContext context, DeviceDescription description)
        {
            var style = GetStyle(context.FontFace);

            int width;
            double scale;
            using (var graphics = this.CreateGraphics())
            {
                // Gives pixels per font design unit: the point size times DpiY over 72 is the em
                // size in pixels, and dividing by the em height in design units scales it down.
                // For example, 12 pt at 96 dpi is 16 px, and with an em height of 1000 units that
                // is 0.016 px per unit.
                scale = this.Font.SizeInPoints * graphics.DpiY / 72.0 / this.fontFamily.GetEmHeight(style);
                // The measured width is truncated to whole pixels by the int cast.
                width = (int)graphics.MeasureString(((char)character).ToString(CultureInfo.InvariantCulture), this.Font).Width;
            }

            // Ascent and descent come from the font family's design units for the requested style,
            // scaled to pixels at the current Font size, and Width is measured in pixels with the
            // current Font.
            var info = new MetricsInfo
            {
                Ascent = this.fontFamily.GetCellAscent(style) * scale,
                Descent = this.fontFamily.GetCellDescent(style) * scale,
                Width = width
            };
            return info;
        }

        /// <summary>
        /// Each call gets a new Graphics that the caller disposes, so no transform, clip or quality
        /// setting carries over between drawing calls.
        /// </summary>
        private Graphics CreateGraphics()
        {
            return Graphics.FromImage(this.bmp);
        }

        void IGraphicsDevice.DrawPolygon(IEnumerable<Point> points, GraphicsContext context, DeviceDescription description)
        {
            var color = this.ConvertColor(context.Foreground);

            using (var graphics = this.CreateGraphics())
            using (var pen = new Pen(color))
            {
                graphics.DrawPolygon(pen, points.Select(this.ConvertPointF).ToArray());
            }
        }

        void IGraphicsDevice.DrawPolyline(IEnumerable<Point> points, GraphicsContext context, DeviceDescription description)
        {
            var color = this.ConvertColor(context.Foreground);

            using (var graphics = this.CreateGraphics())
            using (var pen = new Pen(color))
            {
                graphics.DrawLines(pen, points.Select(this.ConvertPointF).ToArray());
            }
        }

        void IGraphicsDevice.DrawRectangle(Rectangle rectangle, GraphicsContext context, DeviceDescription description)
        {
            var color = this.ConvertColor(context.Foreground);
            var rect = this.ConvertRectangle(rectangle);

            using (var graphics = this.CreateGraphics())
            using (var pen = new Pen(color))
            {
                graphics.DrawRectangle(pen, rect);
            }
        }

        void IGraphicsDevice.DrawPath(IEnumerable<IEnumerable<Point>> points, bool winding, GraphicsContext context, DeviceDescription description)
        {
            // Each inner sequence starts its own figure, so separate polygons are not joined by
            // connecting lines. Only the outline is stroked, so the winding flag has no effect on
            // the result.
            var path = new GraphicsPath();
            foreach (var polygon in points)
            {
                path.StartFigure();
                path.AddLines(polygon.Select(this.ConvertPointF).ToArray());
            }

            var color = this.ConvertColor(context.Foreground);

            using (var graphics = this.CreateGraphics())
            using (var pen = new Pen(color))
            {
                graphics.DrawPath(pen, path);
            }
        }

        double IGraphicsDevice.MeasureWidth(string s, GraphicsContext context, DeviceDescription description)
        {
            // The layout area is the description's bounds in bitmap coordinates. The width is
            // measured with the current Font rather than any font carried by the context.
            var size = this.ConvertRectangle(description.Bounds);

            using (var graphics = this.CreateGraphics())
            {
                return graphics.MeasureString(s, this.Font, size.Size).Width;
            }
        }

        void IGraphicsDevice.DrawText(string s, Point location, double rotation, double adjustment, GraphicsContext context, DeviceDescription description)
        {
            var color = this.ConvertColor(context.Foreground);

            using (var graphics = this.CreateGraphics())
            using (var brush = new SolidBrush(color))
            {
                // With a PointF, DrawString treats the flipped location as the top-left corner of
                // the text's layout box.
                graphics.DrawString(s, this.Font, brush, this.ConvertPointF(location));
            }
        }

        public void OnActivated(DeviceDescription description)
        {
            var bounds = this.Bounds;
            // A new Rectangle with the same values, so the description's bounds and clip bounds
            // match the device's Bounds.
            var adjustedBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            description.Bounds = adjustedBounds;
            description.ClipBounds = adjustedBounds;
        }
        public void OnDeactivated(DeviceDescription description)
        {
        }

        public void OnNewPageRequested(GraphicsContext context, DeviceDescription description)
        {
            // Clears the entire bitmap, not just the clip area, so a new page erases everything
            // drawn before.
            var color = this.ConvertColor(description.StartBackground);

            using (var graphics = this.CreateGraphics())
            {
                graphics.Clear(color);
            }
        }

        public void OnClosed(DeviceDescription description)
        {
        }

        public void OnDrawStarted(DeviceDescription description)
        {
        }

        public void OnDrawStopped(DeviceDescription description)
        {
        }

        private PointF ConvertPointF(Point point)
        {
            // Flips y against the bitmap height with no offset: in a 100-pixel-high bitmap, R's y
            // = 30 becomes 70, and y = 0 becomes 100.
            return new PointF((float)point.X, (float)(this.bmp.Height - point.Y));
        }

        /// <summary>
        /// Any face other than the three matched here falls back to Regular.
        /// </summary>
        private static FontStyle GetStyle(FontFace face)
        {
            switch (face)
            {
                case FontFace.Bold:
                    return FontStyle.Bold;
                case FontFace.Italic:
                    return FontStyle.Italic;
                case FontFace.BoldItalic:
                    return FontStyle.Bold | FontStyle.Italic;
                default:
                    return FontStyle.Regular;
            }
        }

        private Color ConvertColor(RDotNet.Graphics.Color color)
        {
            // FromArgb takes alpha first, then red, green and blue.
            return Color.FromArgb((int)color.Alpha, (int)color.Red, (int)color.Green, (int)color.Blue);
        }

        private System.Drawing.Rectangle ConvertRectangle(Rectangle rectangle)
        {
            // Both edges are flipped and truncated: with a 100-pixel-high bitmap, Top 80 and
            // Bottom 20 give a GDI+ rectangle from y 20 to y 80.
            return System.Drawing.Rectangle.FromLTRB((int)rectangle.Left, (int)(this.bmp.Height - rectangle.Top), (int)rectangle.Right, (int)(this.bmp.Height - rectangle.Bottom));
        }
    }
}
