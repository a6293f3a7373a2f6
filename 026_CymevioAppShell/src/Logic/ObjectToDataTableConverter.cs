/*
 * Builds a DataTable by reflection: one column per public property of T, and one row per item
 * holding its property values in column order. Nullable<X> properties become columns of type X,
 * because DataColumn rejects Nullable types. An empty sequence gives a table with columns and no
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Cymevio.App.Shell.Logic
{
    public class ObjectToDataTableConverter
    {
        public static DataTable CreateDataTable<T>(IEnumerable<T> list)
        {
            // Columns follow the declared type T, not each item's runtime type.
            var type  = typeof(T);
            var props = type.GetProperties();

            var dataTable = new DataTable();

            foreach (var info in props)
            {
                dataTable.Columns.Add(new DataColumn(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType));
            }

            foreach (T t in list)
            {
                var values = new object[props.Length];

                for (var i = 0; i < props.Length; i++)
                {
                    PropertyInfo info = props[i];
                    values[i] = info.GetValue(t, null);
                }
                dataTable.Rows.Add(values);
            }

            return dataTable;
        }


    }
}
