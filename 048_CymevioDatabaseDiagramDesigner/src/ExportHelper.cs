/*
 * Renders a WPF element into a 96-dpi Pbgra32 bitmap, encodes that single frame as PNG into a new
 * in-memory stream, and returns the stream rewound to its start. One overload lays the element out
 * at its current RenderSize. The other forces a layout pass at a given width and height before
 * rendering.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Cymevio.Database.DiagramDesigner
{
    public class ExportHelper
    {
        /// <summary>
        /// Re-runs Measure and Arrange at the element's existing RenderSize so the render reflects
        /// a completed layout; the width and height are truncated to whole pixels for the bitmap.
        /// </summary>
        public static MemoryStream ExportToPng(UIElement target)
        {
            var memoryStream = new MemoryStream();
            var renderSize = target.RenderSize;
            target.Measure(renderSize);
            target.Arrange(new Rect(renderSize));
            var renderTargetBitmap = new RenderTargetBitmap((int)renderSize.Width, (int)renderSize.Height, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
            renderTargetBitmap.Render(target);
            var pngBitmapEncoder = new PngBitmapEncoder();
            pngBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
            pngBitmapEncoder.Save(memoryStream);
            // Rewound so a caller can read or copy the PNG bytes from the beginning without
            // seeking; the caller owns the returned stream.
            memoryStream.Position = 0L;
            return memoryStream;
        }

        /// <summary>
        /// Measures and arranges into w by h, and renders a bitmap of that same size.
        /// </summary>
        public static MemoryStream ExportToPng(UIElement target, int w, int h)
        {
            var memoryStream = new MemoryStream();
            var renderSize = new Size(w, h);
            target.Measure(renderSize);
            target.Arrange(new Rect(0.0, 0.0, w, h));
            // The bitmap size equals w by h exactly, since the Size was built from those integers.
            var renderTargetBitmap = new RenderTargetBitmap((int)renderSize.Width, (int)renderSize.Height, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
            renderTargetBitmap.Render(target);
            var pngBitmapEncoder = new PngBitmapEncoder();
            pngBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
            pngBitmapEncoder.Save(memoryStream);
            memoryStream.Position = 0L;
            return memoryStream;
        }
    }
}
