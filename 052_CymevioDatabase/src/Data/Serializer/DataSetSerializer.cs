/*
 * Turns an object graph into a DataSet and back by reflection. AddTable makes one table per class,
 * a column per simple public property, and for each list of non-simple items it recurses into a
 * child table linked to its parent by a relation named Parent_Child. Serialize builds that schema,
 * and AddRow fills it depth-first, adding each parent row before its children. Deserialize reads
 * the root table, and ReadRow rebuilds lists by looking up the same relation names, so the naming
 * must stay identical across all three paths. DataSetSorter orders tables by their relations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Cymevio.Data.Base;
using Cymevio.Database.Data.Mapping;

namespace Cymevio.Database.Data.Serializer
{
    /// <summary>
    /// Maps a class to tables: one table per class (TableAttribute or the class name), one column
    /// per simple property (ColumnAttribute or the property name), the KeyAttribute properties as
    /// primary key, and a list property as a child table whose rows carry the parent's key in the
    /// column Parent_Key.
    /// </summary>
    public class DataSetSerializer
    {
        /// <summary>
        /// Every path looks tables up by this name, so two classes mapped to the same name share
        /// one table.
        /// </summary>
        public static string GetTableName(Type type)
        {
            var attr = type.GetCustomAttribute<TableAttribute>();
            return attr != null ? attr.Name : type.Name;
        }

        private static string ColumnName(PropertyInfo p)
        {
            var attr = p.GetCustomAttribute<ColumnAttribute>();
            // An attribute whose name is empty falls back to the property name.
            return attr != null && !string.IsNullOrEmpty(attr.Name) ? attr.Name : p.Name;
        }

        private static bool IsSimple(Type t)
        {
            // A nullable type counts as its underlying type, so int? is simple; byte[] is listed
            // so that it stays a column instead of becoming a child table.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }

        private static Type ItemType(Type t)
        {
            // string is an IEnumerable of char, so it is excluded first; any other type that is
            // not enumerable has no items.
            if (t == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(t))
                return null;
            // Arrays give their element type and generic types give their first type argument. For
            // example, List<Order> gives Order, while List<int> gives int and then null, so a list
            // of simple values becomes neither a column nor a table.
            var arg = t.IsArray ? t.GetElementType() : t.GetGenericArguments().FirstOrDefault();
            return arg != null && !IsSimple(arg) ? arg : null;
        }

        private static PropertyInfo[] Properties(Type t)
        {
            return t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
        }

        public DataSet CreateSchema<T>()
        {
            var ds = new DataSet("DataSet");
            // Constraints are not enforced, so duplicate key values in the graph do not throw
            // while rows are added.
            ds.EnforceConstraints = false;
            AddTable(ds, typeof(T), null);
            return ds;
        }

        private DataTable AddTable(DataSet ds, Type type, DataTable parent)
        {
            // Returning an existing table ends the recursion when a class contains a list of
            // itself, at any depth; that table keeps only the relation made on its first visit.
            var table = ds.Tables[GetTableName(type)];
            if (table != null)
                return table;
            table = ds.Tables.Add(GetTableName(type));
            var keys = new List<DataColumn>();
            foreach (var p in Properties(type).Where(p => IsSimple(p.PropertyType)))
            {
                var col = table.Columns.Add(ColumnName(p), Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
                // A key property joins the primary key unless its KeyAttribute is a
                // ForeignKeyAttribute.
                if (p.GetCustomAttribute<KeyAttribute>() != null && !(p.GetCustomAttribute<KeyAttribute>() is ForeignKeyAttribute))
                    keys.Add(col);
            }
            table.PrimaryKey = keys.ToArray();
            // Only the parent's first key column is carried over. For a parent table Order keyed
            // on Id, the child gets a column Order_Id of Id's type, or reuses one the class
            // already has.
            if (parent != null && parent.PrimaryKey.Length > 0)
            {
                var pk = parent.PrimaryKey[0];
                var fk = parent.TableName + "_" + pk.ColumnName;
                if (!table.Columns.Contains(fk))
                    table.Columns.Add(fk, pk.DataType);
                // The name, such as Order_Line, is the one ReadRow looks up; passing false creates
                // no constraints.
                ds.Relations.Add(parent.TableName + "_" + table.TableName, pk, table.Columns[fk], false);
            }
            foreach (var p in Properties(type))
            {
                var item = ItemType(p.PropertyType);
                if (item != null)
                    AddTable(ds, item, table);
            }
            return table;
        }

        public DataSet Serialize<T>(T obj)
        {
            var ds = CreateSchema<T>();
            AddRow(ds, typeof(T), obj, null);
            return ds;
        }

        private void AddRow(DataSet ds, Type type, object obj, DataRow parent)
        {
            var table = ds.Tables[GetTableName(type)];
            var row = table.NewRow();
            foreach (var p in Properties(type).Where(p => IsSimple(p.PropertyType)))
                row[ColumnName(p)] = p.GetValue(obj, null) ?? DBNull.Value;
            // Fills the Parent_KeyColumn made by AddTable with the parent's first key value; the
            // parent row was already added to its table.
            if (parent != null && parent.Table.PrimaryKey.Length > 0)
                row[parent.Table.TableName + "_" + parent.Table.PrimaryKey[0].ColumnName] = parent[parent.Table.PrimaryKey[0]];
            table.Rows.Add(row);
            foreach (var p in Properties(type))
            {
                var item = ItemType(p.PropertyType);
                var list = item != null ? p.GetValue(obj, null) as IEnumerable : null;
                if (list != null)
                    foreach (var child in list)
                        AddRow(ds, item, child, row);
            }
        }

        public DataItems<T> Deserialize<T>(DataSet ds)
        {
            var items = new DataItems<T>();
            var table = ds.Tables[GetTableName(typeof(T))];
            // Each row of the root type's table becomes one item, and child tables are reached
            // only through ReadRow.
            foreach (DataRow row in table.Rows)
                items.Add((T)ReadRow(typeof(T), row));
            return items;
        }

        private object ReadRow(Type type, DataRow row)
        {
            // The type must have a public parameterless constructor.
            var obj = Activator.CreateInstance(type);
            // Properties without a setter are skipped, including lists.
            foreach (var p in Properties(type).Where(p => p.CanWrite))
            {
                if (IsSimple(p.PropertyType))
                {
                    var name = ColumnName(p);
                    // A missing column or a DBNull value leaves the property at its default. The
                    // value is assigned as the column's type, which for a nullable property is the
                    // underlying type.
                    if (row.Table.Columns.Contains(name) && row[name] != DBNull.Value)
                        p.SetValue(obj, row[name], null);
                    continue;
                }
                var item = ItemType(p.PropertyType);
                // With no relation of this name, the list property stays unset.
                var relation = item != null ? row.Table.ChildRelations[row.Table.TableName + "_" + GetTableName(item)] : null;
                if (relation == null)
                    continue;
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (var child in row.GetChildRows(relation))
                    list.Add(ReadRow(item, child));
                // The List<T> is assigned only where the property accepts it, such as List<T>,
                // IList<T> or IEnumerable<T>; an array property stays unset.
                if (p.PropertyType.IsAssignableFrom(list.GetType()))
                    p.SetValue(obj, list, null);
            }
            return obj;
        }
    }

    /// <summary>
    /// The tables of a DataSet ordered so that each parent table comes before its children
    /// (reversed: children first).
    /// </summary>
    public static class DataSetSorter
    {
        public static IEnumerable<DataTable> Sort(DataSet ds, bool reverse, bool includeEmpty)
        {
            var sorted = new List<DataTable>();
            var pending = ds.Tables.Cast<DataTable>().Where(t => includeEmpty || t.Columns.Count > 0).ToList();
            while (pending.Count > 0)
            {
                // A table is ready when each of its parent relations points to itself, to a table
                // already sorted, or to a table that is not pending, such as one dropped because
                // it has no columns.
                var ready = pending.Where(t => t.ParentRelations.Cast<DataRelation>().All(r => r.ParentTable == t || sorted.Contains(r.ParentTable) || !pending.Contains(r.ParentTable))).ToList();
                // When nothing is ready, as in a cycle of relations, the first pending table is
                // taken so the loop still ends.
                if (ready.Count == 0)
                    ready.Add(pending[0]);
                sorted.AddRange(ready);
                pending.RemoveAll(ready.Contains);
            }
            // For example, A parent of B parent of C sorts as A, B, C, and reversed as C, B, A.
            if (reverse)
                sorted.Reverse();
            return sorted;
        }
    }
}
