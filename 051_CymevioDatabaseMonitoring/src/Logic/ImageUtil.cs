/*
 * Produces resized or round-cornered copies of an image; both methods return a new Bitmap and only
 * read the input.
 */
using System.Drawing;

namespace Cymevio.Database.Monitoring.Logic
{
    public class ImageUtil
    {
        /// <summary>
        /// The Bitmap(Image, width, height) constructor does the scaling by drawing the source at
        /// newSize.
        /// </summary>
        public static Image ImageZoom(Image image, Size newSize)
        {
            Bitmap destImage = new Bitmap(image, newSize.Width, newSize.Height);

            using (Graphics g = Graphics.FromImage(destImage))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            }

            return destImage;
        }
        
        /// <summary>
        /// Uses a corner diameter of 39 pixels.
        /// </summary>
        public static Image OvalImage(Image imgin)
        {
            return OvalImage(imgin, 39);
        }
        
        /// <summary>
        /// Fills a rounded rectangle with the image as a texture on a transparent canvas, so pixels
        /// outside the corner arcs stay clear. Each arc is a quarter circle of diameter roundedDia,
        /// added clockwise from top-left; for a 100x60 image and 39 the arcs sit at x 0 and 61, y 0
        /// and 21, and the path joins them with straight edges.
        /// </summary>
        public static Image OvalImage(Image imgin, int roundedDia)
        {
            Bitmap destImage = new Bitmap(imgin.Width, imgin.Height);

            using (Graphics g = Graphics.FromImage(destImage))
            {
                g.Clear(Color.Transparent);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Brush fillBrush = new TextureBrush(imgin);
                Rectangle rcBounds = new Rectangle(0, 0, imgin.Width, imgin.Height);
                System.Drawing.Drawing2D.GraphicsPath gpPath = new System.Drawing.Drawing2D.GraphicsPath();
                gpPath.AddArc(rcBounds.X, rcBounds.Y,
                              roundedDia,
                              roundedDia, 180, 90);
                gpPath.AddArc(rcBounds.X + rcBounds.Width - roundedDia,
                              rcBounds.Y, roundedDia,
                              roundedDia, 270, 90);
                gpPath.AddArc(rcBounds.X + rcBounds.Width - roundedDia,
                              rcBounds.Y + rcBounds.Height - roundedDia,
                              roundedDia, roundedDia, 0, 90);
                gpPath.AddArc(rcBounds.X, rcBounds.Y + rcBounds.Height - roundedDia,
                              roundedDia, roundedDia, 90, 90);
                g.FillPath(fillBrush, gpPath);
            }
            return destImage;

        }
    }
}
