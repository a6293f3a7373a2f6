/*
 * Turns an arbitrary query result into a DataTable by checking its runtime type. Queryables of
 * non-listed element types are flattened by reflection. DataTables and DataSets come back as
 * given, and DataRow sequences are copied. Null, value types and strings become a one-cell table,
 * and generic sequences of the listed types become Item/Value tables. Anything else is returned
 * unchanged. The reflection path takes its columns from the first element's properties and records
 * the kept indexes in the fields list, which FillData then reads for every row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Linq;

namespace Cymevio.Database.Query.Engine.Linq
{
    public class ObjectToDataTable
    {
        //在这里申明一个List类型的字段,用于临时存储
        List<int> fields;

        /// <summary>
        /// Columns come from the first item's runtime type, and later items are read with that same
        /// property array. An empty sequence yields a table with no columns and no rows.
        /// </summary>
        public DataTable ConvertToDataTable(IQueryable list)
        {
            bool isInit = false;
            DataTable dt = new DataTable();
            PropertyInfo[] properties = null;

            foreach (object item in (IEnumerable)list)
            {
                if (!isInit)
                {
                    properties = Init(dt, item);
                    // Loading mode starts only once the schema exists, and EndLoadData closes it
                    // after the last row.
                    dt.BeginLoadData();
                    isInit = true;
                }
                FillData(dt, item, properties);
            }
            dt.EndLoadData();
            return dt;
        }

        private PropertyInfo[] Init(DataTable dt, object obj)
        {
            
            PropertyInfo[] properties = obj.GetType().GetProperties();
            CreateDataTable(dt, properties);
            return properties;
        }

        private void CreateDataTable(DataTable dt, PropertyInfo[] properties)
        {
            dt.BeginInit();
            fields = new List<int>(properties.Length);
            int index = 0;

            foreach (PropertyInfo pi in properties)
            {
                // Skipped properties still advance index, so fields stays aligned with the
                // property array. With properties A, B (a DataRow) and C, fields becomes [0, 2].
                if (FilterColunmn(pi))
                { index++; continue; }
                fields.Add(index);
                index++;
                 bool isNullableType = IsNullableType(pi.PropertyType);
                 Type t = pi.PropertyType;
                // A DataColumn cannot be typed Nullable<T>, so an int? property gets an int
                // column, and FillData stores its nulls as DBNull.
                if(isNullableType)
                t = Nullable.GetUnderlyingType(t);
                dt.Columns.Add(pi.Name, t);
            }
            dt.EndInit();
        }
        /// <summary>
        /// True only when paramType is Nullable&lt;X&gt; and argType is that same value type X. For
        /// example, int? with int is true, but int? with long is false.
        /// </summary>
        public bool IsNullableTypeMatch(Type paramType,Type argType)
        {
            return IsNullableType(paramType) && argType.IsValueType &&
            paramType.GetGenericArguments()[0]==argType;
        }
        public bool IsNullableType(Type paramType)
        {
            return paramType.IsGenericType &&
                   paramType.GetGenericTypeDefinition() ==
                   typeof(Nullable<>);
        }


        /// <summary>
        /// Reads the properties itself but still depends on fields having been built by
        /// CreateDataTable for the same type.
        /// </summary>
        private void FillData(DataTable dt, object obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            FillData(dt, obj, properties);
        }

        private void FillData(DataTable dt, object obj, PropertyInfo[] properties)
        {
            DataRow row = dt.NewRow();
            int totalFields = fields.Count;

            for (int i = 0; i < totalFields; i++)
            {
                PropertyInfo pi = properties[fields[i]];
                object value = pi.GetValue(obj, null);
                // DataRow cells hold DBNull rather than null for missing values.
                if (value == null)
                    row[pi.Name] = DBNull.Value;
                else
                    row[pi.Name] = value;
            }
            dt.Rows.Add(row);
        }

        private bool FilterColunmn(PropertyInfo pi)
        {
           // Matches by name prefix on the property type and on its immediate base type only. This
           // excludes types such as DataRow and DataTable, and classes deriving directly from
           // them.
           if(pi.PropertyType.FullName.StartsWith("System.Data") ||  (pi.PropertyType.BaseType != null && pi.PropertyType.BaseType.FullName.StartsWith("System.Data")))
               return true;
           else
            return false;
        }

        public object ConvertObject(object obj, string message)
        {
            Type t = obj == null ? null : obj.GetType();
            bool isgeneric = t != null && t.IsGenericType;
            // Queryables whose element type is in the listed set skip reflection here and fall
            // through to the typed sequence branches below.
            if (obj is IQueryable && !IsListedValueType(((IQueryable)obj).ElementType))
            {
                IQueryable iquery = (obj as IQueryable);
                DataTable dt = ConvertToDataTable(iquery);
                dt.TableName = "Result";
                return dt;
            }
            if (obj is DataTable)
            {
                DataTable dt = (DataTable)obj;
                return dt;
            }
            if (obj is DataSet)
            {
                DataSet set = (DataSet)obj;
                foreach (DataTable dt in set.Tables)
                {
                    ConvertObject(dt, message);
                }
                return obj;
            }
            
            if (isgeneric && (obj is IEnumerable<DataRow>))
            {
                IEnumerable<DataRow> rows = (IEnumerable<DataRow>)obj;
                // CopyToDataTable throws on an empty source, so an empty sequence instead gets a
                // column-less table named Result.
                DataTable dt = rows.Any() ? rows.CopyToDataTable<DataRow>() : new DataTable("Result");
                return dt;
            }
            // Null is handled here as well.
            if (obj == null || obj is System.ValueType || obj is string)
            {
                // The single Value column is a string, so numbers and dates are stored as their
                // ToString text.
                DataTable dt = new DataTable("Result");
                dt.Columns.Add("Value", typeof(string));
                DataRow drs = dt.NewRow();
                drs[0] = this.GetValue(obj);
                dt.Rows.Add(drs);
                return dt;
            }
            // isgeneric checks obj's own type, so a List<int> matches here but an int[] does not,
            // and an array reaches the final return unchanged.
            if (isgeneric && (obj is IEnumerable<int>))
            {
                return ConvertToDataTable<int>((IEnumerable<int>)obj);
            }
            if (isgeneric && (obj is IEnumerable<string>))
            {
                return ConvertToDataTable<string>((IEnumerable<string>)obj);
            }
            if (isgeneric && (obj is IEnumerable<decimal>))
            {
                return ConvertToDataTable<decimal>((IEnumerable<decimal>)obj);
            }
            if (isgeneric && (obj is IEnumerable<double>))
            {
                return ConvertToDataTable<double>((IEnumerable<double>)obj);
            }
            if (isgeneric && (obj is IEnumerable<long>))
            {
                return ConvertToDataTable<long>((IEnumerable<long>)obj);
            }
            if (isgeneric && (obj is IEnumerable<float>))
            {
                return ConvertToDataTable<float>((IEnumerable<float>)obj);
            }
            if (isgeneric && (obj is IEnumerable<short>))
            {
                return ConvertToDataTable<short>((IEnumerable<short>)obj);
            }
            if (isgeneric && (obj is IEnumerable<bool>))
            {
                return ConvertToDataTable<bool>((IEnumerable<bool>)obj);
            }
            if (isgeneric && (obj is IEnumerable<DateTime>))
            {
                return ConvertToDataTable<DateTime>((IEnumerable<DateTime>)obj);
            }
            if (isgeneric && (obj is IEnumerable<TimeSpan>))
            {
                return ConvertToDataTable<TimeSpan>((IEnumerable<TimeSpan>)obj);
            }
            if (isgeneric && (obj is IEnumerable<byte[]>))
            {
                return ConvertToDataTable<byte[]>((IEnumerable<byte[]>)obj);
            }
                
            return obj;
        }

        /// <summary>
        /// Numbers rows in order from one. For input [5, 7], the rows are (Item1, 5) and (Item2,
        /// 7).
        /// </summary>
        private DataTable ConvertToDataTable<T>(IEnumerable<T> items)
        {
            DataTable dt = new DataTable("Result");
            dt.Columns.Add("Item",typeof(string));
            dt.Columns.Add("Value", typeof(T));
            int i = 1;
            foreach (var item in items)
            {
                DataRow dr = dt.NewRow();
                dr[0] ="Item"+i;
                dr[1] =item;
                dt.Rows.Add(dr);
                i++;
            }
            return dt;
        }
        private string GetValue(object o)
        {
            // Null is shown as the text "null" rather than as an empty cell.
            if (o == null) return "null";

            if (o is ValueType || o is string)
                return o.ToString();
            
            return "";
        }

        private bool IsListedValueType(Type t)
        {
            // These are the element types that have their own Item/Value branch in ConvertObject.
            return Array.IndexOf(new Type[] { typeof(int), typeof(string), typeof(decimal), typeof(double),
                typeof(long), typeof(float), typeof(short), typeof(bool), typeof(DateTime),
                typeof(TimeSpan), typeof(byte[]) }, t) >= 0;
        }

    }


}
