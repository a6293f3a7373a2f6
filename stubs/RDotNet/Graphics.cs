// Stand-in for R.NET's graphics types (RDotNet.Graphics): the device interface that 061 BitmapDevice implements, and its values.
using System.Collections.Generic;

namespace RDotNet.Graphics
{
    public interface IGraphicsDevice
    {
        string Name { get; }
        Rectangle GetSize(GraphicsContext context, DeviceDescription description);
        bool ConfirmNewFrame(DeviceDescription description);
        void DrawCircle(Point center, double radius, GraphicsContext context, DeviceDescription description);
        void Clip(Rectangle rectangle, DeviceDescription description);
        void DrawLine(Point source, Point destination, GraphicsContext context, DeviceDescription description);
        MetricsInfo GetMetricInfo(int character, GraphicsContext context, DeviceDescription description);
        void DrawPolygon(IEnumerable<Point> points, GraphicsContext context, DeviceDescription description);
        void DrawPolyline(IEnumerable<Point> points, GraphicsContext context, DeviceDescription description);
        void DrawRectangle(Rectangle rectangle, GraphicsContext context, DeviceDescription description);
        void DrawPath(IEnumerable<IEnumerable<Point>> points, bool winding, GraphicsContext context, DeviceDescription description);
        double MeasureWidth(string s, GraphicsContext context, DeviceDescription description);
        void DrawText(string s, Point location, double rotation, double adjustment, GraphicsContext context, DeviceDescription description);
        void OnActivated(DeviceDescription description);
        void OnDeactivated(DeviceDescription description);
        void OnNewPageRequested(GraphicsContext context, DeviceDescription description);
        void OnClosed(DeviceDescription description);
        void OnDrawStarted(DeviceDescription description);
        void OnDrawStopped(DeviceDescription description);
    }

    // Device coordinates: origin at the bottom left, y growing upward.
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
        public double Left => X;
        public double Right => X + Width;
        public double Bottom => Y;
        public double Top => Y + Height;
    }

    public struct Color
    {
        public Color(byte alpha, byte red, byte green, byte blue)
        {
            Alpha = alpha;
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Alpha { get; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public enum FontFace
    {
        Plain = 1,
        Bold = 2,
        Italic = 3,
        BoldItalic = 4
    }

    /// <summary>
    /// Holds only the foreground colour and font face, while R.NET's context also carries R's
    /// background, line and font settings.
    /// </summary>
    public class GraphicsContext
    {
        public Color Foreground { get; set; }
        public FontFace FontFace { get; set; }
    }

    public class DeviceDescription
    {
        public Rectangle Bounds { get; set; }
        public Rectangle ClipBounds { get; set; }
        public Color StartBackground { get; set; }
    }

    public class MetricsInfo
    {
        public double Ascent { get; set; }
        public double Descent { get; set; }
        public double Width { get; set; }
    }

    public static class REngineExtension
    {
        /// <summary>
        /// Drawing reaches the device only when R closes it, replayed from xfig files, whereas
        /// R.NET calls the device's methods while R draws.
        /// </summary>
        public static void Install(this REngine engine, IGraphicsDevice device)
        {
            new Devices.GraphicsDeviceAdapter(device).SetEngine(engine);
        }
    }
}
