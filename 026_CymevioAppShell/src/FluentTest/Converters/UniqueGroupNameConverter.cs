/*
 * Builds a group name string from the bound object's hash code and the converter parameter.
 */
using System;
using System.Windows.Data;


namespace FluentTest.Converters
{
    [ValueConversion(typeof(object), typeof(string))]
    public class UniqueGroupNameConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, a null value with the parameter "A" gives "_A", and a parameter that is
            // not a string leaves the part after the underscore empty.
            return $"{value?.GetHashCode()}_{parameter as string}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Updates from target to source are ignored.
            return Binding.DoNothing;
        }

        #endregion
    }
}
