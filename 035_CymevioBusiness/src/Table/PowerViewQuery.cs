/*
 * Loads the rows of a view definition into a table built from its column list, then optionally
 * appends footer rows holding aggregates of the numeric columns. Each footer entry gives one row,
 * whose numeric cells are filled by the inherited ComputeData using that entry's aggregate over
 * the loaded rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Provider;
using System.Data;
using System.Data.SqlClient;
using Cymevio.Database.Data;

namespace Cymevio.Table.Core
{
    public partial class PowerViewQuery : PivotTableQuery
    {
        public DataTable GetViewData(DatabaseProvider provider,PowerView pview)
        {
            if ((pview.SourceTable == string.Empty) &&
               (pview.SourceQuery == string.Empty))
            {
                return new DataTable(pview.Name);
            }

            // The schema comes from the definition's columns, including any expression columns,
            // and is passed to ExecuteQuery together with the source query.
            DataTable dateTable = new DataTable(pview.SourceTable);

            foreach (ColumnInfo ci in pview.Columns)
            {
                DataColumn col = new DataColumn(ci.ColumnName, ci.DataType, ci.Expression);
                dateTable.Columns.Add(col);
            }
            DataTable table = provider.ExecuteQuery(dateTable, pview.Name, pview.SourceQuery);

            if (pview.Footers.Count > 0)
            {
                // All footer rows are computed before any is added, so no footer's aggregate
                // includes an earlier footer row.
                List<DataRow> footerRows = new List<DataRow>(pview.Footers.Count);

                foreach (FooterDataField c in pview.Footers)
                {
                    DataRow newrow = table.NewRow();
                    foreach (DataColumn col in table.Columns)
                    {
                        // FilterColumn returns false for numeric types, so only numeric columns
                        // receive footer values; other cells are left unset.
                        if (!FilterColumn(col))
                        {
                            object value = this.ComputeData(table, "", col.ColumnName, c.Aggregate);
                            newrow[col.ColumnName] = value;
                        }
                    }

                    footerRows.Add(newrow);
                }

                foreach (DataRow fr in footerRows)
                {
                    table.Rows.Add(fr);
                }

            }
            return dateTable;
        }


        private Boolean FilterColumn(DataColumn col)
        {
            // True means the column is skipped; byte and unsigned integer types count as
            // non-numeric here.
            if (col.DataType == typeof(Double) || col.DataType == typeof(Int32) || col.DataType == typeof(Int64)
               || col.DataType == typeof(float) || col.DataType == typeof(decimal)
               || col.DataType == typeof(Int16) || col.DataType == typeof(float)
               )
            {
                return false;
            }
            return true;
        }
    }
}
