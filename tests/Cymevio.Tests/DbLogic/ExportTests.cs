/*
 * Checks the export managers by creating a table, exporting it to a temporary file or folder, and
 * reading the output back. CSV goes through the data export manager with and without an encloser,
 * JSON through the same manager for a provider reading tables as trees, and JSON, XML and SQL
 * through the script export manager, along with the report format chosen from a file extension.
 * Each export runs with an OnExportFinishedEvent handler whose error argument Wait returns, so a
 * null error must hold before any output is read. The finally blocks drop the table and delete the
 * output whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;
using Cymevio.Database.Shared.Logic.Export;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>The data export dialog's manager (CSV) and the script export dialog's manager (JSON, XML, SQL).</summary>
    public class ExportTests : DbLogicTest
    {
        [Fact]
        public void TableToCsvFolder()
        {
            var p = Connect("maria");
            var table = NewName("dl_csv_");
            var dir = Path.Combine(Path.GetTempPath(), table);
            CreateTable(p, table);
            try
            {
                // As DataExportDialog.ExportData sets them for a folder target.
                var options = new DataExportOptions { ExportType = DataExportType.CSV, WriteHeader = true, Encloser = "\"",
                    Tables = new List<DbObject> { Table(p, table) }, FolderPath = dir, MultipleExport = true };
                // With MultipleExport the test expects one file per table, named after the table
                // with a .csv extension, inside FolderPath; the folder is created beforehand.
                Directory.CreateDirectory(dir);
                var manager = ExportManagerService.GetExportManager(p, false);
                var error = Wait<Exception>(done => { manager.OnExportFinishedEvent += (s, m, e) => done(e); manager.ExportData(p, options); });
                Assert.Null(error);
                // lines[0] is the header and lines[1] and lines[2] are the two data rows in id
                // order.
                var lines = File.ReadAllLines(Path.Combine(dir, table + ".csv"));
                // With Encloser set, every field, the header names and the id included, is wrapped
                // in double quotes, and fields are joined by semicolons.
                Assert.Equal("\"id\";\"name\";\"note\"", lines[0]);
                // The NULL note of the first row comes out as an empty enclosed field.
                Assert.Equal("\"1\";\"plain\";\"\"", lines[1]);
                // The name's own double quotes are expected exactly as stored inside the
                // enclosers.
                Assert.Equal("\"2\";\"semi;colon, \"q\" it's\";\"x\"", lines[2]);
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE " + table);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TableToCsvFile()
        {
            var p = Connect("maria");
            var table = NewName("dl_csv_");
            var file = Path.Combine(Path.GetTempPath(), table + ".csv");
            CreateTable(p, table);
            try
            {
                // As DataExportDialog.ExportData sets them for a file target.
                var options = new DataExportOptions { ExportType = DataExportType.CSV, WriteHeader = true,
                    Tables = new List<DbObject> { Table(p, table) }, FilePath = file };
                var manager = ExportManagerService.GetExportManager(p, false);
                var error = Wait<Exception>(done => { manager.OnExportFinishedEvent += (s, m, e) => done(e); manager.ExportData(p, options); });
                Assert.Null(error);
                // Without an encloser the fields are written bare and joined by semicolons; index
                // 2 is the second data row after the header line.
                Assert.Equal("2;semi;colon, \"q\" it's;x", File.ReadAllLines(file)[2]);
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE " + table);
                File.Delete(file);
            }
        }

        [Fact]
        public void TreeTableToJsonFile()
        {
            var p = Connect("sqlite");
            // A provider that reads its tables as data trees.
            p.DataFormat = DataFormat.Tree;
            var table = NewName("dl_tj_");
            var file = Path.Combine(Path.GetTempPath(), table + ".json");
            CreateTable(p, table);
            try
            {
                var options = new DataExportOptions { ExportType = DataExportType.JSON, Tables = new List<DbObject> { Table(p, table) }, FilePath = file };
                var manager = ExportManagerService.GetExportManager(p, false);
                var error = Wait<Exception>(done => { manager.OnExportFinishedEvent += (s, m, e) => done(e); manager.ExportData(p, options); });
                Assert.Null(error);
                // For the tree-format provider only the existence of the output file is checked,
                // not its contents.
                Assert.True(File.Exists(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>The report export format is read from the file name's extension.</summary>
        [Theory]
        [InlineData("photo.jpg", StiExportFormat.ImageJpeg)]
        [InlineData("sheet.xls", StiExportFormat.Excel)]
        [InlineData("rows.csv", StiExportFormat.Csv)]
        [InlineData("scan.tif", StiExportFormat.ImageTiff)]
        public void DocumentFormatFromFileName(string file, StiExportFormat format)
        {
            // Each case maps a file extension to its Stimulsoft export format, e.g. scan.tif to
            // ImageTiff.
            Assert.Equal(format, DocumentUtility.GetExportFormat(file));
        }

        [Theory]
        [InlineData(ExportFileFormat.JSON_FILE)]
        [InlineData(ExportFileFormat.XML_FILE)]
        [InlineData(ExportFileFormat.SQL_FILE)]
        public void TableToScript(ExportFileFormat format)
        {
            var p = Connect("pg");
            var table = NewName("dl_scr_");
            var file = Path.Combine(Path.GetTempPath(), table + (format == ExportFileFormat.JSON_FILE ? ".json" : format == ExportFileFormat.XML_FILE ? ".xml" : ".sql"));
            CreateTable(p, table);
            // More rows than one page (1000) of the manager.
            p.ExecuteNonQuery($"INSERT INTO {table} SELECT g, 'r', NULL FROM generate_series(3, 1002) g");
            // Totals in the checks below: the two rows the checks expect from the created table
            // plus generate_series(3, 1002), ids 3 to 1002, 1000 rows, give 1002, so the output
            // has to span more than one page.
            try
            {
                // As ScriptExportDialog.InitSettings and ExportData set them.
                var settings = new ScriptExportSettings { ExportFormat = format, FilePath = file, ExportData = true,
                    JsonDataExport = format == ExportFileFormat.JSON_FILE, XmlDataExport = format == ExportFileFormat.XML_FILE, SqlDataExport = format == ExportFileFormat.SQL_FILE,
                    ExportType = format == ExportFileFormat.JSON_FILE ? DataExportType.Json : format == ExportFileFormat.XML_FILE ? DataExportType.Xml : DataExportType.Sql };
                var manager = new ScriptExportManager(p);
                var error = Wait<Exception>(done => { manager.OnExportFinishedEvent += (s, m, e) => done(e); manager.ExportScript(p.CurrentDatabaseName, new List<DbObject> { Table(p, table) }, settings); });
                Assert.Null(error);
                var text = File.ReadAllText(file);
                if (format == ExportFileFormat.JSON_FILE)
                {
                    // The JSON root is an object keyed by table name whose value is the array of
                    // row objects.
                    var rows = (JArray)JObject.Parse(text)[table];
                    // 1002 rows means the pages were joined into one array with none lost or
                    // repeated.
                    Assert.Equal(1002, rows.Count);
                    Assert.Equal("semi;colon, \"q\" it's", (string)rows[1]["name"]);
                    // Indexing a missing key would return null and make .Type throw, so the NULL
                    // note must be present as an explicit JSON null.
                    Assert.Equal(JTokenType.Null, rows[0]["note"].Type);
                }
                else if (format == ExportFileFormat.XML_FILE)
                {
                    // Each row is an element named after the table directly under the root
                    // element.
                    var rows = XDocument.Parse(text).Root.Elements(table).ToList();
                    Assert.Equal(1002, rows.Count);
                    Assert.Equal("semi;colon, \"q\" it's", (string)rows[1].Element("name"));
                    // In XML a NULL column is left out of its row element entirely, unlike the
                    // explicit null in JSON.
                    Assert.Null(rows[0].Element("note"));
                }
                else
                {
                    // The script runs into a copy of the table.
                    p.ExecuteNonQuery("DELETE FROM " + table);
                    // Only lines starting with INSERT are run, one line at a time, so each INSERT
                    // in the script must sit on a single line; the table already exists, so other
                    // statements are skipped.
                    foreach (var line in File.ReadAllLines(file))
                        if (line.StartsWith("INSERT"))
                            p.ExecuteNonQuery(line);
                    var t = p.ExecuteQuery($"SELECT name, note FROM {table} ORDER BY id");
                    Assert.Equal(1002, t.Rows.Count);
                    // The name with a semicolon, quotes and an apostrophe must survive the SQL
                    // literal escaping.
                    Assert.Equal("semi;colon, \"q\" it's", t.Rows[1][0]);
                    // NULL must be written as SQL NULL, not as an empty string.
                    Assert.Equal(DBNull.Value, t.Rows[0][1]);
                }
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE " + table);
                File.Delete(file);
            }
        }

        [Fact]
        public void XmlScriptNamesTheEncodingItIsWrittenIn()
        {
            var p = Connect("pg");
            var table = NewName("dl_xenc_");
            var file = Path.Combine(Path.GetTempPath(), table + ".xml");
            CreateTable(p, table, false);
            p.ExecuteNonQuery($"INSERT INTO {table} (id, name) VALUES (1, 'caf\u00e9')");
            try
            {
                var settings = new ScriptExportSettings { ExportFormat = ExportFileFormat.XML_FILE, FilePath = file, ExportData = true,
                    XmlDataExport = true, ExportType = DataExportType.Xml, Encoding = Encoding.GetEncoding("iso-8859-1") };
                var manager = new ScriptExportManager(p);
                var error = Wait<Exception>(done => { manager.OnExportFinishedEvent += (s, m, e) => done(e); manager.ExportScript(p.CurrentDatabaseName, new List<DbObject> { Table(p, table) }, settings); });
                Assert.Null(error);
                // XDocument.Load picks the encoding from the XML declaration, so café comes back
                // only if the declaration names the encoding the file was actually written in.
                Assert.Equal("caf\u00e9", (string)XDocument.Load(file).Root.Element(table).Element("name"));
            }
            finally
            {
                p.ExecuteNonQuery("DROP TABLE " + table);
                File.Delete(file);
            }
        }
    }
}
