/*
 * Value converter that shows a BSON double in an editor as a .NET double and wraps the edited
 * value back into a BsonDouble.
 */
namespace Cymevio.Common.Data.Editor
{
    using global::MongoDB.Bson;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class DoubleConverter : IValueConverter
    {
        

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a BsonValue, or the cast throws; AsDouble then requires the BSON
            // value to be a double.
            var bsonValue = (BsonValue)value;
            return bsonValue.AsDouble;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BsonDouble.Create(value);
        }

        #endregion


    }
}
