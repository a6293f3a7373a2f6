/*
 * Writes a SQL dump of a database to one file on a BackgroundWorker. ExportAsSql packs its
 * arguments into a SqlThreadInfo and starts the worker. DoWork then calls ExportSql, which
 * switches the provider to the target database and writes a header. Next come the database
 * statement and each table, view or procedure definition, then table rows fetched in batches. A
 * finally block closes the file and connection and restores the previous database. Progress and
 * completion reach callers only through OnExportEvent and OnExportFinishedEvent. Cancellation is
 * checked between objects and between tables, never inside a table's batches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Threading;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Data.Settings;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Logic.Export
{
    public class SQLExportManager : IDisposable
    {
        private string fileName = string.Empty;
        readonly DatabaseProvider provider;
        /// <summary>
        /// Taken from the constructing thread and shown only in the dump header;
        /// setting.ExportCultureInfo does not feed the header.
        /// </summary>
        readonly CultureInfo cultureInfo;
        internal SqlUtil sqlUtil = new SqlUtil();
        /// <summary>
        /// Instance field that is never reset by an export, so it counts rows across all tables and
        /// successive exports. Starting from 0, the first report comes at the 51st row, then every
        /// 50 rows after that.
        /// </summary>
        private int msgCounter;

        /// <summary>
        /// The worker is created here, so handlers must be attached to the events before
        /// ExportAsSql is called.
        /// </summary>
        public SQLExportManager(string fileName, DatabaseProvider provider)
        {
            this.fileName = fileName;
            this.provider = provider;            
            cultureInfo = Thread.CurrentThread.CurrentCulture;
            InitBackWorker();
        }
        public delegate void ExportEventHandler(object source, int step, string msg);
        public event ExportEventHandler OnExportEvent;

        public delegate void ExportFinishedEventHandler(object source, string msg, Exception exp);
        public event ExportFinishedEventHandler OnExportFinishedEvent;

        private BackgroundWorker backWorker;

        /// <summary>
        /// The null check means one worker per manager. Dispose sets it back to null, and
        /// ExportAsSql and CancelExport both use it.
        /// </summary>
        private void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }

        /// <summary>
        /// Exactly one message is raised. An exception from ExportSql arrives here as e.Error after
        /// its finally block has run. e.Result is read only in the success branch.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, e.Error.Message, e.Error);
            }
            else if (e.Cancelled)
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, "SQL export has been canceled.", null);
            }
            else
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, e.Result.ToString(), null);
            }
        }

        /// <summary>
        /// UserState is a string in every ReportProgress call in this class. The percentage is not
        /// monotonic: a run can report 1, then 0 to 90 over objects, 20, per-batch values, 10 every
        /// 50 rows, and 100.
        /// </summary>
        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnExportEvent != null)
                OnExportEvent(this, e.ProgressPercentage, e.UserState.ToString());
        }

        /// <summary>
        /// Cancellation is tested only after ExportSql returns. e.Result is still set, but the
        /// completed handler reports the cancel message when e.Cancel is true.
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only ExportAsSql supplies this argument. Any other type would give null here, and
            // the resulting exception would surface through e.Error.
            SqlThreadInfo sti = e.Argument as SqlThreadInfo;
            backWorker.ReportProgress(10, "Exporting SQL...");
            ExportSql(sti, e);
            if (backWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            e.Result = "SQL Export has been finished.";
        }

        /// <summary>
        /// Only sets CancellationPending. Rows of the table being exported keep going until the
        /// next loop check, and the partly written file is closed and kept.
        /// </summary>
        public void CancelExport()
        {
            backWorker.CancelAsync();
        }

        public class SqlThreadInfo
        {
            public string dbName;
            public List<DbBaseData> tableList;
            public SqlExportOptions setting;
            public CultureInfo cultureInfo;
        }

        /// <summary>
        /// BackgroundWorker rejects RunWorkerAsync while it is busy, so one manager runs one export
        /// at a time.
        /// </summary>
        public void ExportAsSql(string dbName, List<DbBaseData> tableList, SqlExportOptions setting)
        {
            SqlThreadInfo sqlThread = new SqlThreadInfo
                {
                    cultureInfo = setting.ExportCultureInfo,
                    dbName = dbName,
                    tableList = tableList,
                    setting = setting
                };
            backWorker.RunWorkerAsync(sqlThread);
        }

        internal void ExportSql(SqlThreadInfo ti, DoWorkEventArgs e)
        {
            // The previous database is restored in the finally block whether the export succeeds,
            // fails or is cancelled.
            string curDbName = provider.CurrentDatabaseName;
            provider.ChangeDatabase(ti.dbName);

            DataExportEngine exportEngine = SQLExportFactory.CreateExporter(provider);

            try
            {
                exportEngine.OpenFile(fileName, ti.setting.ExportEncoding);

                // Each section below uses the same pairing: Write followed by WriteToFile.
                exportEngine.Write(this.GetHeaderString(ti.setting.ExportEncoding));
                exportEngine.WriteToFile();

                // One connection is held open across all structure and data queries and is
                // released by ForceCloseConnection in the finally block.
                provider.ForceOpenConnection();
                DoExportStructure(exportEngine, ti.tableList, ti.setting);
                DoExportData(exportEngine, ti.tableList, ti.setting);
            }
            finally
            {
                // Runs on success, error and cancel alike. As a result, progress 100 with the
                // finished text is reported even before an error is raised to callers.
                exportEngine.CloseFile();
                provider.ForceCloseConnection();
                provider.ChangeDatabase(curDbName);
                exportEngine.Dispose();

                backWorker.ReportProgress(100, "SQL Export has been finished.");
            }
        }

        /// <summary>
        /// The database statement is written even when ExportTableStructure is off. An empty list
        /// skips the loop, so the division never sees zero.
        /// </summary>
        private void DoExportStructure(DataExportEngine exportEngine, List<DbBaseData> tableList, SqlExportOptions setting)
        {
            backWorker.ReportProgress(1, "Exporting Structure...");
            // export database structure
            ExportDatabaseStructure(exportEngine, setting);

            if (!setting.ExportTableStructure) return;
            int counter = 0;
            foreach (DbBaseData dataBaseData in tableList)
            {
                if (backWorker.CancellationPending)
                    break;

                if (dataBaseData.DbObjectType == DbObjectType.Table)
                    ExportTableStructure((TableData)dataBaseData, exportEngine, setting);
                else if (dataBaseData.DbObjectType == DbObjectType.View)
                    ExportViewStructure((ViewData)dataBaseData, exportEngine, setting);
                else if (dataBaseData.DbObjectType == DbObjectType.Procedure)
                    ExportProcedureStructure((ProcedureData)dataBaseData, exportEngine, setting);
                // Computed before counter is incremented. With 4 objects the reports are 0, 22, 45
                // and 67, so 90 is never reached. Objects of other types are skipped but still
                // counted.
                int step = counter * 90 / tableList.Count;
                backWorker.ReportProgress(step, string.Format("Exporting '{0}' Structure...", dataBaseData.Name));
                counter++;
            }
        }

        // *) exports database statement
        private void ExportDatabaseStructure(DataExportEngine exportEngine, SqlExportOptions setting)
        {
            // With DropFirstDb and the name shop, the output is "DROP DATABASE IF EXISTS shop;"
            // followed by "CREATE DATABASE shop;". The name is inserted as given, without quoting.
            if (!setting.ExportDbStructure) return;
            if (setting.AddRegions)
                exportEngine.Write("\n#region Database Structure: '" + setting.DatabaseName + "'\n\n");
            
            string exportString = "";
            if (setting.DbExportOptions == SqlExportOptions.DbOptions.CreateDbIfNotExist)
                exportString = "CREATE DATABASE IF NOT EXISTS " + setting.DatabaseName + ";\n";
            else if (setting.DbExportOptions ==  SqlExportOptions.DbOptions.DropFirstDb)
            {
                exportString += "DROP DATABASE IF EXISTS " + setting.DatabaseName + ";\n";
                exportString += "CREATE DATABASE " + setting.DatabaseName + ";\n";
            }
            else
                exportString = exportString + "CREATE DATABASE " + setting.DatabaseName + ";\n";

            exportEngine.Write(exportString + Environment.NewLine);
            
            if (setting.AddRegions) exportEngine.Write("\n#endregion\n");
            exportEngine.WriteToFile();
        }

        // *) export table structure
        // *) export procedure structure
        // *) export view structure

        private void ExportTableStructure(TableData tableData, DataExportEngine expEngine, SqlExportOptions setting)
        {            
            if (setting.AddRegions)
                expEngine.Write("\n#region Table Structure:'" + tableData.NormalizedName + "'\n\n");
            var definition = provider.GetTableDefinition(tableData);

            if (setting.TableExportOptions == SqlExportOptions.TableOptions.CreateIfNotExist)
            {
                var insertValue = " IF NOT EXISTS ";
                var insertAfter = "TABLE";
                // Matches the first "TABLE" in any case. "CREATE TABLE t (...)" becomes "CREATE
                // TABLE IF NOT EXISTS  t (...)", with two spaces. With no match, idx becomes -1 +
                // 5 = 4 and the text goes in after the fourth character.
                var idx = definition.IndexOf(insertAfter, StringComparison.OrdinalIgnoreCase);
                idx = idx + insertAfter.Length;
                definition = definition.Substring(0, idx) + insertValue + definition.Substring(idx);
            }
            else if (setting.TableExportOptions == SqlExportOptions.TableOptions.DropFirst)
            {
                definition = "DROP TABLE IF EXISTS "+ tableData.NormalizedName + "; \n" + definition;
            }

            // A definition already ending in ";" gets only the "\n" from the next line. Otherwise
            // ";\n" plus "\n" follows.
            if (!definition.EndsWith(";")) definition += ";\n";
            expEngine.Write(definition + "\n");
            if (setting.AddRegions) expEngine.Write("\n#endregion\n");
            expEngine.WriteToFile();
        }

        /// <summary>
        /// Views are governed by TableExportOptions, not by a separate option. An empty definition
        /// produces a "#" comment line instead of SQL.
        /// </summary>
        private void ExportViewStructure(ViewData viewData, DataExportEngine exprovider, SqlExportOptions setting)
        {
            if (setting.AddRegions)
                exprovider.Write("\n#region View Structure:'" + viewData.NormalizedName + "'\n\n");

            string definition = viewData.Definition;
            if (definition.Length>0)
            {
                if (setting.TableExportOptions == SqlExportOptions.TableOptions.CreateIfNotExist)
                {
                    var insertValue = " IF NOT EXISTS ";
                    var insertAfter = "VIEW";
                    // With no "VIEW" in the text, idx becomes -1 + 4 = 3, so the clause is
                    // inserted after the third character.
                    var idx = definition.IndexOf(insertAfter, StringComparison.OrdinalIgnoreCase);
                    idx = idx + insertAfter.Length;
                    definition = definition.Substring(0, idx) + insertValue + definition.Substring(idx);
                }
                else if(setting.TableExportOptions == SqlExportOptions.TableOptions.DropFirst)
                {
                    definition = "DROP VIEW IF EXISTS "+ viewData.NormalizedName + "; \n" + definition;
                }
                
                if (!definition.EndsWith(";", StringComparison.Ordinal))
                    definition += ";";
                exprovider.Write(definition + "\n");
            }
            else
            {
                exprovider.Write("#Could not extract the view definition\n");
            }
            if (setting.AddRegions) exprovider.Write("\n#endregion\n");
            exprovider.WriteToFile();
        }        
        
        /// <summary>
        /// Follows the same rules as views, also under TableExportOptions. With no "PROCEDURE" in
        /// the text, the insert lands after the eighth character.
        /// </summary>
        private void ExportProcedureStructure(ProcedureData procedureData, DataExportEngine exprovider, SqlExportOptions setting)
        {
            if (setting.AddRegions)
                exprovider.Write("\n#region Procedure Structure:'" + procedureData.NormalizedName + "'\n\n");

            string definition = procedureData.Definition;
            if (definition.Length>0)
            {

                if (setting.TableExportOptions == SqlExportOptions.TableOptions.CreateIfNotExist)
                {
                    var insertValue = " IF NOT EXISTS ";
                    var insertAfter = "PROCEDURE";
                    var idx = definition.IndexOf(insertAfter, StringComparison.OrdinalIgnoreCase);
                    idx = idx + insertAfter.Length;
                    definition = definition.Substring(0, idx) + insertValue + definition.Substring(idx);
                }
                else if (setting.TableExportOptions == SqlExportOptions.TableOptions.DropFirst)
                {
                    definition = "DROP PROCEDURE IF EXISTS "+ procedureData.NormalizedName + "; \n" + definition;
                }

                if (!definition.EndsWith(";", StringComparison.Ordinal))
                    definition += ";";
                exprovider.Write(definition + "\n");
            }
            else
            {
                exprovider.Write("#Could not extract the definition\n");
            }
            if (setting.AddRegions) exprovider.Write("\n#endregion\n");
            exprovider.WriteToFile();
        }
        /// <summary>
        /// Only TableData entries have rows exported; views and procedures were handled in the
        /// structure pass.
        /// </summary>
        internal void DoExportData(DataExportEngine exportEngine, List<DbBaseData> tableList, SqlExportOptions setting)
        {
            if (!setting.ExportData)
                return;
            backWorker.ReportProgress(20, "Exporting Data...");
            foreach (DbBaseData currentData in tableList)
            {
                if (backWorker.CancellationPending)
                    break;
                TableData data = currentData as TableData;
                if (data != null) ExportData(provider, exportEngine, data, setting);
            }

        }

        internal void ExportData(DatabaseProvider provider, DataExportEngine exportEngine, TableData table, SqlExportOptions setting)
        {
            // The row count decides the batch layout: each key of rowSteps is a start row and its
            // value is the number of rows to fetch.
            var rowCount = provider.GetRowCount(table.NormalizedName);

            var rowSteps = sqlUtil.ComputeSelectSteps(provider, rowCount);
            // A table with no batches writes nothing, not even its region markers.
            if (rowSteps.Count == 0)
                return;

            if (setting.AddRegions)
                exportEngine.Write("\n#region Table Data:'" + table.Name + "'\n\n");

            // The command is built once and reused for every batch, with only start and count
            // changing.
            var cmd = provider.GetSelectCmd(table.Name, table);

            int counter = 1;
            foreach (int step in rowSteps.Keys)
            {
                var start = step;
                var count = rowSteps[step];
                var dataTable = provider.ExecuteSelect(cmd, start, count);
                dataTable.TableName = table.Name;
                ExportData(dataTable, exportEngine, table);

                // counter starts at 1, so the last batch reports 90. Three batches report 30, 60
                // and 90.
                var step2 = counter * 90 / rowSteps.Keys.Count;
                backWorker.ReportProgress(step2, string.Format("Exporting Table {0}...", table.Name));
                counter++;
            }

            if (setting.AddRegions) exportEngine.Write("\n#endregion\n");
        }

        /// <summary>
        /// Column names are gathered once per batch. Each row is wrapped in
        /// CellParentStart/CellParentEnd with the normalized table name and written out before the
        /// next row. WriteFooter runs once per batch, so a table fetched in three batches gets
        /// three footers.
        /// </summary>
        private void ExportData(DataTable dataTable, DataExportEngine exportEngine, TableData table)
        {
            var columns = new List<string>();
            foreach (DataColumn column in dataTable.Columns)
            {
                columns.Add(column.ColumnName);
            }

            for (int rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
            {
                DataRow row = dataTable.Rows[rowIndex];
                exportEngine.CellParentStart(table.NormalizedName);
                int totalCols = dataTable.Columns.Count;
                for (int colindex = 0; colindex < dataTable.Columns.Count; colindex++)
                {
                    var dataColumn = dataTable.Columns[colindex];
                    // Only the final column is flagged, which lets the engine end a row's value
                    // list differently.
                    bool lastField = (colindex == totalCols - 1);
                    exportEngine.WriteBuffer(row[colindex], columns[colindex],dataColumn.DataType, dataColumn.DefaultValue, lastField);
                }
                exportEngine.CellParentEnd(table.NormalizedName);
                exportEngine.WriteToFile();

                if (msgCounter == 50)
                {
                    backWorker.ReportProgress(10, "Exporting Table " + table.Name + "...");
                    msgCounter = 0;
                }
                msgCounter++;
            }
            exportEngine.WriteFooter(dataTable);
        }

        /// <summary>
        /// Called after ChangeDatabase, so CurrentDatabaseName here names the exported database.
        /// DateTime.Now is formatted with the worker thread's culture. Every line starts with "#",
        /// like the region markers.
        /// </summary>
        private string GetHeaderString(System.Text.Encoding enc)
        {
            
            string header = "#-------------------------------------------------------------------------------------------------------\n" +
                "# Cymevio Database Master SQL Dump" +
                "\n# Host:" + provider.ServerInfo +
                "\n# Database: " + provider.CurrentDatabaseName +
                "\n# Date Time:" + DateTime.Now.ToString() +
                "\n# Encoding: " + enc.EncodingName +
                "\n# Culture: " + cultureInfo.Name + "(" + cultureInfo.EnglishName + ")" +
                "\n#-------------------------------------------------------------------------------------------------------\n";
            return header;

        }
        public void Dispose()
        {
            // The null check makes repeated Dispose calls harmless.
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }
    }
}
