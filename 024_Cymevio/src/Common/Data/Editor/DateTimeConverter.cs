/*
 * Value converter between a BSON date-time shown in local time for editing and the BSON value
 * written back, with an empty edit becoming BSON null.
 */
namespace Cymevio.Common.Data.Editor
{
    using global::MongoDB.Bson;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class DateTimeConverter : IValueConverter
    {
        

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var bdt = (BsonDateTime)value;
            // ToLocalTime turns the stored instant into local time, so the editor never shows the
            // raw UTC value.
            return bdt.ToLocalTime();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A cleared editor can hand back either null or DBNull; both are stored as BsonNull
            // rather than passed to BsonDateTime.Create.
            if (value == null || value == System.DBNull.Value)
            {
                return BsonNull.Value;
            }
            else
            {
                return BsonDateTime.Create(value);
            }
        }

        #endregion


    }
}
