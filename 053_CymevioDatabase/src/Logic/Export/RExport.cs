using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Class RExport.
    /// Implements the <see cref="Cymevio.Database.Logic.Export.DataExportEngine" />
    /// </summary>
    /// <seealso cref="Cymevio.Database.Logic.Export.DataExportEngine" />
    public class RExport : DataExportEngine
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="RExport" /> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="options">The options.</param>
        public RExport(DatabaseProvider provider, DataExportOptions options) : base(provider, options)
        {

        }

        /// <summary>
        /// Does the export.
        /// </summary>
        /// <param name="export">The export.</param>
        /// <param name="expType">Type of the exp.</param>
        /// <param name="TableName">Name of the table.</param>
        /// <param name="data">The data.</param>
        /// <param name="start">The start.</param>
        /// <param name="count">The count.</param>
        /// <param name="writeHeader">if set to <c>true</c> [write header].</param>
        /// <param name="defaultValue">The default value.</param>
        public override void DoExport(DataExportEngine export, DataExportType expType, string TableName, object data, int start, int count, bool writeHeader, string defaultValue)
        {

        }

        /// <summary>
        /// Writes the header.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="writeHeader">if set to <c>true</c> [write header].</param>
        public override void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            // With no header requested nothing is written here, so the first record begins the
            // output.
            if (!writeHeader)
                return;
            var header = new StringBuilder();
            foreach (string col in columns)
                header.Append(formater.encloser + col + formater.encloser + formater.seperator);
            // Columns a and b with encloser " and separator , build "a","b", and this drops the
            // final comma. Columns must not be empty and the separator must be one character,
            // since exactly one character at Length - 1 is removed.
            header.Remove(header.Length - 1, 1);
            // The header row ends with CRLF, the same line break written after each record.
            textWriter.Write(header + "\r\n");
        }

        /// <summary>
        /// Writes the footer.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        public override void WriteFooter(DataTable dataTable)
        {
            // The closing line break is written before the base footer runs, so anything the base
            // writes comes after it.
            textWriter.Write("\r\n");
            base.WriteFooter(dataTable);
        }

        /// <summary>
        /// Writes the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="tag">The tag.</param>
        /// <param name="type">The type.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="lastField">if set to <c>true</c> [last field].</param>
        public override void WriteValue(object value, string tag, Type type, object defaultValue, bool lastField)
        {
            var data = formater.encloser + formater.FormatValue(null, value, tag, type, defaultValue, lastField, options.ExportCultureInfo, provider.GetDateTimeFormat()) + formater.encloser + formater.seperator;
            // On the last field the final character of the formatted text is cut so the record
            // does not end with a separator; the formatted text must then hold at least one
            // character for Remove to succeed.
            if (lastField)
                data = data.Remove(data.Length - 1, 1);
            textWriter.Write(data);
        }

        /// <summary>
        /// Cells the parent start.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="tag">The tag.</param>
        public override void CellParentStart(DataTable table, string tag)
        {
            textWriter.Write(" ");
        }

        /// <summary>
        /// Cells the parent end.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="tag">The tag.</param>
        public override void CellParentEnd(DataTable table, string tag)
        {
            // This CRLF ends each record, so the footer's own CRLF adds the closing line break
            // after the last one.
            textWriter.Write("\r\n");
        }
    }
}
