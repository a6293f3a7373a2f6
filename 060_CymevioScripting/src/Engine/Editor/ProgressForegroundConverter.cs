/*
 * Converts a numeric progress value into a brush for one-way WPF bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Cymevio.Scripting.Engine.Editor
{
    public class ProgressForegroundConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double; a boxed int throws InvalidCastException and null
            // throws NullReferenceException.
            double dbVal = (double) value;
            Brush brush = Brushes.Green;
            // Thresholds are inclusive: 59.9 stays green, 60 to 89.9 gives yellow, and 90 and
            // above gives red.
            if (dbVal >= 90)
                brush = Brushes.Red;
            else if (dbVal >= 60)
                brush = Brushes.Yellow;
            
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse mapping, so a binding using this converter must not write back
            // to its source.
            throw new NotSupportedException();
        }

        #endregion
    }
}
