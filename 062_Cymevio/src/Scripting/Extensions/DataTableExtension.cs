/*
 * Static helpers, registered under the "Data" extension name, that compute over DataTables, turn
 * them into XML, HTML, JSON or CSV (as strings or files), read tables back from XML or
 * comma-separated files, and filter, copy, merge or select their rows. A second group moves data
 * between object sequences and tables by reflection: Where builds a table from T's properties,
 * filters it with DataTable.Select and maps the chosen rows back through ToList. The methods share
 * no mutable state; the static CSS string is read by WriteToHtml alone. DataSetLinqOperators
 * passes sequences to ObjectShredder<T>.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using Cymevio.Database.Engine.Csv;
using Newtonsoft.Json;
using System.Xml.XPath;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Data")]
    public class DataTableExtension : BaseExtension
    {
        /// <summary>
        /// Style rules for tables of class 'Blue'. WriteToHtml embeds them in the page head. ToHtml
        /// sets the same class but writes no style block, so its output has none of these rules.
        /// </summary>
        static string cssStyle = @"<style type='text/css'>
table.Blue {
  font-family: Arial, Helvetica, sans-serif;
  border: 1px solid #444444;
  width: 100%;
  text-align: center;
  border-collapse: collapse;
}
    table.Blue td, table.Blue th
    {
        border: 2px solid #DEDEDE;
  padding: 4px 4px;
    }
    table.Blue tbody td {
  font-size: 13px;
  font-weight: bold;
}
table.Blue tr:nth-child(even) {
background: #D0E4F5;
}
table.Blue thead
{
    background: #0B6FA4;
  border-bottom: 2px solid #444444;
}
table.Blue thead th {
  font-size: 15px;
font-weight: bold;
color: #FFFFFF;
  text-align: center;
border-left: 2px solid #DEDEDE;
}
table.Blue thead th:first-child {
    border-left: none;
}

table.Blue tfoot
{
    font-size: 14px;
    font-weight: bold;
    color: #333333;
  background: #D0E4F5;
  border-top: 2px solid #444444;
}
table.Blue tfoot td {
  font-size: 14px;
}
</style>";

        /// <summary>
        /// DataTable.Compute evaluates an aggregate expression such as "Sum(Price)" over the rows
        /// that match the filter expression, using the DataColumn.Expression syntax.
        /// </summary>
        public static object Compute(DataTable table, string expression, string filter)
        {
            return table.Compute(expression, filter);
        }

        public static object ComputeColumn(DataTable table, string columnName, string expression)
        {
            // Setting Expression turns the column into a computed column. A column name that is
            // not found gives a null indexer result, so this line throws. The same table is
            // returned, changed in place.
            table.Columns[columnName].Expression = expression;
            return table;
        }

        public static object Transform(DataTable table, string fileName, string xsltFile)
        {
            using (MemoryStream MS = new MemoryStream())
            {
                // The table is serialized into memory first so that the XSLT can read it as an
                // XPath document.
                table.WriteXml(MS);
                // WriteXml leaves the stream at its end; without rewinding, XPathDocument would
                // read nothing.
                MS.Position = 0;
                XPathDocument XD = new XPathDocument(MS);
                XslCompiledTransform T = new XslCompiledTransform();
                // The stylesheet is loaded again from disk on each call.
                T.Load(xsltFile);
                using (XmlTextWriter WD = new XmlTextWriter(fileName, Encoding.UTF8))
                {
                    T.Transform((IXPathNavigable)XD, null, (XmlWriter)WD);
                    WD.Close();
                }
            }

            // The result goes only to fileName, so the script always receives null.
            return null;
        }

        public static string ToXml(DataTable table)
        {
            string retVal = string.Empty;
            using (var sw = new StringWriter())
            {
                // WriteXml with only a writer omits the schema, so column types are not carried in
                // the string.
                table.WriteXml(sw);
                retVal = sw.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Builds the whole page in memory. Headings are written as td cells in the first row, not
        /// th cells inside thead.
        /// </summary>
        public static string ToHtml(DataTable dt)
        {
            var htmlString = new StringBuilder();

            htmlString.Append("<!DOCTYPE html>");
            htmlString.Append("<html>");
            htmlString.Append("<head>");
            htmlString.Append("<meta charset='UTF-8'>");
            htmlString.Append("<title>");
            htmlString.Append("</title>");
            htmlString.Append("</head>");
            htmlString.Append("<body>");
            htmlString.Append("<table border='1' class='Blue'>");
            // Add the headings
            htmlString.Append("<tr>");
            foreach (DataColumn column in dt.Columns)
            {
                htmlString.Append("<td>");
                htmlString.Append(WebUtility.HtmlEncode(column.ColumnName));
                htmlString.Append("</td>");
            }
            htmlString.Append("</tr>");

            // Now add the data
            foreach (DataRow row in dt.Rows)
            {
                htmlString.Append("<tr>");
                foreach (DataColumn column in dt.Columns)
                {
                    htmlString.Append("<td>");
                    var value = row[column.ColumnName];
                    // Both checks are needed: a DBNull in a byte[] column fails the second test
                    // and falls through to the text branch, which gives an empty cell. The image
                    // is labelled PNG whatever the bytes hold.
                    if (column.DataType == typeof(System.Byte[]) && value is byte[])
                    {
                        byte[] bArray = (byte[])value;
                        var r = "<img src='data:image/png;base64," + Convert.ToBase64String(bArray) + "'/>";
                        htmlString.Append(r);
                    }
                    else
                    {
                        // Convert.ToString turns DBNull into an empty string. HtmlEncode escapes
                        // <, >, & and quotes so that cell text cannot break the markup.
                        htmlString.Append(WebUtility.HtmlEncode(Convert.ToString(value)));
                    }

                    htmlString.Append("</td>");
                }

                htmlString.Append("</tr>");
            }

            htmlString.Append("</table>");
            htmlString.Append("</body>");
            htmlString.Append("</html>");
            return htmlString.ToString();
        }

        public static string ToJson(DataTable table)
        {
            string res = JsonConvert.SerializeObject(table, Newtonsoft.Json.Formatting.Indented);
            // Wraps the row array in an object keyed by the table name, e.g. "Orders" gives
            // {"Orders":[ ... ]}. The name is inserted as-is, not JSON-escaped.
            res = "{\"" + table.TableName + "\":" + res + "}";
            return res;
        }

        public static string ToJsonArray(DataTable table)
        {
            // Newtonsoft's DataTable converter writes one JSON object per row, with one property
            // per column.
            return JsonConvert.SerializeObject(table, Newtonsoft.Json.Formatting.Indented);
        }

        public static string ToCsv(DataTable dt, string separator)
        {
            return CsvFileManager.ToCsv(dt, separator);
        }

        public static object ReadFromXml(string tableName, string filePath)
        {
            DataSet ds = new DataSet();
            // ReadXml infers the schema when the file has none.
            ds.ReadXml(filePath);
            // Only the first table in the file is returned; a file with no tables yields an empty
            // table under the given name.
            DataTable table = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable(tableName);
            if (!String.IsNullOrEmpty(tableName))
                table.TableName = tableName;
            return table;
        }

        public static DataTable ReadFromCsv(string tableName, string strFilePath)
        {
            // Columns added by name only default to string, so every value read here stays text.
            DataTable table = new DataTable(tableName);
            using (StreamReader sr = new StreamReader(strFilePath))
            {
                // Fields are split at every comma, with no quote handling. An empty file makes
                // ReadLine return null, so the first line throws.
                string[] headers = sr.ReadLine().Split(',');
                foreach (string header in headers)
                    table.Columns.Add(header);
                while (!sr.EndOfStream)
                {
                    string[] rows = sr.ReadLine().Split(',');
                    DataRow dr = table.NewRow();
                    // The header count drives the loop: a data line with fewer fields throws
                    // IndexOutOfRangeException, and extra fields are dropped.
                    for (var i = 0; i < headers.Length; i++)
                    {
                        dr[i] = rows[i];
                    }
                    table.Rows.Add(dr);
                }
            }
            return table;
        }

        public static void WriteToXml(DataTable table, string tableName, string filePath)
        {
            // Renames the caller's own table, not a copy; the name becomes the row element name in
            // the XML.
            if (!String.IsNullOrEmpty(tableName))
                table.TableName = tableName;
            table.WriteXml(filePath);
        }

        public static void WriteToCsv(DataTable table, string filePath)
        {
            CsvFileManager.WriteCsv(table, filePath);
        }

        public static void WriteToHtml(DataTable table, string filePath)
        {
            // The false argument overwrites any existing file. The head goes out first, then one
            // line per header and data row.
            using (var sw = new StreamWriter(filePath, false))
            {
                var htmlString = new StringBuilder();
                htmlString.Append("<!DOCTYPE html>");
                htmlString.Append("<html>");
                htmlString.Append("<head>");
                htmlString.Append("<meta charset='UTF-8'>");
                htmlString.Append("<title>");
                htmlString.Append("</title>");
                htmlString.Append(cssStyle);
                htmlString.Append("</head>");
                htmlString.Append("<body>");
                sw.WriteLine(htmlString.ToString());
                string htmlLine = "<table class='Blue'>";
                htmlLine += "<tr>"; // Make the header row
                for (int col = 0; col < table.Columns.Count; col++)
                {
                    htmlLine += "<td>" + WebUtility.HtmlEncode(table.Columns[col].ColumnName) + "</td>";
                }
                htmlLine += "</tr>";
                sw.WriteLine(htmlLine);

                //write the contents
                foreach (DataRow row in table.Rows)
                {
                    htmlLine = "<tr>";
                    for (int col = 0; col < table.Columns.Count; col++)
                        if (!Convert.IsDBNull(row[col]))
                            htmlLine += "<td>" + WebUtility.HtmlEncode(row[col].ToString()) + "</td>";
                        else
                            htmlLine += "<td></td>";

                    htmlLine += "</tr>";
                    sw.WriteLine(htmlLine);
                }

                htmlLine = "</table>";
                htmlLine += "</body></html>";
                //Write the closing tags
                sw.WriteLine(htmlLine);
            }
        }

        public static void WriteToJson(DataTable table, string filePath)
        {
            string res = JsonConvert.SerializeObject(table, Newtonsoft.Json.Formatting.Indented);
            // Same wrapping as ToJson. File.WriteAllText replaces any existing file.
            res = "{\"" + table.TableName + "\":" + res + "}";

            File.WriteAllText(filePath, res);
        }

        public static void Merge(DataTable source1, DataTable source2)
        {
            // Merge changes source1 in place. Rows with a matching primary key are updated, other
            // rows are appended, and columns missing from source1 are added.
            source1.Merge(source2);            
        }

        public static DataTable Copy(DataTable table)
        {
            // Copy duplicates both the schema and the rows, so later edits do not reach the source
            // table.
            return table.Copy();
        }

        public static DataRow[] Select(DataTable table, string filterExpression, string sort)
        {
            // Returns the table's own rows, not copies. The sort string has the form "Name ASC,
            // Age DESC".
            return table.Select(filterExpression, sort);
        }

        public static List<object> GetValuesAsList(DataTable table, string column)
        {
            List<object> res = new List<object>();
            int columnIndex = -1;
            int tmpIndex = 0;
            // Case-insensitive search that stops at the first match, e.g. "name" finds the column
            // "Name".
            foreach (var c in table.Columns)
            {
                if (((DataColumn)c).ColumnName.Equals(column, StringComparison.OrdinalIgnoreCase))
                {
                    columnIndex = tmpIndex;
                    break;
                }

                tmpIndex++;
            }
            
            if (columnIndex == -1)
            {
                throw new Exception("Could not find the column:" + column);
            }
                
            foreach (DataRow row in table.Rows)
            {
                // Null cells arrive as DBNull.Value, not as null.
                res.Add(row[columnIndex]);
            }

            return res;
        }

        public static object GetRowValue(DataTable table, string column, int rowIndex )
        {
            int columnIndex = -1;
            int tmpIndex = 0;
            foreach (var c in table.Columns)
            {
                if (((DataColumn)c).ColumnName.Equals(column, StringComparison.OrdinalIgnoreCase))
                {
                    columnIndex = tmpIndex;
                    break;
                }

                tmpIndex++;
            }

            if (columnIndex == -1)
            {
                throw new Exception("Could not find the column:" + column);
            }

            // rowIndex is not checked here; an index outside the rows makes DataRowCollection
            // throw IndexOutOfRangeException.
            return table.Rows[rowIndex][columnIndex];
        }

        public static IEnumerable<T> Where<T>(IEnumerable<T> data, string filter, string sort)
        {
            var type = typeof(T);
            var properties = TypeDescriptor.GetProperties(type);
            var tbl = new DataTable();
            foreach (PropertyDescriptor prop in properties)
                tbl.Columns.Add(prop.Name,
                Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            foreach (var item in data)
            {
                DataRow row = tbl.NewRow();
                foreach (PropertyDescriptor prop in properties)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                tbl.Rows.Add(row);
            }
            var selectedRows = tbl.Select(filter, sort);
            // CopyToDataTable throws on an empty array, so when nothing matches, a schema-only
            // clone is used instead and yields an empty result.
            var dt = selectedRows.Length > 0 ? selectedRows.CopyToDataTable() : tbl.Clone();
            // The results are new T instances rebuilt from the row values, not the objects passed
            // in.
            return ToList<T>(type, dt);

        }

        /// <summary>
        /// T needs a public parameterless constructor for Activator.CreateInstance&lt;T&gt;.
        /// Properties are read from the type argument, not from typeof(T).
        /// </summary>
        public static List<T> ToList<T>(Type type, DataTable table)
        {
            var columnNames = table.Columns.Cast<DataColumn>()
                .Select(c => c.ColumnName)
                .ToList();

            var objectProperties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            return table.AsEnumerable().Select(dataRow =>
            {
                var t = Activator.CreateInstance<T>();

                // A property is set only when a column has exactly its name (case-sensitive
                // List.Contains) and the cell is not DBNull; other properties keep their default
                // values. SetValue throws if the column's type cannot be assigned to the property.
                foreach (var properties in objectProperties.Where(properties => columnNames.Contains(properties.Name) &&
                (dataRow[properties.Name] != DBNull.Value)))
                {
                    properties.SetValue(t, dataRow[properties.Name], null);
                }

                return t;
            }).ToList();
        }

        public static DataTable ToDataTable<T>(IEnumerable<T> varlist)
        {
            DataTable dtReturn = new DataTable();

            // column names 
            PropertyInfo[] oProps = null;

            // A null sequence, and likewise an empty one, yields a table with no columns.
            if (varlist == null) return dtReturn;

            foreach (T rec in varlist)
            {
                // Use reflection to get property names, to create table, Only first time, others 
                if (oProps == null)
                {
                    // Columns come from the runtime type of the first element; every later element
                    // is read through this same PropertyInfo array.
                    oProps = rec.GetType().GetProperties();
                    foreach (PropertyInfo pi in oProps)
                    {
                        Type colType = pi.PropertyType;

                        if ((colType.IsGenericType) && (colType.GetGenericTypeDefinition()
                        == typeof(Nullable<>)))
                        {
                            // Nullable<int> becomes an int column, because DataColumn does not
                            // accept nullable types.
                            colType = colType.GetGenericArguments()[0];
                        }

                        dtReturn.Columns.Add(new DataColumn(pi.Name, colType));
                    }
                }

                DataRow dr = dtReturn.NewRow();

                foreach (PropertyInfo pi in oProps)
                {
                    dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue
                    (rec, null);
                }

                dtReturn.Rows.Add(dr);
            }
            return dtReturn;

        }

        public static DataTable FilterDataTable(DataTable dataTable, string filter, string sort, string columns, bool distinct = false)
        {
            // Working on a copy leaves the caller's DefaultView filter and sort untouched. filter
            // and sort must not be null, since Length is read from them.
            var dt = dataTable.Copy();

            if (filter.Length > 0)
            {
                dt.DefaultView.RowFilter = filter;
            }

            if (sort.Length > 0)
            {
                // RowFilter and Sort only affect DefaultView; they are applied when the result
                // table is built from the view.
                dt.DefaultView.Sort = sort;
            }

            if (columns != string.Empty)
            {
                // Empty entries are removed, e.g. "Name,,Age" gives Name and Age. With distinct
                // set, rows that repeat on those columns appear once.
                string[] columnsList = columns.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                return dt.DefaultView.ToTable(distinct, columnsList);
            }

            // With no column list, every column is kept and distinct is not applied.
            return dt.DefaultView.ToTable();
        }

        public static DataTable FindByRegex(DataTable dataTable, string pattern, string columns)
        {
            // Names are not trimmed, so "Name, Age" looks for a column called " Age".
            string[] columnsList = columns.Split(',');
            //Check if the columns exists
            foreach(string c in columnsList)
            {
                if (!dataTable.Columns.Contains(c))
                    throw new Exception("Could not find the column" + c);
            }

            // Clone copies only the schema; matching rows are then imported into it one at a time.
            var result = dataTable.Clone();

            foreach(DataRow row in dataTable.Rows)
            {
                foreach (string customColumn in columnsList)
                {
                    // IsMatch is not anchored, so a pattern matches anywhere in the text. DBNull
                    // cells are tested as empty strings.
                    if (Regex.IsMatch(row[customColumn].ToString(), pattern))
                    {
                        result.ImportRow(row);
                        // Stops after the first matching column so that a row matching in several
                        // columns is imported only once.
                        break;
                    }
                }
            }

            return result;
        }
    }

    public static class DataSetLinqOperators
    {
        /// <summary>
        /// Extension methods that pass a sequence to ObjectShredder&lt;T&gt;. The second overload
        /// also passes a target table and a LoadOption.
        /// </summary>
        public static DataTable ConvertToDataTable<T>(this IEnumerable<T> source)
        {
            return new ObjectShredder<T>().Shred(source, null, null);
        }

        public static DataTable ConvertToDataTable<T>(this IEnumerable<T> source, DataTable table, LoadOption? options)
        {
            return new ObjectShredder<T>().Shred(source, table, options);
        }
    }
}
