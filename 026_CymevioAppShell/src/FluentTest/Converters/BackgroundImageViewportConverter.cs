/*
 * Turns a width into a viewport rectangle 46 units high at the origin for WPF bindings, for
 * example 120.0 gives Rect(0, 0, 120, 46).
 */
using System.Windows;
using System.Windows.Data;

namespace FluentTest.Converters
{
    public class BackgroundImageViewportConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double, because unboxing an int or a null throws.
            return new Rect(0, 0, (double)value, 46);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a binding that writes back will throw.
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
