/*
 * Turns the configuration of one monitor item into a DataTable for display. GetData picks the
 * source: the parent group's data, the item's own GetMonitorData, a Mongo command, or an SQL query
 * whose result is then reshaped by the step named in Function. The reshaping methods either
 * collapse rows into a single-row table with one column per distinct key (counts, sums, rotation)
 * or rewrite cell text or column names in place and return the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using Cymevio.Business.Framework;
using Cymevio.Common.Utility;
using Cymevio.Database.Logic;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Common.Framework;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Monitoring.Logic
{
    public class DataManager
    {
        public MonitorSubData monItem;

        public DataManager() {
        }

        /// <summary>
        /// A null provider yields an empty table rather than null. The Mongo branch returns
        /// straight away, so Function post-processing never runs on Mongo results.
        /// </summary>
        public DataTable GetData(DatabaseProvider provider, MonitorSubData monItem)
        {
            DataTable dt =null;

            if (provider==null )
                return new DataTable();

            if (monItem.UseParentData)
            {
                // The group's data is fetched first; with UseOriginalResult the group's
                // OriginalResultTable then replaces it.
                dt = monItem.MonitorGroup.GetMonitorData(provider);

                if (monItem.UseOriginalResult)
                    dt = monItem.MonitorGroup.OriginalResultTable;
            }
            else
            {
                if (monItem.DataQuery == string.Empty)
                    dt = monItem.GetMonitorData(provider);
                else
                {
                    if (provider.ProviderType == Provider.ProviderType.Mongo)
                    {
                        MongoProvider mp = (MongoProvider)provider;
                        var query = new JsonQueryData();
                        query.Init(monItem.DataQuery, "", 0, 0);
                        return mp.ExecuteCommandAsTable(query);
                    }
                    dt = provider.ExecuteQuery(monItem.DataQuery);


                    // Function names are matched exactly and case-sensitively; an unknown name
                    // leaves the query result unchanged.
                    if (monItem.Function != string.Empty)
                    {
                        if (monItem.Function == "COUNT")
                        {
                            dt = CountOfColumn(dt, monItem.ColumnName);
                        }
                        else if (monItem.Function == "SUM")
                        {
                            dt = SumOfColumn(dt, monItem.ColumnName, monItem.ValueColumnName);
                        }
                        else if (monItem.Function == "RemoveParentheses")
                        {
                            dt = RemoveParentheses(dt);
                        }
                        else if (monItem.Function == "RemoveColumnHeader")
                        {
                            dt = RemoveColumnHeader(dt, monItem.ColumnHeaderToRemove);
                        }
                        else if (monItem.Function == "RotateRowsToColumn")
                        {
                            dt = RotateRowToColumn(dt, monItem);
                        }
                    }
                }
            }

            return dt;
        }


        /// <summary>
        /// Counts rows per file name found in columnName and returns one row with a Double column
        /// per name. Byte arrays are read as UTF-8; empty values, including DBNull whose ToString
        /// is empty, are skipped. Example: C:\data\a.mdf, D:\a.mdf and b.ldf give a.mdf = 2 and
        /// b.ldf = 1; a value without a path counts as itself.
        /// </summary>
        public DataTable CountOfColumn(DataTable table, string columnName)
        {
            Dictionary<string, double> dict = new Dictionary<string, double>();
           
            foreach (DataRow dr in table.Rows)
            {
                object columnData = dr[columnName];
                string columnValue = "";

                if (columnData is Byte[])
                    columnValue = Encoding.UTF8.GetString(((Byte[])columnData));
                else
                    columnValue = columnData.ToString();

                if (columnValue == string.Empty)
                    continue;
                
                double v = 0;
                string fileName = Path.GetFileName(columnValue);

                if (dict.TryGetValue(fileName, out v))
                    dict[fileName] = v + 1;
                else
                    dict.Add(fileName, 1);
            }

            DataTable resultTable = new DataTable(table.TableName);

            foreach (string s in dict.Keys)
                resultTable.Columns.Add(s, System.Type.GetType("System.Double"));

            DataRow drNew = resultTable.NewRow();
            resultTable.Rows.Add(drNew);

            foreach (string s in dict.Keys)
            {
                double val = dict[s];
                drNew[s] = val;
            }                       

            return resultTable;
        }


        /// <summary>
        /// Groups rows by the text in nameColumn and sums valueColumn per group, returning one row
        /// with a Double column per group name. Example: rows (db1, 10), (db2, 5), (db1, 2.5) give
        /// db1 = 12.5 and db2 = 5.
        /// </summary>
        public DataTable SumOfColumn(DataTable table,string nameColumn, string valueColumn)
        {
            Dictionary<string, double> dict = new Dictionary<string, double>();

            foreach (DataRow dr in table.Rows)
            {
                object columnName = dr[nameColumn];
                object columnValue = dr[valueColumn];
                
                double val = 0;

                // DBNull adds 0 but still registers the name; any other value goes through
                // Double.Parse on its string form, which follows the current culture and throws on
                // non-numeric text.
                if (columnValue != DBNull.Value) {
                    val = Double.Parse(columnValue.ToString());
                }

                string columnValueAsString = "";

                if (columnName is Byte[])
                    columnValueAsString = Encoding.UTF8.GetString(((Byte[])columnName));
                else
                    columnValueAsString = columnName.ToString();

                // Rows with an empty name are dropped only after their value has been parsed, so a
                // non-numeric value still throws for them.
                if (columnValueAsString == string.Empty) {
                    continue;
                }
                
                double v = 0;

                if (dict.TryGetValue(columnValueAsString, out v)) {
                    dict[columnValueAsString] = v + val;
                } else
                    dict.Add(columnValueAsString, val);
            }

            DataTable resultTable = new DataTable(table.TableName);

            foreach (string s in dict.Keys)
                resultTable.Columns.Add(s, System.Type.GetType("System.Double"));

            DataRow drNew = resultTable.NewRow();
            resultTable.Rows.Add(drNew);

            foreach (string s in dict.Keys) {
                double val = dict[s];
                drNew[s] = val;
            }

            return resultTable;
        }

        /// <summary>
        /// Cuts each cell at the first '(' and also drops the character just before it: "abc (x)"
        /// becomes "abc", "abc(x)" becomes "ab", and "(x)" becomes empty through Math.Max. The
        /// table is changed in place and returned.
        /// </summary>
        public DataTable RemoveParentheses(DataTable table) {
            foreach (DataRow dr in table.Rows) {
                foreach (DataColumn dc in table.Columns) {
                    string s = dr[dc].ToString();
                    int idx = s.IndexOf('(');
                    if (idx != -1)
                        dr[dc] = s.Substring(0, Math.Max(idx - 1, 0));
                }
            }
            return table;
        }

        /// <summary>
        /// Turns name/value rows into one row with a column per name. RotateColumns must hold at
        /// least two comma-separated field names, name field first, or the [1] index throws.
        /// Example: RotateColumns "Counter,Value" and rows (reads, 10), (writes, 4) give Int64
        /// columns reads = 10 and writes = 4.
        /// </summary>
        public DataTable RotateRowToColumn(DataTable table, MonitorSubData item)
        {
            string fieldName = item.RotateColumns.Split(',')[0];
            string fieldValue = item.RotateColumns.Split(',')[1]; 

            var fieldCollection = item.OmitFields.Split(',');

            DataTable resultTable = new DataTable();

            resultTable.BeginInit();
            resultTable.BeginLoadData();
            DataRow drNew = resultTable.NewRow();
            resultTable.Rows.Add(drNew);

            foreach (DataRow dr in table.Rows)
            {
                string columnName = dr[fieldName].ToString();

                // OmitFields is split on commas and compared against the whole name, not
                // substrings.
                if (fieldCollection.Contains(columnName))
                    continue;

                if (item.ColumnHeaderToRemove != String.Empty)
                    columnName = columnName.Replace(item.ColumnHeaderToRemove, "");

                // Values must parse as long, and a name repeating across rows makes Columns.Add
                // throw because that column already exists.
                long val = long.Parse(dr[fieldValue].ToString());
               
                // The row was added before any column, so each new column starts as DBNull in it
                // and is filled on the next line.
                resultTable.Columns.Add(columnName, System.Type.GetType("System.Int64"));
                drNew[columnName] = val;
            }

            resultTable.EndInit();
            resultTable.EndLoadData();

            return resultTable;
        }

        /// <summary>
        /// Renames every column by deleting text from its name; text must not be empty, since
        /// String.Replace throws on an empty search string.
        /// </summary>
        public DataTable RemoveColumnHeader(DataTable table, string text)
        {
            foreach (DataColumn dr in table.Columns)
            {
                dr.ColumnName = dr.ColumnName.Replace(text, "");
            }
            return table;
        }
    }
}
