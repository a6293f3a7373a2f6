using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cymevio.Common.Utility
{
    /// <summary>
    /// WPF images made from the WinForms images of modules, commands and resources.
    /// </summary>
    public partial class ImageUtil
    {
        /// <summary>
        /// A frozen bitmap of the image (PNG keeps transparency); null for null.
        /// </summary>
        public static BitmapSource CreateBitmapSource(System.Drawing.Image image)
        {
            if (image == null)
                return null;
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = ms;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
        }

        public static ImageSource CreateImageSource(System.Drawing.Image image)
        {
            return CreateBitmapSource(image);
        }

        /// <summary>
        /// An Image element (e.g. for a menu item's Icon); null when there is no image.
        /// </summary>
        public static System.Windows.Controls.Image ConvertToWpfImage(ImageSource source)
        {
            if (source == null)
                return null;
            return new System.Windows.Controls.Image { Source = source, Width = source.Width, Height = source.Height };
        }

        public static System.Windows.Controls.Image ConvertToWpfImage(System.Drawing.Image image)
        {
            return ConvertToWpfImage(CreateImageSource(image));
        }
    }
}
