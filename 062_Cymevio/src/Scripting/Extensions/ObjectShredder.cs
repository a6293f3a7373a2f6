/*
 * Fills a DataTable from a sequence: Shred sets up columns from T, or one "Value" column for
 * scalars, then loads one row per item. ordinals maps each column name to its position and is kept
 * across calls on the same instance. Extend and AddColumn add to it, and ShredObject reads it to
 * place each field or property value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Cymevio.Scripting.Extensions
{
    /// <summary>
    /// Loads a sequence of T into a DataTable, one column per public field and property; a
    /// primitive T goes into a single "Value" column. Items of a derived type add their extra
    /// members as columns.
    /// </summary>
    public class ObjectShredder<T>
    {
        private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>();

        public DataTable Shred(IEnumerable<T> source, DataTable table, LoadOption? options)
        {
            Type type = typeof(T);
            if (table == null)
                table = new DataTable(type.Name);
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                if (!table.Columns.Contains("Value"))
                    table.Columns.Add("Value", type);
            }
            else
                Extend(table, type);

            // BeginLoadData turns off notifications, index upkeep and constraints while rows load;
            // EndLoadData turns them back on.
            table.BeginLoadData();
            foreach (T item in source)
            {
                object[] values = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) ? new object[] { item } : ShredObject(table, item);
                // Without options, LoadDataRow's true argument accepts changes on each row as it
                // loads.
                if (options != null)
                    table.LoadDataRow(values, options.Value);
                else
                    table.LoadDataRow(values, true);
            }
            table.EndLoadData();
            return table;
        }

        private object[] ShredObject(DataTable table, T item)
        {
            Type type = item == null ? typeof(T) : item.GetType();
            if (type != typeof(T))
                Extend(table, type);
            // The array is sized to the current column count, so members that an earlier derived
            // item added stay null for items without them; a null item gives an all-null row.
            var values = new object[table.Columns.Count];
            if (item == null)
                return values;
            foreach (FieldInfo fi in type.GetFields())
                values[ordinals[fi.Name]] = fi.GetValue(item);
            foreach (PropertyInfo pi in type.GetProperties())
                if (pi.GetIndexParameters().Length == 0)
                    values[ordinals[pi.Name]] = pi.GetValue(item, null);
            return values;
        }

        private void Extend(DataTable table, Type type)
        {
            foreach (FieldInfo fi in type.GetFields())
                AddColumn(table, fi.Name, fi.FieldType);
            foreach (PropertyInfo pi in type.GetProperties())
                if (pi.GetIndexParameters().Length == 0)
                    AddColumn(table, pi.Name, pi.PropertyType);
        }

        private void AddColumn(DataTable table, string name, Type type)
        {
            if (ordinals.ContainsKey(name))
                return;
            // DataColumn does not take Nullable types, so int? becomes an int column, which allows
            // DBNull.
            Type columnType = Nullable.GetUnderlyingType(type) ?? type;
            // An existing column of that name in a passed-in table is reused at its ordinal.
            DataColumn dc = table.Columns.Contains(name) ? table.Columns[name] : table.Columns.Add(name, columnType);
            ordinals.Add(name, dc.Ordinal);
        }
    }
}
