/*
 * Writes a DataTable to a file row by row, handing each value to a formatter from
 * DataFormatFactory and leaving the per-format text to virtual hooks that subclasses override.
 * StartDataExport opens the file through OpenFile and writes the header. ExportTableData or
 * DoExport then walks the rows, calling CellParentStart, WriteBuffer/WriteValue for each column
 * and CellParentEnd, and flushing after every row. FinishDataExport writes the footer, and
 * CloseFile or Dispose releases the writer and stream. Delimeters and NULLValue keep the engine's
 * separator, encloser and NULL text in step with the formatter's copies.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections.Generic;

using Cymevio.Database.Shared.Export;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Export
{
	/// <summary>
	/// Base class for the export engines used in Data Export.
	/// </summary>
	/// 
	public abstract class BaseDataExportEngine : IDisposable
	{
        /// <summary>
        /// Appended by OpenFile when the path lacks it; the empty default matches every path, so
        /// nothing is appended.
        /// </summary>
        public string fileExtension = "";
		/// <summary>
		/// Delimeters updates this and the formatter's copy together; assigning the field directly
		/// leaves the formatter unchanged.
		/// </summary>
		public string Seperator = ";";
		public string Encloser = "";
        public string fileFullPath = "";
        public DatabaseProvider provider;
        public BaseValueFormatter formater;
        public DataExportOptions options;
        /// <summary>
        /// Both are created by OpenFile, and the writer wraps the stream, so they stay null until a
        /// file is opened.
        /// </summary>
        public TextWriter textWriter;
        public FileStream fileStream;

        private bool disposed = false;
        /// <summary>
        /// The formatter receives this text only when NULLValue is assigned, not at construction.
        /// </summary>
        private string _NULLValue = "''";
        /// <summary>
        /// Used by WriteByteArrayLine to end raw byte lines, always UTF-8 whatever encoding the
        /// writer uses.
        /// </summary>
        private readonly byte[] newline = Encoding.UTF8.GetBytes(Environment.NewLine);

        public BaseDataExportEngine(DatabaseProvider provider, DataExportOptions options)
        {
            this.provider = provider;
            this.options = options;
            // The formatter must exist before NULLValue or Delimeters is used, since both write
            // through to it.
            this.formater = DataFormatFactory.GetDataFormater(provider, options);
        }
        public string NULLValue
        {
            get { return _NULLValue; }
            set
            {
                _NULLValue = value;
                formater.DBNULLValue = value;
            }
        }

        /// <summary>
        /// dbo must be non-null because its QualifiedName tags every row; if it is not a DbTable,
        /// the column metadata passed on is null. Unlike DoExport, this method writes the footer
        /// itself.
        /// </summary>
        internal virtual void ExportTableData(DatabaseProvider provider, DataTable dataTable, DbObject dbo, DataExportOptions options )
        {
            DbTable dbTable = dbo as DbTable;
            string dateFormat = provider.GetDateTimeFormat();
            var columnsList = new List<string>();
            var linebuff = new StringBuilder();

            //
            // Collect column names
            //
            foreach (DataColumn column in dataTable.Columns)
            {
                columnsList.Add(column.ColumnName);
            }

            //
            // Process loop
            //
            for (int rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
            {
                linebuff.Remove(0, linebuff.Length);
                DataRow row = dataTable.Rows[rowIndex];
                CellParentStart(dataTable, dbo.QualifiedName);
                //Loop for columns count
                int lastIndex = dataTable.Columns.Count;
                for (int columnIndex = 0; columnIndex < dataTable.Columns.Count; columnIndex++)
                {
                    DataColumn dataColumn = dataTable.Columns[columnIndex];
                    // Marks only the final column, e.g. with 3 columns only columnIndex 2 gives
                    // true, so subclasses can omit the trailing separator.
                    bool lastField = (columnIndex == (lastIndex - 1));
                    object value = row[dataColumn];
                    string columnName = columnsList[columnIndex];

                    // The as-cast yields null rather than throwing when the looked-up entry is not
                    // a DbColumn.
                    DbColumn dbocol = (dbTable != null) ? (dbTable.Columns[dataColumn.ColumnName] as DbColumn) : null;
                    WriteBuffer(dbocol, value, columnName, 
                        dataColumn.DataType, dataColumn.DefaultValue, lastField, options.ExportCultureInfo, dateFormat);
                }
                //Close off 
                CellParentEnd(dataTable, dbo.QualifiedName);

                // Flushing per row puts each completed row on disk before the next is built.
                WriteToFile();
            }
            //
            // Write footer
            //
            WriteFooter(dataTable);
        }
        /// <summary>
        /// Sets the engine fields and the formatter's delimiters in one step, so headers and values
        /// use the same characters.
        /// </summary>
        public void Delimeters(string seperator, string encloser)
        {
            this.Seperator = seperator;
            this.Encloser = encloser;
            this.formater.SetDelimeters(seperator, encloser);
        }
        /// <summary>
        /// Open the output file for writing.
        /// </summary>
        /// <param name="filePath">Path of the file to create.</param>
        /// <param name="encoding">Text encoding of the file.</param>
        public virtual void OpenFile(string filePath, Encoding encoding)
        {
            // Ensure outfiles have proper extension
            if (!filePath.EndsWith(fileExtension, StringComparison.OrdinalIgnoreCase))
            {
                // The check ignores case, e.g. with ".csv" the path "out" becomes "out.csv" while
                // "OUT.CSV" is kept as is.
                fileFullPath = filePath + fileExtension;
            }
            else
            {
                fileFullPath = filePath;
            }

            // Remove BOM (http://en.wikipedia.org/wiki/Byte_order_mark)
            if (encoding == System.Text.Encoding.UTF8) // UTF8Encoding always has BOM chars
            { 
                // Only the shared Encoding.UTF8 instance is swapped for a BOM-less UTF8Encoding,
                // so the file starts with data; other UTF-8 instances pass through unchanged.
                encoding = new System.Text.UTF8Encoding(false);
            }

            // Throws exceptions when the save file location does not exist
            fileStream = new FileStream(fileFullPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            // Text written here is buffered until WriteToFile, CloseFile or Dispose flushes it.
            textWriter = new StreamWriter(fileStream, encoding);
        }
        /// <summary>
        /// The writer is flushed before closing so buffered rows are written out.
        /// </summary>
        public virtual void CloseFile()
        {
            if (textWriter != null)
            {
                textWriter.Flush();
                textWriter.Close();
            }
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }
        /// <summary>
        /// Column names are gathered in table order and passed to WriteHeader with the flag; the
        /// subclass decides whether anything is written.
        /// </summary>
        public virtual void StartDataExport(DataTable dataTable, bool writeHeader, string filePath, System.Text.Encoding encoding)
        {
            OpenFile(filePath, encoding);

            var columnsList = new List<string>();
            //
            // Write Header
            //
            foreach (DataColumn column in dataTable.Columns)
            {
                columnsList.Add(column.ColumnName);
            }
            WriteHeader(dataTable, columnsList, writeHeader);
        }
        /// <summary>
        /// Opens the file and calls the parameterless WriteHeader, which in this class only
        /// flushes.
        /// </summary>
        public virtual void StartDataExport(object data, string fileName, System.Text.Encoding encoding)
        {
            OpenFile(fileName, encoding);
            WriteHeader();
        }

        public virtual void FinishDataExport(DataTable dataTable)
        {
            WriteFooter(dataTable);
        }
        /// <summary>
        /// I should be called after `ExportData` or any like the ExportXXX
        /// </summary>
        public virtual void FinishDataExport()
        {
            WriteFooter();
        }

        //
        // Do exports
        //
        public virtual void DoExport(DataTree dataTree)
        { }
        /// <summary>
        /// WriteAllData runs on this engine, but each row goes through the export engine passed in.
        /// Every value gets the single DefaultValue string rather than the column's default, rows
        /// are tagged with dataTable.TableName, and no footer is written.
        /// </summary>
        public virtual void DoExport(DatabaseProvider provider, DataExportOptions options,
            BaseDataExportEngine export, DataExportType expType, DbObject dbo, DataTable dataTable, 
            int start, int count, bool writeHeader, string DefaultValue)
        {
            string DateFormat = provider.GetDateTimeFormat();
            DbTable dbTable = dbo as DbTable;

            WriteAllData(dataTable);

            var linebuff = new StringBuilder();
            for (int rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
            {
                linebuff.Remove(0, linebuff.Length);
                DataRow row = dataTable.Rows[rowIndex];
                export.CellParentStart(dataTable, dataTable.TableName);
                //Loop for columns count
                int lastIndex = dataTable.Columns.Count;
                for (int columnIndex = 0; columnIndex < dataTable.Columns.Count; columnIndex++)
                {
                    DataColumn dataColumn = dataTable.Columns[columnIndex];
                    bool lastField = (columnIndex == (lastIndex - 1));
                    // Reads the cell by position, matching columnIndex used for lastField.
                    object value = row[columnIndex];

                    DbColumn dbocol = (dbTable != null) ? (dbTable.Columns[dataColumn.ColumnName] as DbColumn) : null;
                    export.WriteBuffer(dbocol, value, dataColumn.ColumnName, dataColumn.DataType, 
                        DefaultValue, lastField, options.ExportCultureInfo, DateFormat);
                }
                //Close off 
                export.CellParentEnd(dataTable, dataTable.TableName);

                export.WriteToFile();
            }
        }
        public virtual void DoExport(BaseDataExportEngine export, DataExportType expType, string tableName, 
            object data, int start, int count, bool writeHeader, string defaultValue)
        { }

        /// <summary>
        /// Write a raw string to file.
        /// </summary>
        public void WriteBuffer(DbColumn dbcol, object value, string tag, 
            Type type, object defaultValue, bool lastField, 
            System.Globalization.CultureInfo cultureInfo, string dateTimeFormat)
        {
            WriteValue(dbcol, value, tag, type, defaultValue, lastField, cultureInfo, dateTimeFormat);
        }
        /// <summary>
        /// Writes straight to the stream, bypassing textWriter's buffer, so text still buffered
        /// there lands after these bytes unless WriteToFile is called first.
        /// </summary>
        public void WriteByteArrayLine(byte[] data)
        {
            fileStream.Write(data, 0, data.Length);
            fileStream.Write(newline, 0, newline.Length);
        }
        public void WriteLine(string str)
        {
            this.textWriter.WriteLine(str);
        }
        /// <summary>
        /// Does nothing while no file is open.
        /// </summary>
        public void WriteToFile()
        {
            if (textWriter != null)
                textWriter.Flush();
        }

        #region Merge and Cancel Members

        public virtual void MergeFiles(List<string> files)
        {
        }

        public void Cancel()
        {
        }

        #endregion

        #region IDisposable Members

        public virtual void Write(string str)
        {
            if (this.textWriter != null)
                this.textWriter.Write(str);
        }
        /// <summary>
        /// The base header writes nothing; it only flushes what is buffered.
        /// </summary>
        public virtual void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            WriteToFile();
        }
        public virtual void WriteHeader()
        {
            WriteToFile();
        }

        /// <summary>
        /// The base footer writes nothing and only flushes; overrides append their text and then
        /// call this.
        /// </summary>
        public virtual void WriteFooter(DataTable dataTable)
        { 
            WriteToFile();
        }
        public virtual void WriteFooter()
        { 
            WriteToFile();
        }
        //
        // Write Methods
        // to be override by any child class
        //
        public virtual void WriteValue(DbColumn dbcol, object value, string tag, 
                    Type type, object defaultValue, bool lastField, 
                    System.Globalization.CultureInfo cultureInfo, string dateTimeFormat)
        { }
        public virtual void CellParentStart(DataTable table, string tag)
        { }
        /// <summary>
        /// Every subclass must supply how a row ends, since this is the one abstract hook.
        /// </summary>
        public abstract void CellParentEnd(DataTable table, string tag);

        public virtual void WriteAllData(DataTable dataSource)
        { }
        public virtual void WriteAllData(DataSet dataSource)
        { }
        
        /// <summary>
        /// The disposed flag turns repeated calls into no-ops.
        /// </summary>
        public virtual void Dispose()
        {
            if(!disposed)
            {
                if(textWriter!=null)
                    textWriter.Dispose();
                if(fileStream!=null)
                    fileStream.Dispose();
                disposed = true;
            }
        }

        #endregion IDisposable Members

	}
}
