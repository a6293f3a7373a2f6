/*
 * Value converter that shows a BSON boolean in an editor as a plain bool and wraps the edited
 * value back into a BsonBoolean.
 */
namespace Cymevio.Common.Data.Editor
{
    using global::MongoDB.Bson;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class BooleanTreeStateConverter : IValueConverter
    {
        

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a BsonValue, or the cast throws; AsBoolean then requires that
            // value to actually be a BSON boolean.
            var bsonValue = (BsonValue)value;
            return bsonValue.AsBoolean;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BsonBoolean.Create(value);
        }

        #endregion


    }
}
