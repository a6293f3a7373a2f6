/*
 * Converter that turns a byte array holding an encoded image into a small, frozen BitmapImage for
 * display, returning null when there is nothing to show or decoding fails.
 */
namespace Cymevio.Database.Shared.Wpf
{
    using System;
    using System.IO;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    public class BinaryJPEGToImageSourceConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object data, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any failure, such as data that is not a byte[] or bytes that cannot be decoded,
            // yields null, so the bound element shows no image instead of breaking the binding.
            try
            {

                var img = (byte[])data;
                return LoadImage(img);
            }
            catch (Exception)
            {

                return null;
            }

        }

        private BitmapImage LoadImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0) return null;
            var image = new BitmapImage();
            using (var mem = new MemoryStream(imageData))
            {
                mem.Position = 0;
                image.BeginInit();
                image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad makes EndInit read the whole stream right away, which is what allows the
                // MemoryStream to be disposed as the using block ends.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = null;
                image.StreamSource = mem;
                // With both width and height set, the image is decoded straight to 48 by 24 pixels
                // whatever its original proportions.
                image.DecodePixelWidth = 48 ;
                image.DecodePixelHeight = 24 ;
                image.EndInit();
            }
            // Freezing makes the bitmap immutable, so it can be shared across threads and needs no
            // change tracking.
            image.Freeze();
            return image;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
