using System;
using System.Windows.Forms;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Database.Logic.Win;

public class Util
{
    public static void PopulateData(ListView lv, DbBaseData data)
    {
        var dataType = data.GetType();

        var item = new ListViewItem();
        item.Tag = data;
        var first = true;

        // The first public property fills the item text and each later one a subitem, in
        // GetProperties order. A null property value becomes an empty string.
        foreach (var pi in dataType.GetProperties())
        {
            var value = Convert.ToString(pi.GetValue(data, null));
            if (first)
            {
                item.Text = value;
                first = false;
            }
            else
            {
                item.SubItems.Add(value);
            }
        }

        lv.Items.Add(item);
    }


    public static void PopulateColumns(ListView lv, DbBaseData data)
    {
        Type dataType = data.GetType();
        ColumnHeader col;

        // Uses the same runtime-type property list as PopulateData, so both should be given data
        // of the same type.
        foreach (var pi in dataType.GetProperties())
        {
            col = new ColumnHeader();
            col.Name = pi.Name;
            col.Text = pi.Name;

            lv.Columns.Add(col);
        }
    }
}
