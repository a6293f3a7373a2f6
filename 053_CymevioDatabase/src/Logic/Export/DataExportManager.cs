/*
 * Runs a database data export on a BackgroundWorker and reports its progress and completion
 * through two events. ExportData packs the provider, options and first table into an
 * ExportThreadInfo and starts the worker. The worker either writes data already held in the
 * options or opens the connection and selects each table slice by slice. Every path ends in
 * ExportDataTable or ExportDataTreeAsJson, which write files named by GetFilePath. The single
 * DataExportOptions instance is shared and mutated along the way (CurrentStart, SliceCount,
 * DataToExport, FilePath), so later steps depend on values set by earlier ones.
 */
using System;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;

using Cymevio.Common.Framework.Services;
using Cymevio.Database.Enterprise.Export;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Export
{
    /// <summary>
    /// Bundles the provider, options and target object so they can travel as the single argument
    /// that RunWorkerAsync passes to DoWork.
    /// </summary>
    public class ExportThreadInfo
    {
        public DbObject DboToExport;
        public DataExportOptions options;
        public DatabaseProvider provider;
    }
    public class DataExportManager : IDisposable, IProgressService
    {
        /// <summary>
        /// Raised from ProgressChanged; step carries the worker's progress percentage, from 10 up
        /// to 100.
        /// </summary>
        public delegate void ExportEventHandler(object source, int step, string msg);
        public delegate void ExportFinishedEventHandler(object source, string msg, Exception exp);

        public event ExportEventHandler OnExportEvent;
        public event ExportFinishedEventHandler OnExportFinishedEvent;

        protected BackgroundWorker backWorker;

        #region IDisposable Members
        /// <summary>
        /// After disposal the worker field is null, so ExportData and CancelProcess need a new
        /// manager instance.
        /// </summary>
        public void Dispose()
        {
            if (backWorker != null)
            {
                backWorker.Dispose();
                backWorker = null;
            }
        }
        #endregion

        #region IProgressService Members
        /// <summary>
        /// Only requests cancellation; the export loops check the flag between tables and slices,
        /// so a slice already being written still completes.
        /// </summary>
        public void Cancel()
        {
            this.CancelProcess();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a row-range tag before the extension when the export is split. Example: "out.csv",
        /// CurrentStart 11, start2 1, count 10 gives lastStart 10, start 11, end 20, so the result
        /// is "out.11_20.csv". A CurrentStart of zero or less leaves lastStart at 0.
        /// </summary>
        public string GetFilePath(string filePath,
            DataExportOptions options, int start2, int count, int sliceCount)
        {
            // file with no slicing
            if (sliceCount <= 1)
                return filePath;

            // slice just means adding tag
            int lastStart = 0;
            if (options.CurrentStart > 0)
                lastStart = options.CurrentStart - 1;
            int start = lastStart + start2;
            int end = (start + count) - 1;

            string fileDir = Path.GetDirectoryName(filePath);
            string filename = Path.GetFileNameWithoutExtension(filePath);
            string fileExt = Path.GetExtension(filePath);

            string seqFilename = $"{filename}.{start}_{end}{fileExt}";
            string fullpath = Path.Combine(fileDir, seqFilename);

            return fullpath;
        }

        /// <summary>
        /// Returns true for the listed document, spreadsheet, image and markup formats and false
        /// for every other export type.
        /// </summary>
        public bool PageData(DataExportOptions options)
        {
            if (options.ExportType == DataExportType.PDF
             || options.ExportType == DataExportType.PNG
             || options.ExportType == DataExportType.XPS
             || options.ExportType == DataExportType.MSExcel2003
             || options.ExportType == DataExportType.MSExcel
             || options.ExportType == DataExportType.MSExcelXml
             || options.ExportType == DataExportType.MSWord
             || options.ExportType == DataExportType.OOWriter
             || options.ExportType == DataExportType.OOCalc
             || options.ExportType == DataExportType.MSPowerPoint
             || options.ExportType == DataExportType.RTF
             || options.ExportType == DataExportType.HTML
             || options.ExportType == DataExportType.PDF
                ) 
                return true;
            return false;
        }
        #endregion

        #region Constructors
        public DataExportManager()
        {
            this.InitBackWorker();
        }
        #endregion

        #region Export engine functions
        /// <summary>
        /// The guard keeps the handlers from being attached twice, which would raise every event
        /// twice.
        /// </summary>
        private void InitBackWorker()
        {
            if (backWorker == null)
            {
                backWorker = new BackgroundWorker();
                backWorker.WorkerReportsProgress = true;
                backWorker.WorkerSupportsCancellation = true;
                backWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
                backWorker.RunWorkerCompleted += 
                    new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
                backWorker.ProgressChanged += 
                    new ProgressChangedEventHandler(backWorker_ProgressChanged);
            }
        }
        private void backWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first, then Cancelled, before Result is read; BackgroundWorker
            // throws when Result is read after an error or cancellation.
            if (e.Error != null)
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, e.Error.Message, e.Error);
            }
            else if (e.Cancelled)
            {
                if (OnExportFinishedEvent != null)
                    OnExportFinishedEvent(this, "Data export has been cancelled.", null);
            }
            else
            {
                if (OnExportFinishedEvent != null)
                {
                    // When the direct-data branch of DoWork returns early, Result stays null, so
                    // this fallback still reports "Finished".
                    string msg = (e.Result != null) ? e.Result.ToString() : "Finished";
                    this.OnExportFinishedEvent(this, msg, null);
                }
            }
        }
        private void backWorker_ProgressChanged(
            object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises ProgressChanged on the synchronization context captured when
            // the worker started, so subscribers started from a UI thread receive it there.
            if (OnExportEvent != null)
            {
                string msg = (e.UserState != null) ? e.UserState.ToString() : "";
                OnExportEvent(this, e.ProgressPercentage, msg);
            }
        }
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ExportThreadInfo etinfo = e.Argument as ExportThreadInfo;
            try
            {
                //
                // If Data available (ie. SELECT result)
                //
                if (etinfo.options.DataToExport != null || etinfo.options.ObjectDataToExport != null)
                {
                    ExportDataTable(etinfo.provider, etinfo.options, etinfo.DboToExport, e);
                    return;
                }
                else
                {
                    //
                    // Else select and export (ie. SELECT any table)
                    //
                    etinfo.provider.ForceOpenConnection();

                    if (etinfo.options.MultipleExport)
                        this.ExportMultipleData(etinfo.provider, etinfo.options, e);
                    else
                        this.SelectAndExportData(etinfo.provider, etinfo.options, 
                            etinfo.DboToExport, e);

                    etinfo.provider.ForceCloseConnection();
                }

            }
            catch (Exception exp)
            {
                throw exp;
            }

            // Cancellation set inside the export loops is marked here as well; the completion
            // handler then takes its cancelled branch despite the Result string.
            if (backWorker.CancellationPending)
                e.Cancel = true;
            e.Result = "Finished";
        }

        /// <summary>
        /// Export data of a specified object from a database provider using 
        /// the DBExportOption specified by 'options'
        /// </summary>
        /// <param name="provider">Database provider.</param>
        /// <param name="options">Export options.</param>
        public void ExportData(DatabaseProvider provider, DataExportOptions options)
        {
            ExportThreadInfo etinfo = new ExportThreadInfo();
            etinfo.provider = provider;
            etinfo.options = options;
            // Only the first table is used for a single export; ExportMultipleData walks
            // options.Tables itself.
            etinfo.DboToExport = options.Tables.Count > 0 ? options.Tables[0] : null;

            // RunWorkerAsync throws while the worker is still busy, so only one export runs per
            // manager at a time.
            this.backWorker.RunWorkerAsync(etinfo);
        }
        public void CancelProcess()
        {
            this.backWorker.CancelAsync();
        }
        /// <summary>
        /// Export each table listed in the options.
        /// </summary>
        protected virtual void ExportMultipleData(DatabaseProvider provider, 
                    DataExportOptions options, DoWorkEventArgs eargs)
        {
            // The extension is computed once and reused for every table's file name.
            string ext = DataExportHelper.GetExportFileExtension(options.ExportType);
            foreach (DbObject dbo in options.Tables)
            {
                if (backWorker.CancellationPending)
                {
                    eargs.Cancel = true;
                    return;
                }

                backWorker.ReportProgress(10, "Exporting " + dbo.Name + "...10%" );
                // Each table gets its own unique file in FolderPath, stored in options.FilePath
                // before that table is selected and exported.
                if (!options.ExportToSingleFile && options.MultipleExport)
                {
                    string newFileName = Cymevio.Common.IO.FileUtility.CreateFileWithUniqueName(
                        options.FolderPath, dbo.Name + "." + ext, 1024);
                    options.FilePath = newFileName;
                }
                this.SelectAndExportData(provider, options, dbo, eargs);
            }
        }

        private Dictionary<int, int> GetStepList(DatabaseProvider provider, long rowCount, int PagingCount)
        {
            if (provider == null)
            {
                return new Dictionary<int, int> { { 1, (int)rowCount } };
            }
            // The returned map holds each slice's start as the key and the value passed on as that
            // slice's end to the query and slicing calls. Without a provider, the whole row count
            // is one slice starting at 1.
            return provider.ComputeSelectStepsAsLong(rowCount, PagingCount);
        }

        /// <summary>
        /// Select the object's data slice by slice and export it, up to step 90%.
        /// </summary>
        protected virtual void SelectAndExportData( DatabaseProvider provider, DataExportOptions options, 
                            DbObject dbo, DoWorkEventArgs eargs)
        {            
            // The step list is computed from the row count, which requires a non-null provider
            // here.
            long rowCount = provider.GetRowCountAsLong(dbo.QualifiedName);
            Dictionary<int, int> stepList = this.GetStepList(provider, rowCount, options.PagingCount);

            int count = 1;
            long totalExported = 0L;
            foreach (int start in stepList.Keys)
            {
                if (backWorker.CancellationPending)
                {
                    eargs.Cancel = true;
                    return;
                }
                int end = stepList[start];
                // CurrentStart and SliceCount are written into the shared options because
                // GetFilePath and ExportDataTable read them to name slice files.
                options.CurrentStart = start;
                options.SliceCount = stepList.Count;

                // The range of progress is up to 90
                int progress = count * 90 / stepList.Keys.Count;
                totalExported += end;

                backWorker.ReportProgress(progress, 
                    string.Format("Exporting '{0}' data from {1} to {2}...", dbo.QualifiedName, start, (start + totalExported)));

                // Tree-shaped data exported as JSON is queried as a DataTree and written whole;
                // every other case goes through a DataTable.
                if (provider.DataFormat == DataFormat.Tree && options.ExportType == DataExportType.JSON)
                {
                    var dataTree = provider.ExecuteQueryAsDataTree(dbo, start, end);
                    this.ExportDataTreeAsJson(provider, dataTree, options, eargs);
                }
                else
                {
                    DataTable dataTable = provider.ExecuteQuery(dbo, start, end);
                    // The table name is set to the object name because ExportDataTable builds
                    // multiple-export file names from DataToExport.TableName.
                    dataTable.TableName = dbo.Name;
                    options.DataToExport = dataTable;
                    totalExported += dataTable.Rows.Count;

                    this.ExportDataTable(provider, options, dbo, eargs);                
                    // Each slice's table is disposed once it is written, so only one slice is held
                    // in memory at a time.
                    dataTable.Dispose();
                }

                count++;
            }
        }
        /// <summary>
        /// Export the data table of the options to one or more files.
        /// </summary>
        protected virtual void ExportDataTable( DatabaseProvider provider, DataExportOptions options,
                            DbObject dbo, DoWorkEventArgs eargs)
        {
            // The engine comes from the factory for the provider and export type and receives the
            // delimiter and null-value settings before any file is started.
            BaseDataExportEngine export = DataExportFactory.CreateExporter(provider, options);
            export.Delimeters(options.Seperator, options.Encloser);
            export.NULLValue = options.NullValue;
            string filePath = options.FilePath;

            if (options.DataToExport == null)
            {
                // Object data is converted only when no DataTable was supplied, so a table set by
                // SelectAndExportData is used unchanged.
                options.DataToExport = options.ObjectDataToExport.ToDataTable();
            }
            // In a multiple export the file is named after the table and placed in FolderPath,
            // which overrides options.FilePath.
            if (options.MultipleExport)
            {
                filePath = Path.Combine(options.FolderPath, options.DataToExport.TableName)
                    + "." + DataExportHelper.GetExportFileExtension(options.ExportType);
            }

            try
            {
                if (options.DataToExport == null)
                {
                    options.DataToExport = options.ObjectDataToExport.ToDataTable();
                }
                int totalExports1 = options.DataToExport.Rows.Count;

                // The table is split again by PagingCount, so one selected slice can become
                // several files.
                var stepList = this.GetStepList(provider, totalExports1, options.PagingCount);

                int totalExports2 = stepList.Count;
                // The file count used for naming is outer slices times inner slices. With
                // SliceCount 3 and one inner step it is 3, so each file gets a range tag; only a
                // total of 1 leaves the path untagged.
                int totalExports = options.SliceCount * totalExports2;

                foreach (int start in stepList.Keys)
                {
                    if (backWorker.CancellationPending)
                    {
                        eargs.Cancel = true;
                        // The loop uses break rather than return, so MergeFiles still runs on the
                        // files already written.
                        break;
                    }
                    int end = stepList[start];

                    DataTable dataTable = SqlUtil.GetDataFromDataTable(dbo, options.DataToExport, start, end);

                    string sPath = this.GetFilePath(filePath, options, start, end, totalExports);
                    backWorker.ReportProgress(30, "Exporting to file://" + sPath.Replace(" ", "%20"));
                    // Each slice is written to its own file through the same start, export, finish
                    // and close sequence; the file is closed before the next slice opens one.
                    export.StartDataExport(dataTable, options.WriteHeader, sPath, options.Encoding);
                    export.DoExport(provider, options, export, options.ExportType, dbo, 
                        dataTable, start, end, options.WriteHeader, options.NullValue);
                    export.FinishDataExport(dataTable);
                    export.CloseFile();
                    backWorker.ReportProgress(100, 
                        "Exporting " + options.DataToExport.TableName + "...100%");
                }
                export.MergeFiles(new List<string>());
            }
            finally
            {
                backWorker.ReportProgress(100, "\n");
                export.Dispose();
            }
        }
        /// <summary>
        /// Writes the whole tree to a single file with no inner slicing. Example: CurrentStart 101,
        /// 50 items and SliceCount 2 give the path "name.101_150.json".
        /// </summary>
        protected virtual void ExportDataTreeAsJson(DatabaseProvider provider, 
            DataTree dataTree, DataExportOptions options, DoWorkEventArgs eargs)
        {
            BaseDataExportEngine export = DataExportFactory.CreateExporter(provider, options);
            export.Delimeters(options.Seperator, options.Encloser);
            export.NULLValue = options.NullValue;
            string filePath = options.FilePath;

            if (options.MultipleExport)
            {
                filePath = Path.Combine(options.FolderPath, dataTree.TableName)
                    + "." + DataExportHelper.GetExportFileExtension(options.ExportType);
            }
            try
            {
                int totalExports1 = dataTree.Items.Count;

                backWorker.ReportProgress(10, 
                    string.Format("Exporting '{0}' data from {1} to {2}", dataTree.TableName, 1, totalExports1));

                // The range starts at 1 and spans the tree's item count, offset by CurrentStart
                // inside GetFilePath.
                string sPath = this.GetFilePath(filePath, options, 1, totalExports1, options.SliceCount);
                backWorker.ReportProgress(30, "Exporting to file://" + sPath.Replace(" ", "%20"));
                export.StartDataExport(dataTree, sPath, options.Encoding);
                export.DoExport(dataTree);
                export.CloseFile();
                backWorker.ReportProgress(100, "Exporting " + dataTree.TableName + "...100%");

                export.MergeFiles(new List<string>());
            }
            finally
            {
                backWorker.ReportProgress(100, "\n");
                export.Dispose();
            }
        }

        #endregion
    }
}
