using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Cymevio.Common.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Serializer;
using Cymevio.Database.Engine.Helper;

namespace Cymevio.Database.Engine.Csv
{
    using File = System.IO.File;
    public class ParseErrorEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }

    
    public class CsvFileManager
    {
        

        public bool IsWebSource;
        public Dictionary<string, int> RowCountDic = new Dictionary<string, int>();
        /// <summary>
        /// Remembers the last resolved path between calls; a downloaded copy is reused while it
        /// still exists.
        /// </summary>
        string tempCsvFile = "";
        string tempCsvSource = "";
        private readonly StreamHelper streamHelper = new StreamHelper();

        /// <summary>
        /// Reads a CSV file to datatable. The rowStart will skip n rows before
        /// reading. The rowLimit will stop reading after the get limit.
        /// Encoding should contain the encoding name for c# to reference for
        /// reading, such as 'UTF-8'.
        /// </summary>
        public DataTable ReadCsv(string filePath,
            string encoding, int rowStart, int rowLimit, bool containsHeader, char delimeter, char quote)
        {
            var csv2 = filePath.EndsWith(".csv2", StringComparison.OrdinalIgnoreCase);
            var tb = new DataTable();
            ReadCsv(tb, filePath, encoding, rowStart, rowLimit, containsHeader, delimeter, quote);
            return tb;
        }



        /// <summary>
        /// Get total number of rows in a csv file. Assumes that rows are terminated by 'endl'
        /// and thus, that in a stream of characters, that every endl represents the end
        /// of a row. We simply count how many rows exist. The method is necessary in the event
        /// that all columns in a CSV file are empty and we can't just load the table* get row count.
        /// </summary>
        public long RowCount(string filename, string encoding, bool containsHeader)
        {
            // A ".csv2" file has three header rows, names, types and encoding, so its count drops
            // by three below instead of one.
            var isCsv2 = filename.EndsWith(".csv2", StringComparison.OrdinalIgnoreCase);
            var tempPath = GetFilePath(filename);

            Encoding encodingObj;
            if (encoding.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
            {
                encodingObj = new UTF8Encoding(false);
            }
            else
            {
                encodingObj = Encoding.GetEncoding(encoding);
            }

            // Starts at zero, so the result is the number of non-empty lines, less the header
            // rows below; blank lines are not counted.
            long rowLength = 0;
            var sline = "";
            var sr = new StreamReader(tempPath, encodingObj);
            while ((sline = sr.ReadLine()) != null)
                if (!string.IsNullOrEmpty(sline))
                {
                    rowLength++;
                }

            if (isCsv2)
            {
                rowLength = rowLength - 3;
            }
            else
            {
                if (containsHeader)
                {
                    rowLength--;
                }
            }

            sr.Dispose();
            return rowLength;
        }


        /// <summary>
        /// Read contents of csv file and put in the given datatable. 
        /// </summary>
        public DataTable ReadCsv(DataTable table, string filename,
            string encoding, int rowStart, int rowLimit, bool containsHeader, char seperator, char quote)
        {
            // No callback and a slice size of 1000, so the whole load comes back in one table.
            return ReadCsv(null, 1000, table, filename, encoding, rowStart, rowLimit, containsHeader, seperator, quote);
        }



        /// <summary>
        /// Method that loads one slice (or chunk) at a time, sending it back to the caller (ie in
        /// TaskImportFile) so that partial saving can take place, as opposed to full load (which might throw
        /// a dataset too big exception)
        /// </summary>
        public DataTable ReadCsv(ISliceReadCallback readCallback, int sliceLimit, DataTable table, string filename,
            string encoding, int rowStart, int rowLimit, bool containsHeader, char seperator, char quote)
        {
            var isCsv2 = filename.EndsWith(".csv2", StringComparison.OrdinalIgnoreCase);
            var name = Path.GetFileNameWithoutExtension(filename);
            var tempPath = GetFilePath(filename);

            if (table == null) table = new DataTable(name);
            if (table.TableName == "") table.TableName = name;

            // Below one means start from the first row. rowStart only feeds the schema readers; it
            // skips no data rows here.
            if (rowStart < 1) rowStart = 1;

            // Zero or below means no limit.
            if (rowLimit < 1) rowLimit = int.MaxValue;

            if (isCsv2)
            {
                ReadCsv2Schema(table, tempPath, encoding, rowStart, rowLimit, containsHeader, seperator, quote, isCsv2);
            }
            else
            {
                ReadCsvSchema(table, tempPath, encoding, rowStart, rowLimit, containsHeader, seperator, quote, isCsv2);
            }

            // Pre-existing columns may come from the caller, so nulls are allowed and
            // auto-increment is off so empty fields can be stored.
            foreach (DataColumn col in table.Columns)
            {
                col.AllowDBNull = true;
                col.AutoIncrement = false;
            }

            Encoding encodingObj;
            if (encoding.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
            {
                encodingObj = new UTF8Encoding(false);
            }
            else
            {
                encodingObj = Encoding.GetEncoding(encoding);
            }

            // Counts rows since the last slice was handed back, header rows included. rowCounter
            // counts every non-empty line in the file.
            var inputFileRowLength = 0;
            var rowCounter = 0;

            using (var sr = new StreamReader(tempPath, encodingObj))
            {
                var sline = "";
                var numCols = table.Columns.Count;
                var rowOffset = 0;
                while ((sline = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(sline))
                    {
                        inputFileRowLength++;
                        rowCounter++;

                        // The non-short-circuit & is harmless here because both operands are plain
                        // bools.
                        if (rowCounter == 1 & containsHeader)
                        {
                            continue;
                        }

                        // In a csv2 file the type row is line 2 and line 3 (the encoding row
                        // CsvExport writes) is skipped as well; with containsHeader false line 1
                        // is read as data.
                        if (isCsv2 && (rowCounter == 2 || rowCounter == 3))
                        {
                            continue;
                        }

                        ReadLine(table, sline, numCols, seperator, quote, containsHeader);
                        rowOffset++;

                        // With a callback each full slice is handed over and cleared, and the row
                        // limit is not checked in this branch, so slicing reads to the end of the
                        // file.
                        if (readCallback != null && inputFileRowLength >= sliceLimit)
                        {
                            readCallback.SubResult(table, containsHeader);
                            table.Rows.Clear();
                            inputFileRowLength = 0;
                        }
                        else
                        {
                            if (rowOffset == rowLimit)
                                break;
                        }
                    }
                }
            }

            // Closes the bulk load started during schema inference; for a table with a
            // caller-given schema it is called without a matching BeginLoadData on this table.
            table.EndLoadData();
            // Keyed by the file name without extension, so two files with the same name in
            // different folders share an entry.
            if (!RowCountDic.ContainsKey(name))
                RowCountDic.Add(name, rowCounter);
            else
                RowCountDic[name] = rowCounter;

            // The last partial slice is always handed over, even when it is empty, and the table
            // is returned empty afterwards.
            if (readCallback != null)
            {
                readCallback.SubResult(table, containsHeader);
                table.Rows.Clear();
                inputFileRowLength = 0;
            }

            return table;
        }


        /// <summary>
        /// Reads csv schema based on rowlimit (default 100).
        /// </summary>
        public void ReadCsvSchema(DataTable stable, string filename,
            string encoding, int rowStart, int rowLimit, bool containsHeader, char seperator, char quote, bool isCsv2)
        {
            foreach (DataColumn col in stable.Columns)
            {
                col.AllowDBNull = true;
                col.AutoIncrement = false;
            }

            // A table that already has columns keeps its schema and no inference runs.
            if (stable.Columns.Count != 0)
            {
                return;
            }

            // Inference always samples at most 100 data rows, whatever the caller passes.
            rowLimit = 100;
            if (rowStart < 1)
                rowStart = 1;
            if (rowLimit < 1)
                rowLimit = int.MaxValue;
            Encoding encodingObj;
            if (encoding.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
            {
                encodingObj = new UTF8Encoding(false);
            }
            else
            {
                // Takes only the text after the last '.', so a name like "x.utf-16" resolves to
                // "utf-16".
                encodingObj = Encoding.GetEncoding(encoding.Substring(encoding.LastIndexOf('.') + 1));
            }

            var tempTable = new DataTable(stable.TableName);
            using (var sr = new StreamReader(filename, encodingObj))
            {
                var sline = "";
                var numCols = 0;
                var rowCounter = 1;
                var rowOffset = 0;
                var rowStop = containsHeader ? rowStart : rowStart;
                var bLoadDataBegun = false;
                while ((sline = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(sline))
                    {
                        if (bLoadDataBegun)
                        {
                            ReadLine(tempTable, sline, numCols, seperator, quote, containsHeader);
                            rowOffset++;
                            if (rowOffset != rowLimit)
                                continue;
                            break;
                        }

                        // The first non-empty line sets the column count for every later row;
                        // extra fields on later rows are dropped.
                        if (rowCounter == 1 & containsHeader)
                        {
                            rowStop++;
                            numCols = sline.Split(seperator).Length;
                            LoadSchema(tempTable, sline, seperator, containsHeader, isCsv2);
                            tempTable.BeginLoadData();

                            if (isCsv2)
                            {
                                bLoadDataBegun = false;
                            }
                            else
                            {
                                bLoadDataBegun = true;
                            }
                        }
                        else if (rowCounter == 1 && !containsHeader)
                        {
                            //just create a dummy table here
                            rowStop++;
                            numCols = sline.Split(seperator).Length;
                            LoadSchema(tempTable, sline, seperator, containsHeader, isCsv2);
                            tempTable.BeginLoadData();

                            if (isCsv2)
                            {
                                bLoadDataBegun = false;
                            }
                            else
                            {
                                bLoadDataBegun = true;
                            }
                        }
                        else
                        {
                            ReadLine(tempTable, sline, numCols, seperator, quote, containsHeader);
                            rowOffset++;
                            // In a csv2 file both header rows arrive here, so the type row is
                            // parsed as a data row.
                            if (rowOffset == rowLimit || rowOffset == rowLimit)
                            {
                                break;
                            }
                            rowCounter++;
                        }
                    }
                }

                tempTable.EndLoadData();
            }

            var mapColType = new Dictionary<string, Type>(tempTable.Columns.Count);

            foreach (DataColumn col in tempTable.Columns)
            {
                var bIsNumeric = true;
                foreach (DataRow row in tempTable.Rows)
                {
                    var val = row[col].ToString();
                    if (val == string.Empty)
                        continue;
                    // Only integer text such as "-42" counts as numeric; "3.5" or "1e3" makes the
                    // column string, while empty cells are ignored. A column with only empty cells
                    // becomes double.
                    if (!Regex.IsMatch(val.TrimStart('-'), @"^\d+$"))
                    {
                        bIsNumeric = false;
                        break;
                    }
                }

                if (bIsNumeric)
                    mapColType.Add(col.ColumnName, typeof(double));
                else
                    mapColType.Add(col.ColumnName, typeof(string));
            }

            tempTable.Clear();
            tempTable.Dispose();

            foreach (var colName in mapColType.Keys)
            {
                // Columns are added in the order they were first seen, which matches the file
                // order.
                stable.Columns.Add(colName, mapColType[colName]);
            }

            return;
        }

        /// <summary>
        /// Reads the schema of a csv2 file, whose first row holds the column names
        /// and whose second row holds the column type names.
        /// </summary>
        public void ReadCsv2Schema(DataTable stable, string filename,
            string encoding, int rowStart, int rowLimit, bool containsHeader, char seperator, char quote, bool isCsv2)
        {
            if (stable.Columns.Count != 0)
            {
                return;
            }

            Encoding encodingObj;
            if (encoding.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
            {
                encodingObj = new UTF8Encoding(false);
            }
            else
            {
                encodingObj = Encoding.GetEncoding(encoding);
            }

            var tempLines = new List<string>(3);
            using (var sr = new StreamReader(filename, encodingObj))
            {
                var sline = "";
                var rowCounter = 1;
                // Collects up to three non-empty lines; the counter adds two per line, so the stop
                // at three is never met and every line is read.
                while ((sline = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(sline))
                    {
                        rowCounter++;
                        tempLines.Add(sline); //colnames row, datatype row, first data row
                        if (rowCounter == 3)
                        {
                            break;
                        }

                        rowCounter++;
                    }
                }
            }

            var colNames = tempLines[0].Split(seperator);
            // Requires at least two non-empty lines; fewer throws an out-of-range error.
            var colTypes = tempLines[1].Split(seperator);

            var maxColNum = colNames.Length;
            for (var i = 0; i < colNames.Length; i++)
            {
                if (i >= maxColNum) break;
                var colName = colNames[i].TrimEnd();
                // A type row with fewer fields than the names row throws out of range.
                var colType = colTypes[i].TrimEnd();

                colName = colName.TrimStart();
                colType = colType.TrimStart();

                if (colName.Length == 0)
                {
                    throw new Exception("Column header could not be null");
                }

                // Type.GetType returns null for an unknown name, and the DataColumn then falls
                // back to string; names other than System types need assembly qualification.
                var type = Type.GetType(colType) ?? typeof(string);
                var col = new DataColumn(colName, type);
                stable.Columns.Add(col);
            }
        }

        void LoadSchema(DataTable table, string line, char seperator, bool containsHeader, bool isCsv2)
        {
            var colCount = line.Split(seperator).Length;
            table.BeginInit();
            //deal with headers - regardless if they are malformed

            if (table.Columns.Count == 0 & containsHeader)
            {
                var cols = line.Split(seperator);
                for (var i = 0; i < colCount; i++)
                {
                    var cname = cols[i]
                        .TrimStart('"')
                        .TrimEnd('"')
                        .TrimStart('\'')
                        .TrimEnd('\'');

                    // Spaces and slashes become underscores, e.g. "Unit Price/kg" gives
                    // "Unit_Price/kg" -> "Unit_Price_kg". Duplicate names make Columns.Add throw.
                    var colName = cname.Replace(' ', '_')
                        .Replace('/', '_');
                    var newCol = new DataColumn(colName);
                    table.Columns.Add(newCol);
                }
            }

            if ((table.Columns.Count == 0) && (containsHeader == false))
            {
                for (var j = 0; j < 1; j++)
                {
                    for (var i = 0; i < colCount; i++)
                    {
                        // Without a header, columns are named Field0, Field1 and so on, matching
                        // the field count of the first line.
                        var newCol = new DataColumn("Field" + i);
                        table.Columns.Add(newCol);
                    }
                }
            }

            table.EndInit();
        }

        private void ReadLine(DataTable table, string inline, int num_cols, char seperator, char quote,
            bool containsHeader)
        {
            var datarow = table.NewRow();

            // Splits on the separator only outside quotes; a quote opens only at the start of a
            // field (or doubled), so O'Brien stays one field. The quote characters stay in the field.
            var valArray = SplitQuoted(inline, seperator, quote);
            var val_lenth = valArray.Length;
            for (var i = 0; i < num_cols; i++)
            {
                // A short row leaves its trailing columns at their default values.
                if (i >= val_lenth) break;
                var valStr = valArray[i];
                if (valStr.Length == 0)
                {
                    datarow[i] = DBNull.Value;
                    continue;
                }

                // A field enclosed in quotes loses one quote at each end, and each doubled quote
                // inside it becomes one, e.g. 'it''s' gives it's.
                if (valStr.Length > 1 && valStr[0] == quote && valStr[valStr.Length - 1] == quote)
                    valStr = valStr.Substring(1, valStr.Length - 2).Replace(new string(quote, 2), quote.ToString());

                if (valStr.Length == 0)
                {
                    datarow[i] = DBNull.Value;
                }
                else if (table.Columns[i].DataType == typeof(string))
                {
                    datarow[i] = valStr;
                }
                else if (table.Columns[i].DataType == typeof(long))
                {
                    long val;
                    // A failed parse stores the type's default, 0 or DateTime.MinValue, instead of
                    // null.
                    long.TryParse(valStr, out val);
                    datarow[i] = val;
                }
                else if (table.Columns[i].DataType == typeof(double))
                {
                    double val;
                    double.TryParse(valStr, out val);
                    datarow[i] = val;
                }
                else if (table.Columns[i].DataType == typeof(int))
                {
                    int val;
                    int.TryParse(valStr, out val);
                    datarow[i] = val;
                }
                else if (table.Columns[i].DataType == typeof(DateTime))
                {
                    DateTime val;
                    DateTime.TryParse(valStr, out val);
                    datarow[i] = val;
                }
                else if (table.Columns[i].DataType == typeof(byte[]))
                {
                    try
                    {
                        // Base64 is tried first; if it fails, hex is tried, and if both fail the
                        // cell keeps its default.
                        datarow[i] = Convert.FromBase64String(valStr);
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            datarow[i] = ConvertHexStringToByteArray(valStr);
                        }
                        catch (Exception e2)
                        {
                        }
                    }
                }
                else
                {
                    try
                    {
                        datarow[i] = valStr;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            table.Rows.Add(datarow);
        }

        private static string[] SplitQuoted(string line, char seperator, char quote)
        {
            var fields = new List<string>();
            var sb = new StringBuilder();
            var inQuotes = false;
            foreach (var c in line)
            {
                if (c == quote && (inQuotes || sb.Length == 0 || sb[sb.Length - 1] == quote)) inQuotes = !inQuotes;
                if (c == seperator && !inQuotes)
                {
                    fields.Add(sb.ToString());
                    sb.Clear();
                }
                else
                {
                    sb.Append(c);
                }
            }

            fields.Add(sb.ToString());
            return fields.ToArray();
        }


        /// <summary>
        /// Convert a hex string to a .NET Byte[] object directly.
        /// This is embelisshed by linq. No conversion required.
        /// </summary>
        /// <param name="hex">Hex digits, two per byte.</param>
        /// <returns>The decoded bytes.</returns>
        public static Byte[] ConvertHexStringToByteArray(string hex)
        {
            // Two hex digits per byte; an odd trailing digit is dropped, e.g. "0A1" gives one byte
            // 0x0A. Non-hex digits throw.
            return Enumerable.Range(0, hex.Length / 2)
                .Select(x => Convert.ToByte(hex.Substring(x * 2, 2), 16))
                .ToArray();
        }


        /// <summary>
        /// Full method that can write a datatable as a CSV object. All cols
        /// are outputted to CSV in the column seq.
        /// </summary>
        public static void WriteCsv(DataTable table, string filePath, string encoding = "UTF-8",
            bool writeHeader = true,
            string seperator = ",", string encloser = "", char dec = '.')
        {
            Encoding encodingObj;
            // UTF-8 is written without a byte order mark.
            if (encoding.Equals("UTF-8", StringComparison.OrdinalIgnoreCase))
            {
                encodingObj = new UTF8Encoding(false);
            }
            else
            {
                encodingObj = Encoding.GetEncoding(encoding);
            }

            using (var sw = new StreamWriter(filePath, false, encodingObj))
            {
                if (writeHeader)
                {
                    for (var i = 0; i < table.Columns.Count; i++)
                    {
                        // The encloser inside a column name is replaced with "_", because it is
                        // not escaped.
                        var colName = encloser.Length > 0
                            ? table.Columns[i].ColumnName.Replace(encloser, "_")
                            : table.Columns[i].ColumnName;

                        sw.Write(encloser + colName + encloser);
                        sw.Write(i == table.Columns.Count - 1 ? Environment.NewLine : seperator);
                    }

                    sw.Flush();
                }

                foreach (DataRow row in table.Rows)
                {
                    for (var i = 0; i < table.Columns.Count; i++)
                    {
                        if (!Convert.IsDBNull(row[i]))
                        {
                            // Invariant culture keeps '.' as the decimal point, and dec replaces
                            // it only in decimal columns, e.g. 1.5 with ',' gives "1,5".
                            var value = Convert.ToString(row[i], CultureInfo.InvariantCulture);
                            if (table.Columns[i].DataType == typeof(decimal))
                                if (dec != '.')
                                    value = value.Replace('.', dec);

                            // Embedded newlines become spaces so a value cannot span lines. A value
                            // is enclosed with the encloser doubled inside it; with no encloser, one
                            // holding the separator or '"' is enclosed in '"', e.g. a,b gives "a,b".
                            value = value.Length > 0 ? value.Replace(Environment.NewLine, " ") : value;
                            var enc = encloser.Length == 0 && (value.Contains(seperator) || value.Contains("\"")) ? "\"" : encloser;

                            sw.Write(enc + (enc.Length > 0 ? value.Replace(enc, enc + enc) : value) + enc);
                        }

                        sw.Write(i == table.Columns.Count - 1 ? Environment.NewLine : seperator);
                    }

                    sw.Flush();
                } //end foreach

                // WriteLine of NewLine adds two line breaks after the last row.
                sw.WriteLine(sw.NewLine);
            }
        }


        public void WriteCsv(DataTable dt, string filePath, bool containsHeader, char seperator, char quote)
        {
            var sb = new StringBuilder();

            var columnNames = dt.Columns.Cast<DataColumn>().Select(column => column.ColumnName);

            if (containsHeader)
            {
                sb.AppendLine(string.Join(seperator.ToString(), columnNames));
            }

            foreach (DataRow row in dt.Rows)
            {
                foreach (var item in row.ItemArray)
                {
                    // Each field is enclosed, with the quote doubled inside it, and followed by a
                    // separator; the last one is then turned into a newline. This depends on the
                    // row having at least one item.
                    sb.Append(quote.ToString() + (item + "").Replace(quote.ToString(), new string(quote, 2)) + quote.ToString() + seperator.ToString());
                }

                sb.Replace(seperator.ToString(), Environment.NewLine, sb.Length - 1, 1);
            }


            // File.WriteAllText writes UTF-8 without a byte order mark.
            File.WriteAllText(filePath, sb.ToString());
        }


        /// <summary>
        /// Super lazy version for testing 
        /// </summary>
        public static string ToCsv(DataTable table, string seperator = ",", string encloser = "\"")
        {
            var csvStr = new StringBuilder();

            if (table.Columns.Count == 0)
            {
                return string.Empty;
            }

            foreach (var e in table.Columns)
                if (e == null)
                    csvStr.Append(seperator);
                else if (encloser.Length > 0)
                    csvStr.Append(encloser + e.ToString().Replace(encloser, encloser + "\"") + encloser + seperator);
                else
                    csvStr.Append(encloser + e.ToString() + encloser + seperator);

            if (seperator.Length > 0)
            {
                // Replaces only the final character, so it works as intended only when the
                // separator is one character long.
                csvStr.Replace(seperator, "\n", csvStr.Length - 1, 1);
            }
            else
            {
                csvStr.Append("\n");
            }


            foreach (var row in table.Rows)
            {
                foreach (var e in ((DataRow)row).ItemArray)
                    if (e == null)
                        csvStr.Append(seperator);
                    else if (encloser.Length > 0)
                        csvStr.Append(encloser + e.ToString().Replace(encloser, encloser + "\"") + encloser + seperator);
                    else
                        csvStr.Append(encloser + e.ToString() + encloser + seperator);

                if (seperator.Length > 0)
                {
                    csvStr.Replace(seperator, "\n", csvStr.Length - 1, 1);
                }
                else
                {
                    csvStr.Append("\n");
                }
            }

            return csvStr.ToString();
        }


        public string GetFilePath(string csvFilePath)
        {
            if (IsLocalPath(csvFilePath))
            {
                tempCsvFile = csvFilePath;
            }
            else
            {
                // A remote path reuses the temp file the previous call left only when it came
                // from the same URL.
                if (tempCsvSource == csvFilePath && File.Exists(tempCsvFile))
                {
                    return tempCsvFile;
                }

                // GetTempFileName creates an empty file at once, and it is not deleted here.
                var tempPath = Path.GetTempFileName();
                try
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(csvFilePath, tempPath);
                    }

                    tempCsvFile = tempPath;
                }
                catch (Exception e)
                {
                    //do it the hard way - it probably is a public feed

                    var contentType = "text/xml";
                    var accept = "application/text;charset=utf-8;";

                    // Fallback download over the REST GET helper with no credentials, streamed
                    // straight to the same temp file.
                    using (var response =
                           GenericProxies.RestGet(csvFilePath, contentType, accept, "", ""))
                    {
                        Stream stream = response.GetResponseStream();
                        using (FileStream fileStream = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
                        {
                            stream.CopyTo(fileStream);
                        }
                    }

                    tempCsvFile = tempPath;
                }
            }

            tempCsvSource = csvFilePath;
            return tempCsvFile;
        }


        /// <summary>
        /// Convert file to save as UTF 8 no BOM
        /// </summary>
        /// <param name="fileName">Full filename to convert to UTF-8 without BOM.</param>
        public static void SaveAsUTF8WithoutByteOrderMark(string fileName)
        {
            SaveAsUTF8WithoutByteOrderMark(fileName, null);
        }


        /// <summary>
        /// Saves the specified file as utf8.
        /// </summary>
        /// <param name="fileName">Full filename to convert to UTF-8 without BOM.</param>
        /// <param name="encoding">Encoding of the source file, the system default if null.</param>
        public static void SaveAsUTF8WithoutByteOrderMark(string fileName, Encoding encoding)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            if (encoding == null)
                encoding = Encoding.Default;

            // Reads the whole file into memory and rewrites it in place.
            File.WriteAllText(fileName, File.ReadAllText(fileName, encoding), new UTF8Encoding(false));
        }


        public bool IsLocalPath(string filePath)

        {
            if (filePath.StartsWith("http://") || filePath.StartsWith("https://") || filePath.StartsWith("www."))
            {
                IsWebSource = true;
                return false;
            }

            // A relative path makes the Uri constructor throw, so callers must pass absolute paths
            // or URLs.
            var uri = new Uri(filePath);
            return uri.IsFile;
        }

        public MemoryStream GetResponseStream(WebResponse response)
        {
            var baos = new MemoryStream();
            using (Stream toRead = response.GetResponseStream())
            {
                streamHelper.CopyTo(toRead, baos);
            }

            return baos;
        }
    }
}
