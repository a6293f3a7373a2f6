/*
 * Turns script results into DataTables. ConvertToDataTable builds columns from the first element's
 * public properties, skipping System.Data types, and then adds one row per element. The fields
 * list written during column setup tells FillData which property indices to read, so columns must
 * exist before any row is filled. ConvertObject turns a result into a table or a DataTree
 * according to its shape, or returns it unchanged.
 */
using Cymevio.Database.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Cymevio.Scripting.Engine.Net
{
    public class ObjectToDataTable
    {
        /// <summary>
        /// Positions in the full property array of the properties kept as columns, in column order;
        /// rebuilt at each column setup.
        /// </summary>
        List<int> fields;

        /// <summary>
        /// An empty sequence never runs Init, so the result has no columns and no rows. Later
        /// elements are read through the first element's PropertyInfo array, so they must be of a
        /// type those properties belong to.
        /// </summary>
        public DataTable ConvertToDataTable(IQueryable list)
        {
            bool bInit = false;
            DataTable dt = new DataTable();
            PropertyInfo[] infos = null;
            foreach (var item in list)
            {
                if (!bInit)
                {
                    infos = Init(dt, item);

                    dt.BeginLoadData();

                    bInit = true;
                }
                FillData(dt, item, infos);
            }

            dt.EndLoadData();

            return dt;
        }

        PropertyInfo[] Init(DataTable dt, object obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();

            CreateDataTable(dt, properties);

            return properties;
        }

        private void CreateDataTable(DataTable dt, PropertyInfo[] properties)
        {
            dt.BeginInit();

            fields = new List<int>(properties.Length);

            int i = 0;
            foreach (PropertyInfo pi in properties)
            {
                // The index is taken before filtering so that it points into the full property
                // array: properties A, Row and B, with Row skipped, give fields [0, 2].
                int index = i++;
                if (FilterColunmn(pi))
                {
                    continue;
                }

                fields.Add(index);

                bool isNullableType = IsNullableType(pi.PropertyType);


                Type type = pi.PropertyType;

                // DataColumn does not accept Nullable<T>, so an int? property becomes an int
                // column and its nulls are written as DBNull.
                if (isNullableType)
                    type = Nullable.GetUnderlyingType(type);

                dt.Columns.Add(pi.Name, type);
            }

            dt.EndInit();
        }

        /// <summary>
        /// True only when paramType is Nullable&lt;T&gt; and argType is exactly T: (int?, int) is
        /// true, (int?, long) is false.
        /// </summary>
        public bool IsNullableTypeMatch(Type paramType, Type argType)
        {
            return IsNullableType(paramType) && argType.IsValueType && paramType.GetGenericArguments()[0] == argType;
        }

        public bool IsNullableType(Type paramType)
        {
            return paramType.IsGenericType && paramType.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        void FillData(DataTable dt, object obj)
        {
            // Relies on fields from an earlier column setup indexing into this array the same way.
            PropertyInfo[] properties = obj.GetType().GetProperties();

            FillData(dt, obj, properties);
        }

        void FillData(DataTable dt, object obj, PropertyInfo[] properties)
        {
            DataRow dataRow = dt.NewRow();

            int count = fields.Count;
            for (int i = 0; i < count; ++i)
            {
                PropertyInfo pi = properties[fields[i]];
                var value = pi.GetValue(obj, null);
                // DataRow cells take DBNull rather than null for missing values.
                if (value == null)
                    dataRow[pi.Name] = DBNull.Value;
                else
                    dataRow[pi.Name] = value;
            }

            dt.Rows.Add(dataRow);
        }

        bool FilterColunmn(PropertyInfo pi)
        {
            // Matches a type whose full name, or whose direct base type's full name, starts with
            // System.Data, such as DataRow; deeper ancestors are not checked.
            if (pi.PropertyType.FullName.StartsWith("System.Data") || (pi.PropertyType.BaseType != null && pi.PropertyType.BaseType.FullName.StartsWith("System.Data")))
                return true;
            return false;
        }

        /// <summary>
        /// Branch order matters: each test sees only what earlier branches let through, and
        /// anything no branch returns is handed back unchanged.
        /// </summary>
        public object ConvertObject(object obj, string message)
        {
            if (obj == null) return null;

            Type t = obj.GetType();
            bool isGeneric = t.IsGenericType;
            if (t.IsPrimitive || t == typeof(string))
            {
                return obj;
            }
            else if (obj is IQueryable)
            {
                var result = new DataTree();
                var o = obj as IQueryable;
                foreach (var item in o)
                {
                    ((List<object>)result.Items).Add(item);
                }
                return result;
            }
            //use the define of DataTable
            else if (obj is DataTable)
            {
                DataTable table = (DataTable)obj;
                return table;
            }
            else if (obj is DataSet)
            {
                DataSet ds = (DataSet)obj;
                // Each table's conversion result is discarded, and the DataSet itself reaches the
                // final return.
                foreach (DataTable table in ds.Tables)
                    ConvertObject(table, message);
            }
            else if (isGeneric && obj is IEnumerable<DataRow>)
            {
                var query = (IEnumerable<DataRow>)obj;
                // CopyToDataTable throws on an empty source, hence an empty Result table when
                // there are no rows.
                var table = query.Any() ? query.CopyToDataTable() : new DataTable("Result");
                return table;
            }
            else if (!(obj != null && !(obj is ValueType)) || obj is string)
            {
                DataTable table = new DataTable("Result");
                table.Columns.Add("Value", typeof(string));
                DataRow row = table.NewRow();
                row[0] = GetValue(obj);
                table.Rows.Add(row);
                return table;
            }
            else if(isGeneric && obj is IEnumerable<int>)
            {
                // Sequences of the listed element types become Item/Value tables; other element
                // types, and arrays, which are not generic types, fall through unchanged.
                return ConvertToDataTable<int>((IEnumerable<int>)obj);
            }
            else if(isGeneric && obj is IEnumerable<string>)
            {
                return ConvertToDataTable<string>((IEnumerable<string>)obj);
            }
            else if (isGeneric && obj is IEnumerable<decimal>)
            {
                return ConvertToDataTable<decimal>((IEnumerable<decimal>)obj);
            }
            else if(isGeneric && obj is IEnumerable<double>)
            {
                return ConvertToDataTable<double>((IEnumerable<double>)obj);
            }
            else if(isGeneric && obj is IEnumerable<long>)
            {
                return ConvertToDataTable<long>((IEnumerable<long>)obj);
            }
            else if (isGeneric && obj is IEnumerable<float>)
            {
                return ConvertToDataTable<float>((IEnumerable<float>)obj);
            }
            else if (isGeneric && obj is IEnumerable<Int16>)
            {
                return ConvertToDataTable<Int16>((IEnumerable<Int16>)obj);
            }
            else if (isGeneric && obj is IEnumerable<bool>)
            {
                return ConvertToDataTable<bool>((IEnumerable<bool>)obj);
            }
            else if(isGeneric && obj is IEnumerable<DateTime>)
            {
                return ConvertToDataTable<DateTime>((IEnumerable<DateTime>)obj);
            }
            else if(isGeneric && obj is IEnumerable<TimeSpan>)
			{
                return ConvertToDataTable<TimeSpan>((IEnumerable<TimeSpan>)obj);
            }
            else if (isGeneric && obj is IEnumerable<byte[]>)
            {
                return ConvertToDataTable<byte[]>((IEnumerable<byte[]>)obj);
            }
            else if (isGeneric && obj is IEnumerable<Single>)
            {
                return ConvertToDataTable<Single>((IEnumerable<Single>)obj);
            }
            return obj;
        }

        /// <summary>
        /// Numbering starts at 1: [5, 7] gives rows (Item1, 5) and (Item2, 7), and an empty
        /// sequence gives the two columns with no rows.
        /// </summary>
        private DataTable ConvertToDataTable<T>(IEnumerable<T> items)
        {
            DataTable table = new DataTable("Result");
            table.Columns.Add("Item", typeof(string));
            table.Columns.Add("Value", typeof(T));
            int i = 1;
            foreach (var item in items)
            {
                DataRow row = table.NewRow();
                row[0] = "Item" + i.ToString();
                row[1] = item;
                table.Rows.Add(row);
                ++i;
            }
            return table;
        }

        string GetValue(object o)
        {
            // Null becomes the text null, value types and strings their ToString, and any other
            // reference type an empty string.
            if (o == null)
                return "null";
            else if (o is ValueType || o is string)
                return o.ToString();
            else if (o is DateTime)
                return ((DateTime)o).ToString();
            return "";
        }
    }
}
