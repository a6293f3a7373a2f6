/*
 * Value converter that shows a BSON 64-bit integer in an editor as a long and wraps the edited
 * value back into a BsonInt64.
 */
namespace Cymevio.Common.Data.Editor
{
    using global::MongoDB.Bson;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class Int64Converter : IValueConverter
    {
        

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a BsonValue, or the cast throws; AsInt64 then requires a BSON
            // 64-bit integer.
            var bsonValue = (BsonValue)value;
            return bsonValue.AsInt64;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BsonInt64.Create(value);
        }

        #endregion


    }
}
