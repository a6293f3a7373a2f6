/*
 * Computes cross tables either synchronously through GetPivotData or on a BackgroundWorker through
 * DoPivotData, and both paths end in Pivot. Pivot groups the source rows by row-field key,
 * collects the distinct column-field keys (KeyComparer orders both), and lays out the columns. It
 * then adds the optional header rows, followed by the detail, subtotal and total rows, each built
 * by AddRow. AddRow splits its rows by column key and reduces each slice with Compute, whose
 * null-skipping rules the cells and ComputeData share. CompareValues is the single value ordering
 * behind sorting, Min/Max and key matching.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Query;

namespace Cymevio.Database.Query.PivotTable
{
    /// <summary>
    /// Computes cross tables from the rows of a table: one row per combination of the row fields,
    /// one column per combination of the column fields, each cell the aggregate of the data field
    /// over the source rows of that row and column. The result holds text cells (empty ones are
    /// DBNull); the row-field columns come first. With excelHeader the column values are written
    /// as the first rows (one per column field, row-field cells empty), else they name the columns.
    /// </summary>
    public class PivotTableQuery
    {
        /// <summary>
        /// Text used for the total column's name and header cell, for the first cell of the grand
        /// total row, and for the second cell of each subtotal row.
        /// </summary>
        public const string TotalText = "Total";

        public event Action<object, DataTable, int, string> OnWorkEvent;
        public event Action<object, DataTable, string, Exception> OnFinishedEvent;

        /// <summary>
        /// Computes in the background; progress arrives through OnWorkEvent, the result (or the
        /// error, with a null table) through OnFinishedEvent, on the thread that called this.
        /// </summary>
        public void DoPivotData(DataTable dataSource, string fieldName, Aggregate aggregate, bool total, bool subTotal,
            string[] rowFields, string[] columnFields, bool excelHeader)
        {
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            // The progress callback forwards step and message through ReportProgress, so Pivot
            // never raises the events itself. An exception thrown inside Pivot surfaces as e.Error
            // in RunWorkerCompleted.
            worker.DoWork += (s, e) => e.Result = Pivot(dataSource, fieldName, aggregate, total, subTotal, rowFields, columnFields, excelHeader,
                (step, msg) => worker.ReportProgress(step, msg));
            worker.ProgressChanged += (s, e) => OnWorkEvent?.Invoke(this, null, e.ProgressPercentage, (string)e.UserState);
            worker.RunWorkerCompleted += (s, e) =>
            {
                // On failure the table is null and the message is the exception's text, so
                // handlers must check the exception or the table before using the result.
                if (e.Error != null)
                    OnFinishedEvent?.Invoke(this, null, e.Error.Message, e.Error);
                else
                    OnFinishedEvent?.Invoke(this, (DataTable)e.Result, "Done", null);
                // Each call creates its own worker and disposes it here, so overlapping calls run
                // independently and may finish in any order.
                worker.Dispose();
            };
            worker.RunWorkerAsync();
        }

        public void DoPivotData(DataTable dataSource, string fieldName, Aggregate aggregate, bool subTotal,
            string[] rowFields, string[] columnFields, bool excelHeader)
        {
            // Same as the full overload, with the grand total column and row always on.
            DoPivotData(dataSource, fieldName, aggregate, true, subTotal, rowFields, columnFields, excelHeader);
        }

        /// <summary>
        /// The cross table, in a DataSetEx of its own.
        /// </summary>
        public DataTable GetPivotData(DataTable table, string fieldName, Aggregate aggregate, bool total, bool subTotal,
            string[] rowFields, string[] columnFields, bool excelHeader)
        {
            return Pivot(table, fieldName, aggregate, total, subTotal, rowFields, columnFields, excelHeader, null);
        }

        /// <summary>
        /// The aggregate of one column over the rows the filter (a DataTable expression, empty for
        /// all rows) selects; DBNull when no value is there to aggregate.
        /// </summary>
        public object ComputeData(DataTable table, string filter, string columnName, Aggregate aggregate)
        {
            return Compute(table.Select(filter).Select(r => r[columnName]), aggregate);
        }

        private DataTable Pivot(DataTable table, string fieldName, Aggregate aggregate, bool total, bool subTotal,
            string[] rowFields, string[] columnFields, bool excelHeader, Action<int, string> progress)
        {
            // Blank field names are dropped first, so every later index counts only the fields
            // really used. This covers rowFields.Length as the first value column and level for
            // the header rows.
            rowFields = rowFields.Where(f => !string.IsNullOrEmpty(f)).ToArray();
            columnFields = columnFields.Where(f => !string.IsNullOrEmpty(f)).ToArray();
            DataRow[] rows = table.Rows.Cast<DataRow>().ToArray();

            KeyComparer comparer = new KeyComparer();
            // One comparer both groups and sorts, so keys that compare equal land in one group.
            // The groups and the column keys come out ascending value by value, with null and
            // DBNull first.
            var byRow = rows.GroupBy(r => Key(r, rowFields), comparer).OrderBy(g => g.Key, comparer).ToList();
            var colKeys = rows.Select(r => Key(r, columnFields)).Distinct(comparer).OrderBy(k => k, comparer).ToList();

            DataSetEx ds = new DataSetEx();
            DataTable pivot = ds.Tables.Add(string.IsNullOrEmpty(table.TableName) ? "Pivot" : table.TableName);
            foreach (string f in rowFields)
                pivot.Columns.Add(f, typeof(string));
            foreach (object[] ck in colKeys)
            {
                string name = string.Join(" | ", ck.Select(Text));
                // A key whose joined text is already a column name gets the current column count
                // appended. For example, with row fields Region and Year, a column key reading
                // "Region" becomes "Region (2)".
                pivot.Columns.Add(pivot.Columns.Contains(name) ? name + " (" + pivot.Columns.Count + ")" : name, typeof(string));
            }
            if (total)
                pivot.Columns.Add(TotalText, typeof(string));

            if (excelHeader)
            {
                // One header row per column field: header row k holds each column key's value at
                // position k, so multi-field keys read top to bottom.
                for (int level = 0; level < columnFields.Length; level++)
                {
                    DataRow header = pivot.NewRow();
                    for (int c = 0; c < rowFields.Length; c++)
                        header[c] = string.Empty;
                    for (int k = 0; k < colKeys.Count; k++)
                        header[rowFields.Length + k] = Text(colKeys[k][level]);
                    if (total)
                        header[pivot.Columns.Count - 1] = TotalText;
                    pivot.Rows.Add(header);
                }
            }

            int done = 0;
            // Row groups are bucketed by their first row-field value only when there are two or
            // more row fields; otherwise all groups fall into one bucket keyed null. Because byRow
            // is sorted and GroupBy keeps first-seen order, each bucket is contiguous and in
            // order.
            foreach (var group in byRow.GroupBy(g => rowFields.Length > 1 ? g.Key[0] : null, comparer.Item))
            {
                foreach (var rowGroup in group)
                {
                    string[] head = rowGroup.Key.Select(Text).ToArray();
                    AddRow(pivot, head, rowGroup.ToArray(), fieldName, aggregate, total, rowFields, columnFields, colKeys, comparer);
                    // Progress counts detail rows only, not subtotals or headers. With 3 row
                    // groups it reports 33, 66 and 100.
                    progress?.Invoke(++done * 100 / Math.Max(1, byRow.Count), "Row " + done + " of " + byRow.Count);
                }
                // A subtotal row follows each first-level bucket and aggregates all of its source
                // rows. It needs two or more row fields because its label goes into the second
                // row-field cell.
                if (subTotal && rowFields.Length > 1)
                {
                    string[] head = new string[rowFields.Length];
                    head[0] = Text(group.Key);
                    head[1] = TotalText;
                    for (int i = 2; i < head.Length; i++)
                        head[i] = string.Empty;
                    AddRow(pivot, head, group.SelectMany(g => g).ToArray(), fieldName, aggregate, total, rowFields, columnFields, colKeys, comparer);
                }
            }
            if (total)
            {
                string[] head = new string[rowFields.Length];
                for (int i = 0; i < head.Length; i++)
                    head[i] = i == 0 ? TotalText : string.Empty;
                // The grand total aggregates every source row directly. For Average or
                // CountDistinct it therefore differs from combining the subtotal cells.
                AddRow(pivot, head, rows, fieldName, aggregate, total, rowFields, columnFields, colKeys, comparer);
            }
            return pivot;
        }

        private static void AddRow(DataTable pivot, string[] head, DataRow[] rows, string fieldName, Aggregate aggregate, bool total,
            string[] rowFields, string[] columnFields, List<object[]> colKeys, KeyComparer comparer)
        {
            DataRow row = pivot.NewRow();
            for (int i = 0; i < head.Length; i++)
                row[i] = head[i];
            // Rows are re-split with the shared comparer, so a lookup by any of colKeys finds its
            // slice. A column key with no rows here leaves its cell DBNull rather than zero or
            // empty text.
            var cells = rows.GroupBy(r => Key(r, columnFields), comparer).ToDictionary(g => g.Key, g => g.ToArray(), comparer);
            for (int k = 0; k < colKeys.Count; k++)
            {
                DataRow[] cellRows;
                if (cells.TryGetValue(colKeys[k], out cellRows))
                    row[rowFields.Length + k] = Cell(Compute(cellRows.Select(r => r[fieldName]), aggregate));
            }
            if (total)
                row[pivot.Columns.Count - 1] = Cell(Compute(rows.Select(r => r[fieldName]), aggregate));
            pivot.Rows.Add(row);
        }

        private static object Compute(IEnumerable<object> values, Aggregate aggregate)
        {
            // Null and DBNull are dropped before every aggregate, so Count counts present values,
            // not rows.
            List<object> list = values.Where(v => v != null && v != DBNull.Value).ToList();
            switch (aggregate)
            {
                // Count, CountDistinct and Exists still answer on an empty list (0, 0, false).
                // Every other aggregate returns DBNull when no value remains.
                case Aggregate.Count:
                    return list.Count;
                case Aggregate.CountDistinct:
                    return list.Distinct().Count();
                case Aggregate.Exists:
                    return list.Count > 0;
            }
            if (list.Count == 0)
                return DBNull.Value;
            switch (aggregate)
            {
                case Aggregate.Sum:
                    // Each value goes through Convert.ToDecimal, so text that is not a number
                    // throws. On the DoPivotData path that exception arrives in OnFinishedEvent.
                    return list.Sum(v => Convert.ToDecimal(v));
                case Aggregate.Average:
                    return list.Average(v => Convert.ToDecimal(v));
                case Aggregate.Max:
                    // Min and Max sort with CompareValues, so values of mixed types compare as
                    // text. Max takes the last element after sorting.
                    return list.OrderBy(v => v, Comparer<object>.Create(CompareValues)).Last();
                case Aggregate.Min:
                    return list.OrderBy(v => v, Comparer<object>.Create(CompareValues)).First();
                case Aggregate.Last:
                    // Last and the default branch return the last or first present value in source
                    // row order, not sorted order.
                    return list[list.Count - 1];
                default:
                    return list[0];
            }
        }

        private static object Cell(object value)
        {
            // Results become text in the current culture, so a decimal 2.5 may read "2,5". DBNull
            // stays, so an empty cell remains distinct from empty text.
            return value == DBNull.Value ? value : Convert.ToString(value);
        }

        private static object[] Key(DataRow row, string[] fields)
        {
            return fields.Select(f => row[f]).ToArray();
        }

        private static string Text(object value)
        {
            return Convert.ToString(value);
        }

        private static int CompareValues(object a, object b)
        {
            bool nullA = a == null || a == DBNull.Value, nullB = b == null || b == DBNull.Value;
            // Null and DBNull are equal to each other and sort before any value.
            if (nullA || nullB)
                return nullA == nullB ? 0 : (nullA ? -1 : 1);
            if (a.GetType() == b.GetType() && a is IComparable)
                return ((IComparable)a).CompareTo(b);
            // Values of one comparable type use their own order. Any other pair compares as
            // ordinal text, so int 5 against long 10 compares "5" with "10" and puts 10 first.
            return string.CompareOrdinal(Text(a), Text(b));
        }

        /// <summary>
        /// Orders and matches keys value by value: values of one type by their own order, others by text.
        /// </summary>
        private class KeyComparer : IComparer<object[]>, IEqualityComparer<object[]>
        {
            public readonly ItemComparer Item = new ItemComparer();

            public int Compare(object[] x, object[] y)
            {
                // Values are compared position by position; a shorter key that matches the start
                // of a longer one sorts first.
                for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                {
                    int c = CompareValues(x[i], y[i]);
                    if (c != 0)
                        return c;
                }
                return x.Length.CompareTo(y.Length);
            }

            public bool Equals(object[] x, object[] y)
            {
                return Compare(x, y) == 0;
            }

            public int GetHashCode(object[] key)
            {
                // Combines the per-value hashes with 17 and 31; the arithmetic wraps on overflow
                // in the default unchecked context.
                return key.Aggregate(17, (h, v) => h * 31 + Item.GetHashCode(v));
            }
        }

        private class ItemComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return CompareValues(x, y) == 0;
            }

            public int GetHashCode(object value)
            {
                // Null and DBNull share hash 0, matching their comparing equal.
                return value == null || value == DBNull.Value ? 0 : value.GetHashCode();
            }
        }
    }
}
