/*
 * Fills a DotNetBar SuperGrid GridPanel with rows that describe an arbitrary object graph. The
 * first Visualize overload clears the panel and writes either each item of a DataTree or the
 * object itself at top level. The second overload appends under an existing row without clearing.
 * WriteObject recurses: dictionaries are written key by key, scalars become value rows,
 * enumerables are grouped under an "Items" row, and other objects are walked through their public
 * instance fields and properties. Each row has a value cell and a type-name cell, and the name
 * goes in the row's Tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using DevComponents.DotNetBar.SuperGrid;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class ObjectDataTableViewHelper : IDataViewHelper
    {
        public ObjectDataTableViewHelper()
        {
            Count = 0;
        }

        /// <summary>
        /// Set to 0 in the constructor; no other shown code assigns it.
        /// </summary>
        public int Count
        {
            get; private set;
        }

        /// <summary>
        /// Ignores both arguments and returns null.
        /// </summary>
        public object FilterData(object data, List<string> fields)
        {
            return null;
        }

        public void Visualize(Component ctrl, object obj, int start, bool visChilds)
        {
            // Throws InvalidCastException if ctrl is not a GridPanel.
            GridPanel tree = (GridPanel)ctrl;
            // Clearing first makes a repeated call replace the view instead of appending to it.
            tree.Rows.Clear();
            var dataTree = obj as DataTree;
            // A DataTree is shown as its items side by side at top level, not as a single object.
            if (dataTree != null)
            {
                foreach (var o in dataTree.Items)
                    WriteObject(tree, null, o);
            }
            else
                WriteObject(tree, null, obj);
        }

        public void Visualize(Component ctrl, Component prow, object obj, bool visChilds)
        {
            GridPanel tree = (GridPanel)ctrl;
            // A null prow casts to null, so Write then adds rows at the panel's top level.
            GridRow parentNode = (GridRow)prow;
            WriteObject(tree, parentNode, obj);
        }

        private void WriteObject(GridPanel tree, GridRow parentGridRow, object obj)
        {
            // A null top-level value or null collection element produces no row, unlike a null
            // dictionary value, which WriteValue shows as "null".
            if (obj == null) return;
            if (obj is IDictionary<string, object>)
            {
                var od = obj as IDictionary<string, object>;
                foreach (var key in od.Keys)
                {
                    object ob = od[key];
                    if (ob == null || ob is ValueType || ob is string)
                        WriteValue(tree, parentGridRow, key, ob);
                    else
                    {
                        // A non-scalar dictionary value gets a header row with an empty value cell
                        // and its type name, and its contents are nested under that row.
                        GridRow n = Write(tree, parentGridRow, key, "", ob.GetType().Name);
                        WriteObject(tree, n, ob);
                    }
                }
            }
            else if (obj is ValueType || obj is string)
                WriteValue(tree, parentGridRow, obj.GetType().Name, obj);
            else  if (obj is IEnumerable)
            {
                var collection = (IEnumerable)obj;
                // Elements are nested under one "Items" row; an empty collection leaves that row
                // childless.
                GridRow n = Write(tree, parentGridRow, "Items", "", obj.GetType().Name);
                int index = 0;
                foreach (var ob in collection)
                {
                    WriteObject(tree, n, ob);
                    index++;
                }
            }
            else
            {
                // Methods, events and nested types are also returned here but are dropped by the
                // field/property test below.
                foreach (var mb in obj.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
                {
                    FieldInfo mbfi = mb as FieldInfo;
                    PropertyInfo mbp = mb as PropertyInfo;
                    if (mbfi != null || mbp != null)
                    {
                        Type mtypeof = mbfi != null ? mbfi.FieldType : mbp.PropertyType;
                        bool isIndexer = false;
                        if (mbp != null)
                            isIndexer = mbp.GetIndexParameters().Length > 0;
                        if (!isIndexer)
                        {
                            object val = null;
                            if (!isIndexer)
                            {
                                try
                                {
                                    val = (mbfi != null ? mbfi.GetValue(obj) : mbp.GetValue(obj, null));
                                }
                                catch (Exception ex)
                                {
                                    // Reflection wraps getter exceptions in
                                    // TargetInvocationException, so the inner exception's text is
                                    // used when present.
                                    Exception ie = ex.InnerException != null ? ex.InnerException : ex;
                                    val = "ERROR:" + ie;
                                }
                            }
                            // The declared type decides the branch: a property declared as object
                            // that holds 5 goes to AddSubGridRow, while a null int? writes two
                            // empty cells.
                            if (mtypeof.IsValueType || mtypeof == typeof(string))
                            {
                                if (val != null)
                                    Write(tree, parentGridRow, mb.Name, val.ToString(), val.GetType().Name);
                                else
                                    Write(tree, parentGridRow, mb.Name, string.Empty, string.Empty);
                            }
                            else
                            {
                                // The child row has empty cells and holds the value itself in Tag;
                                // its members are not written beneath it.
                                AddSubGridRow(tree, parentGridRow, mb, val);
                            }
                        }

                    }
                }
            }
        }

        private void WriteValue(GridPanel tree, GridRow parentGridRow, string name, object obj)
        {
            // For null, only this row is written, because every later test fails on null.
            if (obj == null) Write(tree, parentGridRow, name, "null", "");
            // DateTime shows only its short date, formatted by the current culture.
            if (obj is DateTime) Write(tree, parentGridRow, name, ((DateTime)obj).ToShortDateString(), obj.GetType().Name);
            else if (obj is ValueType || obj is string)
                Write(tree, parentGridRow, name, obj.ToString(), obj.GetType().Name);
            else if (obj is IEnumerable)
            {
                WriteObject(tree, parentGridRow, obj);
            }
        }

        private GridRow Write(GridPanel tree, GridRow parentGridRow, string name, string str, string type)
        {
            // Cells are the value text then the type name; the name is kept in Tag rather than
            // displayed.
            GridRow row = new GridRow(str, type);
            row.Tag = name;
            // A parent row takes precedence; with neither a parent nor a panel, the row is still
            // returned but attached nowhere.
            if (parentGridRow != null)
            {
                parentGridRow.Rows.Add(row);
            }
            else if (tree != null)
            {
                tree.Rows.Add(row);
            }
            return row;
        }

        private GridRow AddSubGridRow(GridPanel tree, GridRow parentGridRow, MemberInfo memberInfo, Object val)
        {
            GridRow subRow = new GridRow();
            subRow.Tag = val;
            if (parentGridRow != null)
                parentGridRow.Rows.Add(subRow);
            else if (tree != null)
                tree.Rows.Add(subRow);
            return subRow;
        }
    }
}
