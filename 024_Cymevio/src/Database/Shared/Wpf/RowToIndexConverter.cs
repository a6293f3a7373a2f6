/*
 * Converter that gives a DataGrid row its 1-based row number, for use as a row header or index
 * column.
 */
namespace Cymevio.Database.Shared.Wpf
{
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Data;

    using System.Globalization;






    public class RowToIndexConverter : System.Windows.Data.IValueConverter
    {
        

            

            

            #region IValueConverter Members

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                DataGridRow row = value as DataGridRow;
                // The value must be a DataGridRow, or row is null here; GetIndex is zero-based, so
                // the first row shows 1 and the fifth shows 5.
                return row.GetIndex() + 1;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }

        #endregion
    }

}
