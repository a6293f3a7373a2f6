/*
 * Base engine for writing a table or an object to a file in four steps: open the file, write a
 * header, write the data, then write a footer. StartDataExport opens the file with OpenFile and
 * calls WriteHeader, and FinishDataExport calls WriteFooter. DoExport walks rows and columns,
 * calling CellParentStart, WriteBuffer for each cell and CellParentEnd on the engine passed in,
 * and flushes after each row. The base header and footer only flush and the cell hooks are empty,
 * so subclasses override them, or DoExport itself, to produce a format. The textWriter and
 * fileStream fields are shared by every write method and exist only between OpenFile and CloseFile
 * or Dispose.
 */
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Cymevio.Database.Logic.Export
{
    public class DataExportEngine : IDisposable
    {
        #region Members

        public DatabaseProvider provider;

        /// <summary>
        /// Turns cell values into text; NULLValue and Delimeters pass their settings on to it, so
        /// the engine and its formatter agree.
        /// </summary>
        public BaseValueFormatter formater;
        /// <summary>
        /// OpenFile appends this when the path doesn't already end with it; it is empty here, so
        /// the base engine uses paths as given.
        /// </summary>
        public string fileExtension = "";
        public string Seperator = ",";
        public string Encloser = "\'";
        /// <summary>
        /// Path actually opened, set by OpenFile after any extension is added.
        /// </summary>
        public string fileFullPath = "";

        public DataExportOptions options;

        /// <summary>
        /// Created by OpenFile over fileStream; null before that and after CloseFile.
        /// </summary>
        public TextWriter textWriter;
        public FileStream fileStream;
        private bool disposed = false;

        #endregion Fields

        /// <summary>
        /// Initialization of the object.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="options"></param>
        public DataExportEngine(DatabaseProvider provider, DataExportOptions options)
        {
            this.provider = provider;
            this.options = options;
            // Without options a BaseValueFormatter is built directly; otherwise DataFormatFactory
            // picks one from the provider and the options.
            formater = options == null ? new BaseValueFormatter(provider, null) : Cymevio.Database.Shared.Export.DataFormatFactory.GetDataFormater(provider, options);
        }

        #region Methods

        /// <summary>
        /// Text written in place of a database NULL; by default it is two single quotes.
        /// </summary>
        private const string DEFAULT_NULL_VALUE = "''";
        /// <summary>
        /// Value for NULL
        /// </summary>
        private string _NULLValue = DEFAULT_NULL_VALUE;
        public string NULLValue
        {
            get { return _NULLValue; }
            set
            {
                _NULLValue = value;
                // Also updates formater.DBNULLValue, so the formatter writes the new text for NULL
                // cells.
                formater.DBNULLValue = value;
            }
        }

        public void Delimeters(string seperator, string encloser)
        {
            // Stored here and passed to the formatter, which uses them when it formats each cell.
            Seperator = seperator;
            Encloser = encloser;
            formater.SetDelimeters(seperator, encloser);
        }

        public virtual void OpenFile(string filePath, Encoding encoding)
        {
            // The check ignores case: with ".json", "out" becomes "out.json" while "OUT.JSON"
            // stays as it is.
            if (filePath.EndsWith(fileExtension, StringComparison.OrdinalIgnoreCase))
            {
                fileFullPath = filePath;
            }
            else
            {
                fileFullPath = filePath + fileExtension;
            }
            // FileMode.Create truncates an existing file, and FileShare.ReadWrite lets other
            // readers open it while it is being written.
            fileStream = new FileStream(fileFullPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            textWriter = new StreamWriter(fileStream, encoding);
        }

        public virtual void CloseFile()
        {
            // Flushes before closing so buffered text reaches the file, then nulls both fields so
            // a second call, or a later Dispose, skips them.
            if (textWriter != null)
            {
                textWriter.Flush();
                textWriter.Close();
                textWriter.Dispose();
                textWriter = null;
            }
            if (fileStream != null)
            {
                fileStream.Dispose();
                fileStream = null;
            }
        }

        public virtual void StartDataExport(DataTable dataTable, bool writeHeader, string filePath, Encoding encoding)
        {
            // The file must be open before WriteHeader, because any header text goes through
            // textWriter; column names are collected in the table's column order.
            OpenFile(filePath, encoding);

            List<string> columns = new List<string>();
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                columns.Add(dataColumn.ColumnName);
            }
            WriteHeader(dataTable, columns, writeHeader);
        }

        public virtual void StartDataExport(object data, string fileName, Encoding encoding)
        {
            OpenFile(fileName, encoding);
            WriteHeader();
        }

        public virtual void FinishDataExport(DataTable dataTable)
        {
            WriteFooter(dataTable);
        }

        public virtual void FinishDataExport()
        {
            WriteFooter();
        }

        public virtual void DoExport(DataExportEngine export, DataExportType expType, DataTable dataTable, int start, int count, bool writeHeader, string DefaultValue)
        {
            // WriteAllData runs first so a subclass can write the whole table at once. Then each
            // row is wrapped in CellParentStart and CellParentEnd on the given engine, each cell
            // goes through WriteBuffer, and the row is flushed.
            WriteAllData(dataTable);
            for (int r = 0; r < dataTable.Rows.Count; r++)
            {
                DataRow dr = dataTable.Rows[r];
                export.CellParentStart(dataTable, dataTable.TableName);
                int numberOfColumns = dataTable.Columns.Count;
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    DataColumn c = dataTable.Columns[i];
                    // True only for the last column: with 3 columns it is true only at i = 2.
                    bool lastField = i == numberOfColumns - 1;
                    export.WriteBuffer(dr[i], c.ColumnName, c.DataType, DefaultValue, lastField);
                }
                export.CellParentEnd(dataTable, dataTable.TableName);
                export.WriteToFile();
            }
        }

        public virtual void DoExport(DataExportEngine export, DataExportType expType, string tableName, object data, int start, int count, bool writeHeader, string defaultValue)
        {
        }

        /// <summary>
        /// Passes the write request on to WriteValue.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="tag"></param>
        /// <param name="dataType"></param>
        public void WriteBuffer(object str, string tag, Type dataType, object defaultValue, bool lastField)
        {
            WriteValue(str, tag, dataType, defaultValue, lastField);
        }

        /// <summary>
        /// Newline bytes are always UTF-8, whatever encoding textWriter uses.
        /// </summary>
        private readonly byte[] newline = System.Text.Encoding.UTF8.GetBytes(Environment.NewLine);

        /// <summary>
        /// Used for binary data
        /// </summary>
        /// <param name="data"></param>
        public void WriteByteArrayLine(byte[] data)
        {
            // Bytes go straight to fileStream, so text still buffered in textWriter ends up after
            // them unless WriteToFile is called first.
            fileStream.Write(data, 0, data.Length);
            fileStream.Write(newline, 0, newline.Length);
        }

        /// <summary>
        /// Writes a line to the file.
        /// </summary>
        /// <param name="str">the string to write</param>
        public void WriteLine(string str)
        {
            // Needs an open file; textWriter is null before OpenFile and after CloseFile.
            textWriter.WriteLine(str);
        }

        /// <summary>
        /// Writes all buffers to the file.
        /// </summary>
        public void WriteToFile()
        {
            // Does nothing when no file is open.
            if (textWriter != null)
            {
                textWriter.Flush();
            }
        }

        /// <summary>
        /// Merges files into one file
        /// </summary>
        /// <param name="files">the files to merge</param>
        public virtual void MergeFiles(List<string> files)
        {
        }

        /// <summary>
        /// Cancels the export
        /// </summary>
        public void Cancel()
        {
        }

        public virtual void Write(string str)
        {
            textWriter.Write(str);
        }

        /// <summary>
        /// The base version writes no header, only flushing; dataSource, columns and writeHeader
        /// matter only to overrides.
        /// </summary>
        public virtual void WriteHeader(DataTable dataSource, List<string> columns, bool writeHeader)
        {
            WriteToFile();
        }

        public virtual void WriteHeader()
        {
            WriteToFile();
        }

        public virtual void WriteFooter(DataTable dataTable)
        {
            WriteToFile();
        }

        public virtual void WriteFooter()
        {
            WriteToFile();
        }

        /// <summary>
        /// Empty here, so the base DoExport writes no cell text unless a subclass overrides this.
        /// </summary>
        public virtual void WriteValue(object value, string tag, Type dataType, object defaultValue, bool lastField)
        {
        }

        public virtual void CellParentStart(DataTable table, string tag)
        {
        }

        public virtual void CellParentEnd(DataTable table, string tag)
        {
        }

        public virtual void WriteAllData(DataTable dataSource)
        {
        }

        public virtual void WriteAllData(DataSet dataSource)
        {
        }

        /// <summary>
        /// Close the TextWriter and FileStream
        /// Set disposed flag to true
        /// </summary>
        public virtual void Dispose()
        {
            // The disposed flag makes repeated calls do nothing; unlike CloseFile, this leaves the
            // fields holding their references.
            if (!disposed)
            {
                if (textWriter != null)
                {
                    textWriter.Flush();
                    textWriter.Close();
                    textWriter.Dispose();
                }
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
                disposed = true;
            }
        }

        #endregion Methods
    }
}
