using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cymevio.Table.Core
{
    /// <summary>
    /// Power views over a table already read: the view's columns (expression columns computed by
    /// the DataTable) filled from the source rows, and the footer aggregates.
    /// </summary>
    public partial class PowerViewQuery
    {
        /// <summary>
        /// The view table (named like the source) in a DataSet that also holds its footers as the
        /// table "&lt;name&gt;Footer": one row per footer, its aggregate over each numeric column.
        /// </summary>
        public DataTable GetViewData(PowerView pview, DataTable table)
        {
            DataTable view = View(table, pview.Columns.Select(c => new DataColumn(c.ColumnName, c.DataType, c.Expression)));
            DataSet ds = new DataSet();
            ds.Tables.Add(view);
            if (pview.Footers.Count > 0)
            {
                DataTable footers = view.Clone();
                footers.TableName = view.TableName + "Footer";
                foreach (DataColumn col in footers.Columns)
                {
                    col.Expression = string.Empty;
                    col.DataType = typeof(string);
                }
                foreach (FooterDataField footer in pview.Footers)
                {
                    DataRow row = footers.NewRow();
                    foreach (DataColumn col in view.Columns)
                        if (!FilterColumn(col))
                            row[col.ColumnName] = Convert.ToString(ComputeData(view, string.Empty, col.ColumnName, footer.Aggregate));
                    footers.Rows.Add(row);
                }
                ds.Tables.Add(footers);
            }
            return view;
        }

        /// <summary>
        /// A DataSet holding the view table under the definition's SourceTable name, the footer rows
        /// after the data rows: the footer's text in the first column when it takes text, its value
        /// (Expression, else Aggregate of its column, over the rows its Filter selects) in its column.
        /// </summary>
        public DataSet GetViewData(Data.PowerView pview, DataTable table)
        {
            DataTable view = View(table, pview.Columns.Select(c => new DataColumn(c.ColumnName, c.DataType, c.Expression)));
            view.TableName = pview.SourceTable;
            List<DataRow> footerRows = new List<DataRow>();
            foreach (Data.FooterDataField footer in pview.Footers)
            {
                string filter = footer.Filter ?? string.Empty;
                object value = footer.Expression != string.Empty ? view.Compute(footer.Expression, filter)
                    : ComputeData(view, filter, footer.ColumnName, footer.Aggregate);
                DataRow row = view.NewRow();
                if (view.Columns.Count > 0 && view.Columns[0].DataType == typeof(string) && view.Columns[0].Expression == string.Empty)
                    row[0] = footer.DisplayText;
                if (view.Columns.Contains(footer.ColumnName) && value != DBNull.Value)
                    row[footer.ColumnName] = value;
                footerRows.Add(row);
            }
            foreach (DataRow row in footerRows)
                view.Rows.Add(row);
            DataSet ds = new DataSet();
            ds.Tables.Add(view);
            return ds;
        }

        /// <summary>
        /// The given columns (all the source's when none is given), filled from the source rows
        /// column by column; expression columns compute themselves.
        /// </summary>
        private static DataTable View(DataTable table, IEnumerable<DataColumn> columns)
        {
            DataTable view = new DataTable(table.TableName);
            foreach (DataColumn col in columns)
                view.Columns.Add(col);
            if (view.Columns.Count == 0)
                foreach (DataColumn col in table.Columns)
                    view.Columns.Add(col.ColumnName, col.DataType);
            DataColumn[] copied = view.Columns.Cast<DataColumn>().Where(c => c.Expression == string.Empty && table.Columns.Contains(c.ColumnName)).ToArray();
            foreach (DataRow source in table.Rows)
            {
                DataRow row = view.NewRow();
                foreach (DataColumn col in copied)
                    row[col] = source[col.ColumnName];
                view.Rows.Add(row);
            }
            return view;
        }
    }
}
