/*
 * Builds a summary table for a statistics definition. Each listed source field becomes one row,
 * and each supported aggregate becomes one column holding that aggregate over all source rows. The
 * data comes from the definition's SourceQuery, or from every row of SourceTable when no query is
 * given. The aggregates are computed by the inherited ComputeData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cymevio.Database.Query.PivotTable;
using System.Data;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Business.Statistics
{
    public class StatisticsQuery : PivotTableQuery
    {

        public DataTable GetStatisticsData(DatabaseProvider provider,StatisticsData sta)
        {
            // With neither a table nor a query, an empty table named after the definition is
            // returned without querying the database.
            if ((sta.SourceTable == string.Empty) &&
               (sta.SourceQuery == string.Empty))
            {
               return new DataTable(sta.Name);
            }
            // A non-empty SourceQuery takes precedence over SourceTable; for example, SourceTable
            // "Orders" with no query runs "select * from Orders".
            DataTable table = provider.ExecuteQuery(sta.Name, sta.SourceQuery != string.Empty ? sta.SourceQuery : "select * from " + sta.SourceTable);
            DataTable newTable = new DataTable(sta.Name);
            newTable.BeginInit();
            DataColumn column = new DataColumn("Field", typeof(string));
            newTable.Columns.Add(column);
            // Adds one object column per Aggregate value except the four excluded ones, named by
            // the enum name. The row loop below applies the same exclusions, so every column name
            // it writes exists here.
            foreach (Aggregate agg in Enum.GetValues(typeof(Aggregate)))
            {
                if ((agg != Aggregate.Custom) &&
                    (agg != Aggregate.CountDistinct) &&
                    (agg != Aggregate.DistinctCount) &&
                    (agg != Aggregate.First))
                {
                    DataColumn col = new DataColumn(agg.ToString(), typeof(object));
                    newTable.Columns.Add(col);
                }
            }
            newTable.EndInit();
            try
            {
                newTable.BeginLoadData();
                // Keyed by field name: a field listed twice makes Add throw, and entries with an
                // empty name are skipped.
                Dictionary<string, DataRow> newRows = 
                    new Dictionary<string,DataRow>(sta.StaItems.Count);
                foreach (StaDataField c in sta.StaItems)
                {
                    if (c.FieldName != string.Empty)
                    {
                        DataRow newrow = newTable.NewRow();
                        newRows.Add(c.FieldName, newrow);
                        newrow[0] = c.FieldName;
                        foreach (Aggregate agg in Enum.GetValues(typeof(Aggregate)))
                        {
                            if ((agg != Aggregate.Custom) &&
                                (agg != Aggregate.CountDistinct) &&
                                (agg != Aggregate.DistinctCount) &&
                                (agg != Aggregate.First))
                            {
                                string columnName = agg.ToString();
                                // The empty string is passed as the filter, so each aggregate
                                // covers every row the query returned.
                                object value = this.ComputeData(table, "", c.FieldName, agg);
                                newrow[columnName] = value;
                            }
                        }
                    }
                }
                List<DataRow> footerRows = new List<DataRow>(sta.StaItems.Count);
           
                // Rows are added to the table only after all their values have been computed.
                foreach (DataRow fr in newRows.Values)
                {
                    newTable.Rows.Add(fr);
                }


                foreach (DataRow fr in footerRows)
                {
                    newTable.Rows.Add(fr);
                }


            }
            finally
            {
                // Placed in finally so load mode is ended even when ComputeData throws.
                newTable.EndLoadData();
            }
            return newTable;
        }

        private Boolean FilterColumn(DataColumn col)
        {
            // Returns false for the listed numeric types and true for every other type.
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
