using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Cymevio.Common.Drawing
{
    public static class ImageUtility
    {
        public static Bitmap BitmapFromArray(byte[] data)
        {
            using (var ms = new MemoryStream(data))
            using (var img = Image.FromStream(ms))
                return new Bitmap(img);
        }

        /// <summary>
        /// A Base64 encoded image.
        /// </summary>
        public static Bitmap BitmapFromString(string base64)
        {
            return BitmapFromArray(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// Decodes the bytes as an image; throws when they are not one.
        /// </summary>
        public static Image ByteArrayToImage(byte[] data)
        {
            return BitmapFromArray(data);
        }

        /// <summary>
        /// An image stored as an OLE object (as MS Access does) has a header before the picture;
        /// the picture starts at the first BMP, PNG, JPEG or GIF signature.
        /// </summary>
        public static Image ByteArrayToImageOleHeader(byte[] data)
        {
            byte[][] signatures =
            {
                new byte[] { 0x42, 0x4D }, new byte[] { 0x89, 0x50, 0x4E, 0x47 }, new byte[] { 0xFF, 0xD8, 0xFF }, new byte[] { 0x47, 0x49, 0x46, 0x38 }
            };
            for (int i = 0; i < data.Length; i++)
            {
                foreach (byte[] sig in signatures)
                {
                    if (i + sig.Length > data.Length)
                        continue;
                    int k = 0;
                    while (k < sig.Length && data[i + k] == sig[k])
                        k++;
                    if (k < sig.Length)
                        continue;
                    try
                    {
                        var picture = new byte[data.Length - i];
                        Array.Copy(data, i, picture, 0, picture.Length);
                        return BitmapFromArray(picture);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            throw new ArgumentException("The data holds no image.");
        }

        /// <summary>
        /// The control as drawn on screen, as PNG.
        /// </summary>
        public static MemoryStream GetControlAsPreview(Control control)
        {
            using (var bmp = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height)))
            {
                control.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                var ms = new MemoryStream();
                bmp.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                return ms;
            }
        }

        /// <summary>
        /// The control scaled to width x height, as PNG.
        /// </summary>
        public static MemoryStream GetControlAsThumbnailStream(Control control, int width, int height)
        {
            using (var preview = GetControlAsPreview(control))
            using (var img = Image.FromStream(preview))
            using (var thumb = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(thumb))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(img, 0, 0, width, height);
                }
                var ms = new MemoryStream();
                thumb.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                return ms;
            }
        }
    }
}
