/*
 * Value converter that shows a BSON JavaScript value in an editor as a string and wraps the edited
 * value back into a BsonJavaScript.
 */
namespace Cymevio.Common.Data.Editor
{
    using global::MongoDB.Bson;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class JavaScriptConverter : IValueConverter
    {
        

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bsonValue = (BsonValue)value;
            // The BSON value must hold JavaScript for AsBsonJavaScript to succeed; the editor
            // receives its ToString text rather than the object.
            return bsonValue.AsBsonJavaScript.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BsonJavaScript.Create(value);
        }

        #endregion


    }
}
