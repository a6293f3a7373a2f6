/*
 * Runs a database export on a BackgroundWorker and writes it through an exporter built by
 * ScriptExportFactory. The public ExportScript packs the database name, object list and settings
 * into a SqlThreadInfo; DoWork passes it to the internal ExportScript, which opens the output file
 * and connection, writes object structure and then table data, and closes both in a finally block.
 * Data is read in pages of 1000 rows and written as SQL inserts, JQL-style insert calls, one JSON
 * object or one XML document, depending on the settings flags. Progress and completion reach
 * callers through OnExportEvent and OnExportFinishedEvent, and CancelExport is polled between
 * objects and between pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Settings;
using Newtonsoft.Json;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Data;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Owns one BackgroundWorker for its lifetime; after Dispose sets it to null, ExportScript and
    /// CancelExport do nothing because both test the worker for null first.
    /// </summary>
    public class ScriptExportManager : IDisposable
    {
        #region Properties

        /// <summary>
        /// Shared by every export step; the internal ExportScript forces its connection open before
        /// any structure is written and forces it closed in its finally block.
        /// </summary>
        private readonly DatabaseProvider provider;
        private CultureInfo cultureInfo;

        #endregion Properties

        #region Events

        /// <summary>
        /// Relays each ReportProgress call with its percentage and message; BackgroundWorker raises
        /// ProgressChanged on the synchronization context captured by RunWorkerAsync, so a UI
        /// caller's handlers run on the thread that started the export.
        /// </summary>
        public event ExportEventHandler ?OnExportEvent;
        /// <summary>
        /// Raised once per run with the exception message and exception on failure, a cancel
        /// message and null on cancellation, or an empty message and null on success.
        /// </summary>
        public event ExportFinishedEventHandler ?OnExportFinishedEvent;

        public delegate void ExportEventHandler(object source, int step, string msg);

        public delegate void ExportFinishedEventHandler(object source, string msg, Exception exp);

        #endregion Events

        #region Construction

        /// <summary>
        /// The worker is created here, so a new instance can start an export at once.
        /// </summary>
        public ScriptExportManager(DatabaseProvider provider)
        {
            this.provider = provider;
            this.cultureInfo = Thread.CurrentThread.CurrentCulture;
            InitBackWorker();
        }

        public void Dispose()
        {
            if (this.backWorker != null)
            {
                this.backWorker.Dispose();
                this.backWorker = null;
            }
        }

        #endregion Construction

        #region Export_Data_Methods
        private BackgroundWorker ?backWorker;
        /// <summary>
        /// The null check keeps handlers from being attached twice; progress reporting and
        /// cancellation are switched on because the export methods call ReportProgress and poll
        /// CancellationPending.
        /// </summary>
        private void InitBackWorker()
        {
            if (this.backWorker == null)
            {
                this.backWorker = new BackgroundWorker();
                this.backWorker.WorkerReportsProgress = true;
                this.backWorker.WorkerSupportsCancellation = true;
                this.backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
                this.backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                this.backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }

        /// <summary>
        /// Error is tested first, so an exception thrown during the export is reported with its
        /// message even if cancellation had also been requested.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (this.OnExportFinishedEvent != null)
                    this.OnExportFinishedEvent(this, e.Error.Message, e.Error);
                return;
            }
            if (e.Cancelled)
            {
                if (this.OnExportFinishedEvent != null)
                    this.OnExportFinishedEvent(this, "Script export has been canceled.", null);
                return;
            }
            if (this.OnExportFinishedEvent != null)
                this.OnExportFinishedEvent(this, "", null);
        }

        /// <summary>
        /// Every ReportProgress call in this class passes a string as UserState, so ToString only
        /// forwards that message.
        /// </summary>
        private void backWorker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            if (this.OnExportEvent != null)
                this.OnExportEvent(this, e.ProgressPercentage, e.UserState.ToString());
        }

        /// <summary>
        /// The public ExportScript always passes a SqlThreadInfo; with any other argument ti is
        /// null and the internal ExportScript returns at once. Checking CancellationPending
        /// afterward marks the run as cancelled even when the request arrived after the last check
        /// inside the loops.
        /// </summary>
        private void backWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            var ti = e.Argument as SqlThreadInfo;
            ExportScript(ti, e);

            if (backWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Only requests cancellation; the loops stop at their next object or page, and the finally
        /// block in ExportScript still closes the file and connection.
        /// </summary>
        public void CancelExport()
        {
            if (backWorker != null)
                backWorker.CancelAsync();
        }

        /// <summary>
        /// Bundles the arguments because RunWorkerAsync hands exactly one object to DoWork.
        /// </summary>
        public class SqlThreadInfo
        {
            public CultureInfo cultureInfo;
            public string dbName;
            public List<DbObject> tableList;
            public ScriptExportSettings settings;
        }

        /// <summary>
        /// Returns immediately, and results arrive through the events;
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if an earlier export is
        /// still running.
        /// </summary>
        public void ExportScript(string dbName, List<DbObject> tableList, ScriptExportSettings settings)
        {
            var ti = new SqlThreadInfo();
            ti.cultureInfo = settings.ExportCultureInfo;
            ti.dbName = dbName;
            ti.tableList = tableList;
            ti.settings = settings;
            if (backWorker != null)
                this.backWorker.RunWorkerAsync(ti);
        }

        /// <summary>
        /// Runs on the worker thread. Progress is reported as 10 at the start, 15 once the file is
        /// open, 1 and then per-object values while structure is written, 20 and then per-page
        /// values while data is written, and 100 in the finally block. An exception still closes
        /// the file and connection and then reaches RunWorkerCompleted as e.Error.
        /// </summary>
        internal void ExportScript(SqlThreadInfo? ti, DoWorkEventArgs dwea)
        {
            if (backWorker != null && ti != null)
                this.backWorker.ReportProgress(10, "Data export started...");
            if (ti == null)
                return;
            var setting = ti.settings;
            var expEngine = ScriptExportFactory.CreateExporter(setting, this.provider);
            try
            {
                expEngine.OpenFile(setting.FilePath, ti.settings.Encoding);
                if (backWorker != null)
                    this.backWorker.ReportProgress(15, "Export to file://" + setting.FilePath.Replace(" ", "%20"));
                expEngine.WriteToFile();
                this.provider.ForceOpenConnection();
                DoExportStructure(dwea, expEngine, ti.tableList, ti.settings);
                DoExportData(dwea, expEngine, ti.tableList, ti.settings);
            }
            finally
            {
                // The file, the connection and the engine are released in that order even when
                // OpenFile or a write throws, and the final 100 report follows, so listeners see
                // the end of the run either way.
                expEngine.CloseFile();
                this.provider.ForceCloseConnection();
                expEngine.Dispose();
                if (backWorker != null)
                    this.backWorker.ReportProgress(100, "Data export has been finished");
            }
        }

        /// <summary>
        /// Writes four SQL comment lines naming the engine, database, culture and encoding, and
        /// writes nothing for any other ExportType.
        /// </summary>
        internal void WriteMetaInfo(BaseDataExportEngine exportEngine, ScriptExportSettings settings)
        {
            if (settings.ExportType == DataExportType.SQL)
            {
                exportEngine.Write("-- Database Engine:" + this.provider.ProviderType.FirstName() + " " + Environment.NewLine);
                exportEngine.Write("-- Database Name:" + this.provider.CurrentDatabaseName + " " + Environment.NewLine);
                exportEngine.Write("-- Culture Info:" + settings.ExportCultureInfo.DisplayName + " " + Environment.NewLine);
                exportEngine.Write("-- Encoding Name:" + settings.Encoding.EncodingName + " " + Environment.NewLine);
            }
        }

        /// <summary>
        /// Structure is written only for SQL output, with the database DDL ahead of the object DDL;
        /// the per-object loop is skipped entirely when ExportTableStructure is off.
        /// </summary>
        private void DoExportStructure(DoWorkEventArgs dwea, BaseDataExportEngine exportEngine, List<DbObject> items, ScriptExportSettings settings)
        {
            if (!settings.SqlDataExport)
                return;
            if (settings.ExportDbStructure)
                ExportSqlDatabaseStructure(dwea, exportEngine, settings);
            if (!settings.ExportTableStructure)
                return;
            if (this.backWorker != null)
                this.backWorker.ReportProgress(1, "\nExporting Structure...");
            var step = 0;
            foreach (var tbl in items)
            {
                // Cancellation is checked before each object, so an object already being written
                // is always finished.
                if (backWorker != null && backWorker.CancellationPending)
                {
                    dwea.Cancel = true;
                    return;
                }

                ExportSqlStructure(tbl, exportEngine, settings, dwea);
                // Uses the count of objects finished before this one, so with 4 objects the
                // reports are 0, 22, 45 and 67; an empty list never enters the loop, so Count is
                // never zero here.
                var prog = step * 90 / items.Count;
                if (backWorker != null)
                {
                    this.backWorker.ReportProgress(prog, string.Format("Exporting {0} Structure: {1} ...", tbl.DbObjectType, tbl.QualifiedName));
                }
                step++;
            }
        }

        //Export database structure
        private void ExportSqlDatabaseStructure(DoWorkEventArgs dwea, BaseDataExportEngine exportEngine, ScriptExportSettings setting)
        {
            if (!setting.ExportDbStructure)
                return;
            exportEngine.Write(Environment.NewLine + "-- " + setting.DatabaseName + Environment.NewLine);
            var ret = "";
            // For a database named shop, DropFirstDb writes "DROP DATABASE IF EXISTS shop;"
            // followed by "CREATE DATABASE shop;", and any option other than the two tested gives
            // a plain CREATE.
            if (setting.DbExportOptions == ScriptExportSettings.DbOptions.CreateDbIfNotExist)
                ret = "CREATE DATABASE IF NOT EXISTS " + setting.DatabaseName + ";\n";
            else if (setting.DbExportOptions == ScriptExportSettings.DbOptions.DropFirstDb)
            {
                ret = ret + "DROP DATABASE IF EXISTS " + setting.DatabaseName + ";\n";
                ret = ret + "CREATE DATABASE " + setting.DatabaseName + ";\n";
            }
            else
                ret = ret + "CREATE DATABASE " + setting.DatabaseName + ";\n";
            exportEngine.Write(ret + Environment.NewLine);
            exportEngine.WriteToFile();
        }

        //Export object structure
        private void ExportSqlStructure(DbObject dbo, BaseDataExportEngine expEngine, ScriptExportSettings setting, DoWorkEventArgs? dwea)
        {
            // statement is the terminator used for both the DROP line and the CREATE statement; it
            // stays ";" for events and triggers and becomes "$$" for every other object type.
            var statement = ";";
            var delChanged = false;
            expEngine.Write(Environment.NewLine + "-- " + dbo.QualifiedName + " " + Environment.NewLine);
            if (dbo.DbObjectType != DbObjectType.Event && dbo.DbObjectType != DbObjectType.Trigger)
            {
                // Records the delimiter switch so that the delimiter is reset to ";" after the
                // statement.
                delChanged = true;
                statement = "$$";
                expEngine.Write("Delimiter " + statement + Environment.NewLine);
            }

            var objSql = dbo.GetCreateStatement(false);
            if (setting.TableExportOptions == ScriptExportSettings.TableOptions.CreateIfNotExist)
            {
                var ifne = " IF NOT EXISTS ";
                var objtype = dbo.DbObjectType.ToString();
                // The clause goes right after the first occurrence of the type name. For a Table,
                // "CREATE TABLE t (...)" finds TABLE at 7, idx becomes 12, and the result is
                // "CREATE TABLE IF NOT EXISTS  t (...)".
                var idx = objSql.IndexOf(objtype, StringComparison.OrdinalIgnoreCase);
                idx = idx + objtype.Length;
                objSql = objSql.Substring(0, idx) + ifne + objSql.Substring(idx);
            }
            else if (setting.TableExportOptions == ScriptExportSettings.TableOptions.DropFirst)
            {
                // The DROP ends with the same terminator as the CREATE, so under "$$" both
                // statements end with "$$".
                objSql = "DROP " + dbo.DbObjectType.ToString() + " IF EXISTS " + dbo.QualifiedName  + statement + Environment.NewLine + objSql;
            }
            // Strips every trailing semicolon before the chosen terminator is added, so the
            // statement ends with exactly one terminator.
            objSql = objSql.TrimEnd(';');
            objSql = objSql + statement + Environment.NewLine;

            if (delChanged)
            {
                // Restores ";" as the delimiter for the statements that follow in the script.
                objSql = objSql + "Delimiter ;" + Environment.NewLine;
            }
            expEngine.Write(objSql + Environment.NewLine);
            expEngine.WriteToFile();
        }

        private void ExportTableStructure(DbTable tableData, BaseDataExportEngine expEngine, ScriptExportSettings setting, DoWorkEventArgs? dwea)
        {
            expEngine.Write("\n-- structure:'" + tableData.QualifiedName + "'" + Environment.NewLine);
            var tableSql = tableData.GetCreateStatement(false);
            if (setting.TableExportOptions == ScriptExportSettings.TableOptions.CreateIfNotExist)
            {
                var ifne = " IF NOT EXISTS ";
                var objtype = "TABLE";
                var idx = tableSql.IndexOf(objtype, StringComparison.OrdinalIgnoreCase);
                idx = idx + objtype.Length;
                tableSql = tableSql.Substring(0, idx) + ifne + tableSql.Substring(idx);
            }
            else if (setting.TableExportOptions == ScriptExportSettings.TableOptions.DropFirst)
            {
                tableSql = "DROP TABLE IF EXISTS " + tableData.QualifiedName + "; \n" + tableSql;
            }

            tableSql = tableSql.TrimEnd();
            tableSql = tableSql.TrimEnd(';');
            tableSql = tableSql + Environment.NewLine + ";" + Environment.NewLine;
            expEngine.Write(tableSql + Environment.NewLine);
            expEngine.WriteToFile();
        }

        internal void DoExportData(DoWorkEventArgs dwea, BaseDataExportEngine exportEngine, List<DbObject> tableList, ScriptExportSettings settings)
        {
            if (!settings.ExportData)
                return;

            if (this.backWorker != null)
                this.backWorker.ReportProgress(20, Environment.NewLine + ("Exporting Data..."));

            // JSON output is one object whose members are per-table arrays, and XML output is one
            // Document element that holds every table; both wrappers are opened here and closed
            // after the loop.
            if (settings.JsonDataExport)
                exportEngine.WriteLine("{");
            else if (settings.XmlDataExport)
            {
                // The declared encoding comes from the open writer, for example "utf-8" for a
                // UTF-8 writer, so it matches the bytes being written.
                exportEngine.WriteLine("<?xml version=\"1.0\" encoding=\"" + exportEngine.textWriter.Encoding.WebName + "\" ?>");
                exportEngine.WriteLine("<Document>");
            }

            var tables = 0;
            foreach (var dbo in tableList)
            {
                // Objects whose IsDataObject is false are skipped before the JSON table counter,
                // so they never cause a comma.
                if (!dbo.IsDataObject)
                    continue;
                if (backWorker != null && backWorker.CancellationPending)
                {
                    // Breaking instead of returning still writes the closing brace or tag below.
                    dwea.Cancel = true;
                    break;
                }
                // When several flags are set, JSON wins, then XML, then JQL, and SQL inserts are
                // written when none is set.
                if (settings.JsonDataExport)
                {
                    // tables counts the arrays already written, so a comma precedes each array
                    // after the first, as in {"a":[...],"b":[...]}.
                    if (tables++ > 0)
                        exportEngine.WriteLine(",");
                    ExportJsonData(this.provider, exportEngine, dbo, settings);
                }
                else if (settings.XmlDataExport)
                    ExportXmlData(this.provider, exportEngine, dbo, settings);
                else if (settings.JqlDataExport)
                    ExportJqlInsertData(this.provider, exportEngine, dbo, settings);
                else
                    ExportSqlInsertData(this.provider, exportEngine, dbo, settings);
            }
            if (settings.JsonDataExport)
                exportEngine.WriteLine("}");
            if (settings.XmlDataExport)
                exportEngine.WriteLine("</Document>");
        }

        internal virtual void ExportSqlInsertData(DatabaseProvider provider, BaseDataExportEngine exportEngine, DbObject dbo, ScriptExportSettings options)
        {
            exportEngine.Write(Environment.NewLine + ("-- dump '" + dbo.Name + "' " + Environment.NewLine));
            _ = provider.GetSelectCmd(dbo.Schema, dbo.Name, dbo);

            // page is the start position passed to the provider and advances by limit, and the
            // loop repeats only while a page comes back exactly full. For 2500 rows the reads
            // start at 1, 1001 and 2001 and return 1000, 1000 and 500, and the third read ends the
            // loop. A table of exactly 1000 rows needs one more read that returns zero rows.
            var step = 1;
            var limit = 1000;
            var page = 1;
            var count = 0;
            do
            {
                // A cancel request stops the paging here, and DoExportData then sets dwea.Cancel
                // before the next object.
                if (backWorker != null && backWorker.CancellationPending)
                    break;
                if (provider.ProviderType == ProviderType.SurrealDb)
                {
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, page, limit);
                    count = dataTree.Items.Count;
                    foreach (dynamic d in dataTree.Items)
                    {
                        // Doubled braces are literal braces in string.Format, so each row becomes
                        // INSERT {row json} In name OPTIONS { exclusive: true }.
                        var str = string.Format(@"INSERT {0} In {1} OPTIONS {{ exclusive: true }}", d.ToString(), dbo.QualifiedName);
                        exportEngine.WriteLine(str);
                    }
                    exportEngine.WriteToFile();
                }
                else if (provider.ProviderType == ProviderType.CouchDb)
                {
                    // CouchDb gets one multi-row INSERT per page, with the key field and the whole
                    // document as the two values of each row.
                    var sb = new StringBuilder();
                    sb.AppendFormat("INSERT INTO {0} (KEY,VALUE) ", dbo.QualifiedName);
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, page, limit);
                    count = dataTree.Items.Count;
                    foreach (dynamic d in dataTree.Items)
                    {
                        var str = string.Format(@"VALUES ({0}, {1}),", d[dataTree.KeyField], d.ToString());
                        sb.AppendLine(str);
                    }
                    // Removes the comma and line break after the last VALUES line; with "\r\n"
                    // three characters go, so "VALUES (k, {...}),\r\n" ends as "VALUES (k, {...})"
                    // before ";" is added. The count check below keeps an empty page from writing
                    // anything.
                    sb.Remove(sb.Length - (Environment.NewLine.Length + 1), Environment.NewLine.Length + 1);
                    sb.AppendLine(";");
                    if (count > 0)
                        exportEngine.WriteLine(sb.ToString());
                    exportEngine.WriteToFile();
                }
                else if (provider.ProviderType == ProviderType.FaunaDb)
                {
                    // FaunaDb rows go into one VALUES( ... ) list per page, each row followed by a
                    // comma that the Remove below strips from the last row.
                    var sb = new StringBuilder();
                    sb.AppendFormat("INSERT INTO {0} VALUES(", dbo.QualifiedName);
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, page, limit);
                    count = dataTree.Items.Count;
                    foreach (dynamic d in dataTree.Items)
                    {
                        var str = string.Format(@"{0},", d.ToString(), dbo.QualifiedName);
                        sb.AppendLine(str);
                    }
                    sb.Remove(sb.Length - (Environment.NewLine.Length + 1), Environment.NewLine.Length + 1);
                    sb.AppendLine(");");
                    if (count > 0)
                        exportEngine.WriteLine(sb.ToString());
                    exportEngine.WriteToFile();
                }
                else
                {
                    // Other providers return a DataTable whose rows the engine formats; the table
                    // is named after the object so the engine can use that name.
                    var dt = provider.ExecuteQuery(dbo, page, limit);
                    count = dt.Rows.Count;
                    dt.TableName = dbo.Name;
                    exportEngine.ExportTableData(provider, dt, dbo, options);
                }
                var prog = (step * 90 / step) + 1;
                if (backWorker != null)
                    this.backWorker.ReportProgress(prog, string.Format("Exporting Data: '{0}'   from:{1} to:{2}  ...", dbo.QualifiedName, page, page + count - 1));
                step++;
                page += limit;
            }
            while (limit <= count && count <= limit);
        }

        internal virtual void ExportJqlInsertData(DatabaseProvider provider, BaseDataExportEngine exportEngine, DbObject dbo, ScriptExportSettings options)
        {
            // Strict output mode makes a BsonDocument serialize as standard JSON.
            var setting = new JsonWriterSettings();
            setting.OutputMode = JsonOutputMode.Strict;
            var step = 1;
            var limit = 1000;
            var page = 1;
            var count = 0;
            do
            {
                if (backWorker != null && backWorker.CancellationPending)
                    break;
                // NoSqlProvider rows come back as tree items, and other providers are read page by
                // page into a DataTable.
                if (provider is NoSqlProvider)
                {
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, page, limit);
                    count = dataTree.Items.Count;
                    foreach (var d in dataTree.Items)
                    {
                        if (provider.ProviderType == ProviderType.MongoDb)
                        {
                            var row = (BsonDocument)d;
                            var jsonStr = row.ToJson(setting);
                            // Each document becomes a shell-style call on its own line, for
                            // example db.users.insert({"name":"x"});.
                            var insertStr = "db." + dbo.Name + ".insert(" + jsonStr + ");";
                            exportEngine.WriteLine(insertStr);
                        }
                        else
                        {
                            var jsonStr = JsonConvert.SerializeObject(d);
                            var insertStr = "db." + dbo.Name + ".insert(" + jsonStr + ");";
                            exportEngine.WriteLine(insertStr);
                        }
                       
                    }
                }
                else
                {
                    var dt = provider.ExecuteQuery(dbo, page, limit);
                    count = dt.Rows.Count;
                    dt.TableName = dbo.Name;
                    exportEngine.ExportTableData(provider, dt, dbo, options);
                }
                var prog = (step * 90 / step) + 1;
                if (backWorker != null)
                    this.backWorker.ReportProgress(prog, string.Format("Exporting Data: '{0}'  from:{1} to:{2} ...", dbo.QualifiedName, page, page + count - 1));
                step++;
                page += limit;
            }
            while (limit <= count && count <= limit);
        }

        internal void ExportJsonData(DatabaseProvider provider, BaseDataExportEngine exportEngine, DbObject dbo, ScriptExportSettings options)
        {
            var setting = new JsonWriterSettings();
            setting.Indent = false;
            // The array for this table is opened here. A comma goes before every page or row
            // after the first.
            exportEngine.WriteLine("\"" + dbo.Name + "\":[");
            _ = provider.GetSelectCmd(dbo.Schema, dbo.Name, dbo);

            var step = 1;
            var limit = 1000;
            var page = 1;
            var count = 0;
            // separator is empty until the first row or page is written and "," afterward, and it
            // carries across pages, so all pages join one array with no leading or doubled comma.
            var separator = "";
            do
            {
                if (backWorker != null && backWorker.CancellationPending)
                    break;
                if (provider is NoSqlProvider)
                {
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, page, limit);
                    count = dataTree.Items.Count;
                    foreach (var d in dataTree.Items)
                    {
                        if (provider.ProviderType == ProviderType.MongoDb)
                        {
                            var row = (BsonDocument)d;
                            var jsonSettings = new JsonWriterSettings() { OutputMode = JsonOutputMode.Strict };
                            var jsonStr = row.ToJson(jsonSettings);
                            exportEngine.WriteLine(separator + jsonStr);
                        }
                        else
                        {
                            var jsonStr = JsonConvert.SerializeObject(d);
                            exportEngine.WriteLine(separator + jsonStr);
                        }                       
                        separator = ",";
                    }
                }
                else
                {
                    var dt = provider.ExecuteQuery(dbo, page, limit);
                    count = dt.Rows.Count;
                    // An empty page writes nothing and leaves separator unchanged, so a final
                    // empty page adds no stray comma.
                    if (dt.Rows.Count != 0)
                    {
                        dt.TableName = dbo.Name;
                        var st = JsonConvert.SerializeObject(dt, options.JsonSerSettings);
                        // A DataTable serializes as a JSON array; trimming the brackets leaves
                        // comma-separated row objects that join the table's open array, so
                        // [{"id":1},{"id":2}] becomes {"id":1},{"id":2}.
                        st = st.TrimStart('[');
                        st = st.TrimEnd(']');
                        exportEngine.WriteLine(separator + st);
                        separator = ",";
                    }
                }
                var prog = (step * 90 / step) + 1;
                if (backWorker != null)
                    this.backWorker.ReportProgress(prog, string.Format("Exporting Data: '{0}'  from:{1}  to:{2}  ...", dbo.QualifiedName, page, page + count - 1));
                step++;
                page += limit;
            }
            while (limit <= count && count <= limit);
            // The table's array closes after its last page.
            exportEngine.WriteLine("]");
        }

        /// <summary>
        /// Each NoSQL row is written as its own Document element, and each relational page as
        /// DataTable row elements, all inside the outer Document element that DoExportData opens.
        /// </summary>
        internal void ExportXmlData(DatabaseProvider provider, BaseDataExportEngine exportEngine, DbObject dbo, ScriptExportSettings options)
        {
            var jsonSetting = new JsonWriterSettings();
            jsonSetting.OutputMode = JsonOutputMode.Strict;
            var setting = new JsonWriterSettings();
            setting.Indent = false;
            var step = 1;
            var limit = 1000;
            var page = 1;
            var count = 0;
            do
            {
                if (backWorker != null && backWorker.CancellationPending)
                    break;
                if (provider is NoSqlProvider)
                {
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, page, limit);
                    count = dataTree.Items.Count;
                    foreach (var d in dataTree.Items)
                    {
                        if (provider.ProviderType == ProviderType.MongoDb)
                        {
                            var row = (BsonDocument)d;
                            // DeserializeXNode needs a root name because a JSON object can have
                            // several top-level properties; the row {"a":1,"b":2} becomes
                            // <Document><a>1</a><b>2</b></Document>.
                            var xmlString = JsonConvert.DeserializeXNode(row.ToJson(jsonSetting), "Document").ToString();
                            exportEngine.WriteLine(xmlString);
                        }
                        else
                        {
                            var jsonStr = JsonConvert.SerializeObject(d);
                            var xmlString = JsonConvert.DeserializeXNode(jsonStr, "Document").ToString();
                            exportEngine.WriteLine(xmlString);
                        }
                    }
                }
                else
                {
                    var dt = provider.ExecuteQuery(dbo, page, limit);
                    dt.TableName = dbo.Name;
                    count = dt.Rows.Count;
                    var xdoc = new XmlDocument();
                    // AppendChild on the navigator returns an XmlWriter that writes straight into
                    // xdoc; disposing it completes the content before DocumentElement is read.
                    using (var xmlwriter = xdoc.CreateNavigator().AppendChild())
                    {
                        // IgnoreSchema writes only the row data, one element per row named after
                        // TableName.
                        dt.WriteXml(xmlwriter, XmlWriteMode.IgnoreSchema);
                    }
                    var xelements = xdoc.DocumentElement;
                    // InnerXml leaves out the wrapper root that WriteXml adds, so only the row
                    // elements are written.
                    exportEngine.WriteLine(xelements.InnerXml);
                }
                var prog = (step * 90 / step) + 1;
                if(backWorker!=null)
                    this.backWorker.ReportProgress(prog, string.Format("Exporting Data: '{0}' from:{1} to:{2} ...", dbo.QualifiedName, page, page + count - 1));
                step++;
                page += limit;
            }
            while (limit <= count && count <= limit);
        }
        #endregion
    }
}
