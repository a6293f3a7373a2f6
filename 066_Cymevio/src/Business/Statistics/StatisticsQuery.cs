/*
 * Builds a summary table of descriptive statistics for chosen numeric columns of a source
 * DataTable. ComputeStatistics creates one double column per statistics field and one row per
 * StatisticMethods value, then fills each cell from a StatisticsTable built over that column's
 * non-null values, which GetData collects. The small helpers classify aggregates and column types
 * or pull a typed array out of rows.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Data;
using Cymevio.Common.Utility;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Statistics.Data;
using Cymevio.Statistics.Logic;

namespace Cymevio.Business.Statistics
{
    public class StatisticsQuery : PivotTableQuery
    {
        /// <summary>
        /// Returns a table named after sta.Name without directory or extension, so
        /// "C:\\data\\sales.sta" gives "sales"; when SourceTable is empty that table has no columns
        /// or rows and the source table is never read.
        /// </summary>
        public DataTable ComputeStatistics(DataTable table, StatisticsData sta)
        {
            if (sta.SourceTable == string.Empty) return new DataTable(System.IO.Path.GetFileNameWithoutExtension(sta.Name));

            DataTable resultTable = new DataTable(System.IO.Path.GetFileNameWithoutExtension(sta.Name));
            resultTable.BeginInit();
            // The first column holds the method name of each row; it is a string column because no
            // type is given.
            resultTable.Columns.Add("Statistic");
            // Adding two fields with the same FieldName makes Columns.Add throw, since column
            // names in a DataTable must be unique.
            foreach (StaDataField fd in sta.StaItems)
            {
                DataColumn col = new DataColumn(fd.FieldName, typeof(double));
                resultTable.Columns.Add(col);
            }
            resultTable.EndInit();
            try
            {
                // Rows are created in the declared order of StatisticMethods, so Count is the
                // first row and P_Value the last.
                Array arr = Enum.GetValues(typeof(StatisticMethods));
                // The dictionary lets the per-field loop below find each method's row directly
                // instead of searching the rows by name.
                Dictionary<StatisticMethods,DataRow> dict = new Dictionary<StatisticMethods, DataRow>(arr.Length);
                foreach (StatisticMethods method in arr)
                {
                    DataRow newRow = resultTable.NewRow();
                    newRow[0] = method.ToString();
                    resultTable.Rows.Add(newRow);
                    dict.Add(method, newRow);
                }
                // Load mode is switched on only after the rows exist; the finally block switches
                // it off even when a conversion or lookup throws.
                resultTable.BeginLoadData();
                List<string> strList = new List<string>();
                foreach (StaDataField fd in sta.StaItems)
                {
                    // Fields with an empty name get no statistics, so their cells stay DBNull in
                    // every row.
                    if (fd.FieldName == string.Empty) continue;
                    DataColumn col = resultTable.Columns[fd.FieldName];
                    DataColumn sourceCol = table.Columns[fd.FieldName];
                    // One StatisticsTable per field holds that column's values, and every method
                    // row reads its number from it.
                    StatisticsTable<double> stable = new StatisticsTable<double>(GetData(table, sourceCol));
                    foreach (StatisticMethods method in arr)
                    {
                        DataRow row = dict[method];
                        switch (method)
                        {
                            case StatisticMethods.Mean:
                                row[col] = stable.Mean;
                                break;
                            case StatisticMethods.Median:
                                row[col] = stable.Median;
                                break;
                            case StatisticMethods.Minimum:
                                row[col] = stable.Minimum;
                                break;
                            case StatisticMethods.Mode:
                                row[col] = stable.Mode;
                                break;
                            case StatisticMethods.Maximum:
                                row[col] = stable.Maximum;
                                break;
                            case StatisticMethods.HighestFrequency:
                                row[col] = stable.HighestFrequency;
                                break;
                            case StatisticMethods.Kurtosis:
                                row[col] = stable.Kurtosis;
                                break;
                            case StatisticMethods.KurtosisExcess:
                                row[col] = stable.KurtosisExcess;
                                break;
                            case StatisticMethods.Range:
                                row[col] = stable.Range;
                                break;
                            case StatisticMethods.Skewness:
                                row[col] = stable.Skewness;
                                break;
                            case StatisticMethods.ScarcestValue:
                                row[col] = stable.ScarcestValue;
                                break;
                            case StatisticMethods.SampleVariance:
                                row[col] = stable.VarianceSample;
                                break;
                            case StatisticMethods.PopulationVariance:
                                row[col] = stable.VariancePop;
                                break;
                            case StatisticMethods.SmallestFrequency:
                                row[col] = stable.SmallestFrequency;
                                break;
                            case StatisticMethods.StandardDeviationSample:
                                row[col] = stable.StandardDevSample;
                                break;
                            case StatisticMethods.StandardDeviationPopulation:
                                row[col] = stable.StandardDevPop;
                                break;
                            case StatisticMethods.StandardErrorOfTheMean:
                                row[col] = stable.StandardError;
                                break;
                            case StatisticMethods.Sum:
                                row[col] = stable.Sum;
                                break;
                            // The Count row takes SampleSize, which counts only the non-null
                            // values GetData kept, not all rows of the source table.
                            case StatisticMethods.Count:
                                row[col] = stable.SampleSize;
                                break;
                            case StatisticMethods.P_Value:
                                row[col] = stable.P_Value;
                                break;
                            // A method with no case here leaves its cell DBNull.
                            default:
                                break;
                        }
                    }
                }
            }
            finally
            {
                resultTable.EndLoadData();
            }
            return resultTable;
        }

        private double[] GetData(DataTable table, DataColumn col)
        {
            List<double> list = new List<double>();
            foreach (DataRow row in table.Rows)
            {
                object o = row[col];
                if (o == null || o == DBNull.Value)
                    continue;
                list.Add(Convert.ToDouble(o));
            }
            return list.ToArray();
        }


        /// <summary>
        /// Returns true only for Count, CountDistinct, Min and Max, and false for every other
        /// aggregate.
        /// </summary>
        private bool FilterAggregation(Aggregate agg)
        {
            if (agg == Aggregate.Count || agg == Aggregate.CountDistinct || agg == Aggregate.Min || agg == Aggregate.Max)
                return true;
            return false;
        }

        /// <summary>
        /// Returns false for double, int, long, float, decimal and short columns and true for any
        /// other type, such as string or DateTime.
        /// </summary>
        private bool FilterColumn(DataColumn col)
        {
            if (col.DataType == typeof(double) || col.DataType == typeof(int) ||
                col.DataType == typeof(long) || col.DataType == typeof(float)
                || col.DataType == typeof(decimal) || col.DataType == typeof(short) || col.DataType == typeof(float))
                return false;
            return true;
        }

        /// <summary>
        /// Field&lt;T&gt; throws for a DBNull cell when T is a non-nullable value type, so a
        /// nullable T is needed for columns that may hold nulls.
        /// </summary>
        public static T[] GetDataArray<T>(DataRow[] rows, string fieldName)
        {
            return rows.Select(x => x.Field<T>(fieldName)).ToArray();
        }
    }

}
