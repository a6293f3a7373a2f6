/*
 * Turns JSON text or a parsed token into a DataSetEx of flat tables. AddToken passes each item to
 * AddRow, which gets its table from Table, adds a row, writes scalar properties through SetValue
 * and recurses into nested objects and arrays with that row as parent. Tables are found by name
 * alone, so same-named properties at any depth share one table.
 */
using System;
using System.Data;
using Cymevio.Database.Data;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Provider.Converter
{
    /// <summary>
    /// JSON as tables: an array of objects is a table with one row per object; a nested object
    /// or array becomes a child table related to its row by the column "_parentId".
    /// </summary>
    public static class JObjectToDataSetConverter
    {
        public static DataSetEx ConvertToDataSet(string json, string name)
        {
            return ConvertToDataSet(json, name, null);
        }

        public static DataSetEx ConvertToDataSet(string json, string name, DataSet ds)
        {
            // A passed DataSetEx is filled in place and gets more tables; an empty name gives
            // "Result" for both the set and the top table.
            var result = ds as DataSetEx ?? new DataSetEx(string.IsNullOrEmpty(name) ? "Result" : name);
            AddToken(result, string.IsNullOrEmpty(name) ? "Result" : name, JToken.Parse(json), null);
            return result;
        }

        public static DataSetEx ConvertJArrayToDataSet(string json, JArray array, string name)
        {
            var result = new DataSetEx(name);
            AddToken(result, name, array, null);
            return result;
        }

        public static DataSetEx ConvertJObjectToDataSet(JObject obj, string name)
        {
            var result = new DataSetEx(name);
            AddToken(result, name, obj, null);
            return result;
        }

        private static void AddToken(DataSet ds, string tableName, JToken token, DataRow parent)
        {
            // A lone object or value becomes an array of one, so {"a":1} gives one row and
            // [{"a":1},{"a":2}] gives two.
            var array = token as JArray ?? new JArray(token);
            foreach (var item in array)
                AddRow(ds, tableName, item, parent);
        }

        private static DataTable Table(DataSet ds, string tableName, DataRow parent)
        {
            var table = ds.Tables[tableName];
            if (table != null)
                return table;
            // The auto-increment _id is what child rows point at; _parentId and the relation,
            // added without constraints, exist only when the table is first created under a parent
            // row.
            table = ds.Tables.Add(tableName);
            table.Columns.Add("_id", typeof(int)).AutoIncrement = true;
            if (parent != null)
            {
                table.Columns.Add("_parentId", typeof(int));
                ds.Relations.Add(parent.Table.TableName + "_" + tableName, parent.Table.Columns["_id"], table.Columns["_parentId"], false);
            }
            return table;
        }

        private static void AddRow(DataSet ds, string tableName, JToken item, DataRow parent)
        {
            var table = Table(ds, tableName, parent);
            var row = table.NewRow();
            if (parent != null)
                row["_parentId"] = parent["_id"];
            // The row is added before its properties are read, so child rows made by the recursion
            // below refer to a row already in the table.
            table.Rows.Add(row);
            var obj = item as JObject;
            if (obj == null)
            {
                // A scalar inside an array goes to a column named "value"; an array directly
                // inside an array is no JValue and is stored as DBNull.
                SetValue(table, row, "value", item);
                return;
            }
            foreach (var prop in obj.Properties())
            {
                if (prop.Value is JObject || prop.Value is JArray)
                    AddToken(ds, prop.Name, prop.Value, row);
                else
                    SetValue(table, row, prop.Name, prop.Value);
            }
        }

        private static void SetValue(DataTable table, DataRow row, string column, JToken value)
        {
            // The first value seen fixes the column type, string when it is null; later values of
            // another type are converted with the invariant culture, and any that fail, such as
            // "abc" into an Int64 column, become DBNull.
            var v = (value as JValue)?.Value;
            if (!table.Columns.Contains(column))
                table.Columns.Add(column, v != null ? v.GetType() : typeof(string));
            var col = table.Columns[column];
            if (v == null)
                row[col] = DBNull.Value;
            else if (col.DataType.IsInstanceOfType(v))
                row[col] = v;
            else
                try
                {
                    row[col] = Convert.ChangeType(v, col.DataType, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    row[col] = DBNull.Value;
                }
        }
    }
}
