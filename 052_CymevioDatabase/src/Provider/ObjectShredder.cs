/*
 * Turns objects into DataTable rows by reflection. ConvertToDataSet, ConvertToDataTable and
 * ToDataSet go through ToDataTable, which makes a column per public property and keeps the object
 * itself in the row's Tag. Shred also covers public fields: ExtendTable adds missing columns and
 * records each member's column ordinal in _ordinalMap, and ShredObject fills an array in that
 * order for LoadDataRow. Primitive, string, decimal and DateTime element types go instead to
 * ShredPrimitive's single Value column. _ordinalMap lives as long as the shredder and is keyed by
 * member name only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Logic;
using DataTable = System.Data.DataTable;

namespace Cymevio.Database.Provider
{
    public class ObjectShredder : IObjecToDataSetConverter
    {
        public ObjectShredder()
        {
            _ordinalMap = new Dictionary<string, int>();
        }

        /// <summary>
        /// A null list yields a fresh empty DataSet and ignores ds. Each call adds a table named
        /// Data, so a second call on the same DataSet throws DuplicateNameException.
        /// </summary>
        public DataSet ConvertToDataSet(DataSet ds, List<object> list, string itemName)
        {
            if (list == null)
                return new DataSet();

            if (ds == null)
                ds = new DataSetEx("DataSet");

            var tbl =  ConvertToDataTable(list, itemName);


            ds.Tables.Add(tbl);
            return ds;
        }
        public DataTable ConvertToDataTable(List<object> list, string itemName)
        {
            if (list == null)
                return new DataTable();
            
            // Columns come from the first element's runtime type, so each element must be of that
            // type or derived from it. An empty list gives a table with no columns, and a null
            // list gives a plain DataTable.
            var first = list.FirstOrDefault();

            var t = new DataTableEx("Data");

            if (first == null)
                return t;

            var type = first.GetType();

            foreach (var o in list)
                ToDataTable(t, o, type);
            return t;
        }
        /// <summary>
        /// Wraps one object as a one-row table named objectName inside a new DataSet; obj must not
        /// be null.
        /// </summary>
        public DataSet ToDataSet(object obj, string objectName)
        {
            var type = obj.GetType();

            var ds = new DataSet("DataSet");
            var t = new DataTableEx(objectName);
            ds.Tables.Add(t);
            ToDataTable(t, obj, type);
            return ds;
        }

        /// <summary>
        /// Adds a column for each public property not already present, with Nullable&lt;T&gt;
        /// unwrapped, so int? becomes an int column and null becomes DBNull, then adds one row. The
        /// table must create DataRowEx rows or the cast throws, and the callers here pass
        /// DataTableEx tables.
        /// </summary>
        public void ToDataTable(DataTable t, object obj, Type elementType)
        {
            var properties = elementType.GetProperties();
            foreach (var propertyInfo in properties)
            {
                var propType = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                if (!t.Columns.Contains(propertyInfo.Name))
                    t.Columns.Add(propertyInfo.Name, propType);
            }
            var newRow = (DataRowEx)t.NewRow();
            newRow.Tag = obj;
            foreach (var propertyInfo in properties)
            {
                newRow[propertyInfo.Name] = propertyInfo.GetValue(obj, null) ?? DBNull.Value;
            }
            t.Rows.Add(newRow);
        }

        /// <summary>
        /// Fields are mapped before properties, and an existing column with the member's name is
        /// reused. A name already in _ordinalMap is skipped, so ordinals recorded for one table
        /// carry over to later calls.
        /// </summary>
        public DataTableEx ExtendTable(DataTableEx table, Type type)
        {
            // Extend the table schema if the input type is more derived than the table's type.
            var fields = type.GetFields();
            foreach (var fi in fields)
            {
                if (!_ordinalMap.ContainsKey(fi.Name))
                {
                    var dc = table.Columns.Contains(fi.Name)
                      ? table.Columns[fi.Name]
                      : table.Columns.Add(fi.Name, Nullable.GetUnderlyingType(fi.FieldType) ?? fi.FieldType);
                    _ordinalMap.Add(fi.Name, dc.Ordinal);
                }
            }
            var properties = type.GetProperties();
            foreach (var pi in properties)
            {
                if (!_ordinalMap.ContainsKey(pi.Name))
                {
                    var dc = table.Columns.Contains(pi.Name)
                        ? table.Columns[pi.Name]
                        : table.Columns.Add(pi.Name, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
                    _ordinalMap.Add(pi.Name, dc.Ordinal);
                }
            }
            return table;
        }

        public DataTableEx Shred(IEnumerable<object> source, Type type, DataTableEx table, LoadOption? options)
        {
            // Handle the case where the object type is a primitive (e.g. when projecting a single field from a query).
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                return ShredPrimitive(source, type, table, options);

            if (table == null)
                // Use the name of the type as the table name.
                table = new DataTableEx(type.Name);

            // Extend the table schema if the input type is more derived than the table's type.
            table = ExtendTable(table, type);

            // BeginLoadData and EndLoadData suspend notifications, index upkeep and constraint
            // checks around the load; without a primary key, each item adds a new row.
            table.BeginLoadData();
            using (var e = source.GetEnumerator())
                while (e.MoveNext())
                {
                    // With no option, true accepts changes so rows load as Unchanged; a given
                    // LoadOption decides how values merge into rows matched by primary key.
                    if (options != null)
                        table.LoadDataRow(
                            ShredObject(table, type, e.Current), (LoadOption)options);
                    else
                        table.LoadDataRow(
                            ShredObject(table, type, e.Current), true);
                }
            table.EndLoadData();
            return table;
        }
        /// <summary>
        /// An instance of a more derived type first extends the table, and then its own members are
        /// read. Every member name must already be in _ordinalMap or the lookup throws
        /// KeyNotFoundException; columns no member maps to stay null.
        /// </summary>
        public object[] ShredObject(DataTableEx table, Type type, object instance)
        {
            var fields = _fi ?? type.GetFields();
            var propertyInfos = _pi ?? type.GetProperties();
            if (instance.GetType() != type)
            {
                // If the input is derived from the table's base type then
                // ensure the table is extended to account for derived fields and properties.
                ExtendTable(table, instance.GetType());
                fields = instance.GetType().GetFields();
                propertyInfos = instance.GetType().GetProperties();
            }
            var values = new object[table.Columns.Count];
            foreach (var fi in fields)
                values[_ordinalMap[fi.Name]] = fi.GetValue(instance);
            foreach (var pi in propertyInfos)
                values[_ordinalMap[pi.Name]] = pi.GetValue(instance, null);
            return values;
        }
        /// <summary>
        /// Writes each item into the Value column. The values array is sized once and reused
        /// because LoadDataRow copies it into the row, and any other columns stay null.
        /// </summary>
        public DataTableEx ShredPrimitive(IEnumerable<object> source, Type type, DataTableEx table, LoadOption? options)
        {
            if (table == null)
                table = new DataTableEx(type.Name);

            if (!table.Columns.Contains("Value"))
                table.Columns.Add("Value", type);

            table.BeginLoadData();
            using (var e = source.GetEnumerator())
            {
                object[] values = new object[table.Columns.Count];
                while (e.MoveNext())
                {
                    values[table.Columns["Value"].Ordinal] = e.Current;
                    if (options != null)
                        table.LoadDataRow(values, (LoadOption)options);
                    else
                        table.LoadDataRow(values, true);
                }
            }
            table.EndLoadData();
            return table;
        }



        readonly FieldInfo[] _fi;
        readonly Dictionary<string, int> _ordinalMap;
        readonly PropertyInfo[] _pi;
        readonly Type _type;

    }
}

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// The shredder for a sequence of one element type: Shred(IEnumerable&lt;T&gt;) gives a table
    /// with a column for each public property and field of T.
    /// </summary>
    public class ObjectShredder<T> : ObjectShredder
    {
        /// <summary>
        /// Casts the typed sequence to object and passes T as the element type; a missing table
        /// becomes one named after T, and no options means rows are accepted.
        /// </summary>
        public DataTableEx Shred(IEnumerable<T> source, DataTableEx table = null, LoadOption? options = null)
        {
            return Shred(source.Cast<object>(), typeof(T), table ?? new DataTableEx(typeof(T).Name), options);
        }
    }
}
