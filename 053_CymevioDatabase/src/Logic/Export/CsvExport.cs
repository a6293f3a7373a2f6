/*
 * Turns rows into delimited text by wrapping each formatted value in the encloser and following it
 * with the separator. The last field drops its trailing separator, and CellParentEnd ends every
 * row with a newline. WriteHeader writes a line of column names only when asked. For CSV2 it adds
 * a line of .NET type names and a line holding the encoding.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export
{
    public class CsvExport : BaseDataExportEngine
    {
        public CsvExport(DatabaseProvider provider, DataExportOptions options) 
            : base(provider, options) { }

        public override void DoExport(BaseDataExportEngine export, DataExportType expType, string TableName, object data, int start, int count, bool writeHeader, string defaultValue)
        {
        }

        public override void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            // Returning here writes no header lines at all, including the CSV2 type and encoding
            // lines.
            if (false == writeHeader) return;

            System.Text.StringBuilder linebuff = new System.Text.StringBuilder();

            // exporting data header
            foreach (string s in columns)
            {
                linebuff.Append(formater.encloser + s + formater.encloser + formater.seperator);
            } 
            // Drops one trailing character, e.g. columns A and B with ";" give "A;B;" then "A;B".
            if (formater.seperator.Length > 0)
                linebuff.Remove(linebuff.Length - 1, 1);
            linebuff.AppendLine();

            if (options.ExportType == DataExportType.CSV2)
            {
                foreach (string s in columns)
                {
                    // Looks up each header name in the table, giving full type names such as
                    // System.Int32 in column order.
                    linebuff.Append(formater.encloser + dataSource.Columns[s].DataType.FullName 
                        + formater.encloser + formater.seperator);
                }
                if (formater.seperator.Length > 0)
                    linebuff.Remove(linebuff.Length - 1, 1);
                linebuff.AppendLine();

                linebuff.Append(formater.encloser + options.Encoding.ToString() + formater.encloser + formater.seperator);
                if (formater.seperator.Length > 0)
                    linebuff.Remove(linebuff.Length - 1, 1);
                linebuff.AppendLine();
            }

            textWriter.Write(linebuff);
        }

        public override void WriteFooter(DataTable dataTable)
        {
            // Adds one more newline after the last row's terminator, then flushes through the base
            // footer.
            textWriter.Write(Environment.NewLine);
            base.WriteFooter(dataTable);
        }

        public override void WriteValue(DbColumn dbocol, object ovalue, 
            string tag, Type type, object defaultValue, bool lastField, 
            System.Globalization.CultureInfo cultureInfo, string dateTimeFormat)
        {
            string value = formater.FormatValue(dbocol, ovalue, tag, type, defaultValue, 
                lastField, cultureInfo, dateTimeFormat);

            string line = formater.encloser + value + formater.encloser + formater.seperator;

            // For the final column the last character is removed, which is the separator when one
            // is set, e.g. "\"x\";" becomes "\"x\"".
            if (lastField && line.Length > 0)
                line = line.Remove(line.Length - 1, 1);

            // Line breaks inside a value become spaces so each row stays on one line; only the
            // exact Environment.NewLine sequence is matched.
            line = line.Replace(Environment.NewLine, " ");
            textWriter.Write(line);
        }

        public override void CellParentStart(DataTable table, string tag)
        {
            textWriter.Write(string.Empty);
        }
        public override void CellParentEnd(DataTable table, string tag)
        {
            // Ends each row; ExportTableData and DoExport call this after the row's last value.
            textWriter.Write(Environment.NewLine);
        }
    }

}
