/*
 * Data clients that present sources other than database servers as tables in the inherited
 * TheDataSet: CSV files, a folder's file listing, a DataSet saved as XML, and a database reached
 * over HTTP. Each Open parses the connection string with XmlConnectionInfo, keeps the source in a
 * field, sets DataSource, DataSourceProductName and DatabaseName, and then calls ReadData, which
 * reads from that field. ReadData and Save therefore need Open to have run first. The file clients
 * call AcceptChanges after reading and after saving, so only later edits count as changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Cymevio.Common.XmlClient;
using Cymevio.Database.Engine.Base;
using Cymevio.Database.Engine.Csv;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Connection.Db;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Engine.XMLEngine
{
    /// <summary>
    /// The CSV files of a folder (or one file), each a table named after the file.
    /// </summary>
    internal class CsvClient : BaseDataClient
    {
        private XmlConnectionInfo cv;

        private IEnumerable<string> Files()
        {
            // A path that names an existing file is used alone; anything else is passed to
            // GetFiles as a folder, with these extensions.
            if (System.IO.File.Exists(cv.Source))
                return new[] { cv.Source };
            return SqlUtil.GetFiles(cv.Source, ".csv|.txt|.tab");
        }

        public override void Open(string connectionString)
        {
            cv = new XmlConnectionInfo(connectionString);
            DataSource = cv.Source;
            DataSourceProductName = "Csv";
            // For a folder the trailing separators are trimmed first, so C:\data\ gives data; for
            // a file the name without its extension is used.
            DatabaseName = System.IO.File.Exists(cv.Source) ? Path.GetFileNameWithoutExtension(cv.Source) : Path.GetFileName(cv.Source.TrimEnd('/', '\\'));
            TheDataSet.DataSetName = DatabaseName;
            ReadData();
        }

        public override void ReadData()
        {
            TheDataSet.Clear();
            TheDataSet.Tables.Clear();
            var csv = new CsvFileManager();
            foreach (var file in Files())
            {
                // Files ending in .tab, in any case, are split on tabs and all others on commas,
                // with double quotes around fields.
                var table = csv.ReadCsv(file, "utf-8", 1, int.MaxValue, true, file.EndsWith(".tab", StringComparison.OrdinalIgnoreCase) ? '\t' : ',', '"');
                // A table is named after its file without the extension, so two files such as
                // a.csv and a.txt give the same name and Tables.Add throws DuplicateNameException.
                table.TableName = Path.GetFileNameWithoutExtension(file);
                TheDataSet.Tables.Add(table);
            }
            // Marks the loaded rows as unchanged, so GetChanges in Save sees only later edits.
            TheDataSet.AcceptChanges();
        }

        public override void Save()
        {
            var csv = new CsvFileManager();
            // Save walks the files again, so a table with no file behind it is not written, and
            // only tables with changes are rewritten.
            foreach (var file in Files())
            {
                var table = TheDataSet.Tables[Path.GetFileNameWithoutExtension(file)];
                if (table != null && table.GetChanges() != null)
                    csv.WriteCsv(table, file, true, file.EndsWith(".tab", StringComparison.OrdinalIgnoreCase) ? '\t' : ',', '"');
            }
            TheDataSet.AcceptChanges();
        }
    }

    /// <summary>
    /// The files of a folder and its subfolders as one table (name, folder, size, times).
    /// </summary>
    internal class FileSystemClient : BaseDataClient
    {
        private string folder = string.Empty;

        public override void Open(string connectionString)
        {
            folder = new XmlConnectionInfo(connectionString).Source;
            DataSource = folder;
            DataSourceProductName = "FileSystem";
            DatabaseName = Path.GetFileName(folder.TrimEnd('/', '\\'));
            ReadData();
        }

        public override void ReadData()
        {
            TheDataSet.Tables.Clear();
            var table = new DataTableEx("Files");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Folder", typeof(string));
            table.Columns.Add("Extension", typeof(string));
            table.Columns.Add("Length", typeof(long));
            table.Columns.Add("CreationTime", typeof(DateTime));
            table.Columns.Add("LastWriteTime", typeof(DateTime));
            // Recurses into all subfolders; a missing or unreadable folder makes EnumerateFiles
            // throw.
            foreach (var path in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
            {
                var fi = new FileInfo(path);
                table.Rows.Add(fi.Name, fi.DirectoryName, fi.Extension, fi.Length, fi.CreationTime, fi.LastWriteTime);
            }
            // Rows are accepted before the table joins the set, so the listing starts with no
            // changes.
            table.AcceptChanges();
            TheDataSet.Tables.Add(table);
        }

        /// <summary>
        /// Left empty, so edits to the listing are never written to disk.
        /// </summary>
        public override void Save()
        {
        }
    }

    /// <summary>
    /// A DataSet kept in a file (XML with its schema).
    /// </summary>
    internal class ObjectFileClient : BaseDataClient
    {
        private string file = string.Empty;

        public override void Open(string connectionString)
        {
            file = new XmlConnectionInfo(connectionString).Source;
            DataSource = file;
            DataSourceProductName = "Object";
            DatabaseName = Path.GetFileNameWithoutExtension(file);
            ReadData();
        }

        public override void ReadData()
        {
            TheDataSet.Clear();
            // A missing file leaves the set empty instead of failing, and Save then creates the
            // file.
            if (System.IO.File.Exists(file))
                TheDataSet.ReadXml(file, XmlReadMode.ReadSchema);
            TheDataSet.AcceptChanges();
        }

        public override void Save()
        {
            // The schema is written along with the data, so ReadSchema in ReadData restores the
            // column types.
            TheDataSet.WriteXml(file, XmlWriteMode.WriteSchema);
            TheDataSet.AcceptChanges();
        }
    }

    /// <summary>
    /// A database behind the HTTP database bridge: each command is posted to the bridge URL
    /// (cmd, secpwd, ctype form fields) and the rows come back as an HTML/XML table.
    /// </summary>
    internal class WebDbBridgeClient : BaseDataClient
    {
        protected XmlConnectionInfo cv;
        protected string SecurityPassword = string.Empty;

        public override void Open(string connStr, string filePath)
        {
            cv = new XmlConnectionInfo(connStr);
            // A non-empty filePath replaces the Source taken from the string.
            if (!string.IsNullOrEmpty(filePath))
                cv.Source = filePath;
            // XmlConnectionInfo does not parse SecurityPassword or Database, so both are read from
            // the raw string.
            SecurityPassword = SqlUtil.GetValue("SecurityPassword", SqlUtil.SplitToTokens(connStr));
            DataSource = cv.Source;
            DataSourceProductName = "WebDbBridge";
            DatabaseName = SqlUtil.GetValue("Database", SqlUtil.SplitToTokens(connStr));
            IsWebSource = true;
            ReadData();
        }

        public override void Open(string connStr)
        {
            Open(connStr, null);
        }

        public override void ReadData()
        {
            TheDataSet.Tables.Clear();
            var tables = new DataTableEx("Tables");
            WebExcuteCmd(tables, "tables", "tables", cv.Source, SecurityPassword, cv.Username, cv.Password);
            // The first column of each row is a table name. The tables are added empty, and their
            // rows arrive per query through GetDataTable.
            foreach (DataRow row in tables.Rows)
                TheDataSet.Tables.Add(new DataTableEx(row[0].ToString()));
        }

        public override DataTable GetDataTable(string tableName, DataTableEx result, ParseSelectSql sqlobj, string sql)
        {
            var table = result ?? new DataTableEx(tableName);
            WebExcuteCmd(table, "select", sql, cv.Source, SecurityPassword, cv.Username, cv.Password);
            return table;
        }

        public override int ExecuteNonQuery(string cmd)
        {
            var result = new DataTableEx("Result");
            WebExcuteCmd(result, "nonquery", cmd, cv.Source, SecurityPassword, cv.Username, cv.Password);
            // The first cell of the first returned row is taken as the count, and no rows gives 0.
            return result.Rows.Count > 0 ? Convert.ToInt32(result.Rows[0][0]) : 0;
        }

        /// <summary>
        /// Left empty because changes reach the server only as commands through ExecuteNonQuery.
        /// </summary>
        public override void Save()
        {
        }
    }

    /// <summary>
    /// A database behind the HTTP database proxy; it speaks the bridge's protocol.
    /// </summary>
    internal class WebDbProxyClient : WebDbBridgeClient
    {
        public override void Open(string connStr, string filePath)
        {
            // The base Open(connStr) calls the virtual two-argument Open, so both overloads land
            // here. The name is set after base.Open, which has already run ReadData under the name
            // WebDbBridge.
            base.Open(connStr, filePath);
            DataSourceProductName = "WebDbProxy";
        }
    }
}
