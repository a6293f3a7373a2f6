using System.Drawing;
using System.IO;
using System.IO.Compression;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Controls.Connection;

namespace Cymevio.Common
{
    /// <summary>
    /// Images kept in the embedded ImageLib.zip, one PNG entry per name and size ("Table16.png").
    /// A name or size the archive lacks gives null.
    /// </summary>
    public static class ImageLibZip
    {
        public static Image GetResource(string text, int n)
        {
            var stream = GetStream(text + n);
            return stream == null ? null : Image.FromStream(stream);
        }

        public static MemoryStream GetImageAsStream(string text, ImageSize size)
        {
            return GetStream(text + size.ToString().Replace("Image", ""));
        }

        static MemoryStream GetStream(string name)
        {
            using (var zip = new ZipArchive(typeof(ImageLibZip).Assembly.GetManifestResourceStream("Cymevio.Common.ImageLib.zip")))
            {
                var entry = zip.GetEntry(name + ".png");
                if (entry == null)
                    return null;
                var ms = new MemoryStream();
                using (var s = entry.Open())
                    s.CopyTo(ms);
                ms.Position = 0;
                return ms;
            }
        }
    }
}
