/*
 * Writes a set of tables into a package file on a BackgroundWorker. ExportData wraps the arguments
 * in an ExportWrapper and starts the worker; backWorker_DoWork passes them to Export. Export reads
 * each table in pages of rows and adds every page to the package as its own entry, registering the
 * table and entry names in the shared PackageManager. After the last table the package gets its
 * meta info and is finished. The finally block closes the connection and runs the file cleanup
 * whether the run completed, failed or was cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Provider;
using System.ComponentModel;
using Cymevio.Common.IO;
using Cymevio.Common.Util;
using Cymevio.Database.Objects;
using Cymevio.Database.Enterprise.Package;
using Cymevio.Database.Enterprise;

namespace Cymevio.Database.Enterprise
{
    public class PackageExportManager : BaseExportManager
    {
        /// <summary>
        /// One PackageManager serves every run of this instance and collects table names, entries
        /// and meta info until FinishPackage.
        /// </summary>
        private readonly PackageManager packManager = new PackageManager();

        private readonly BackgroundWorker exportWorker = new BackgroundWorker();
        private readonly List<string> tempFiles = new List<string>();

        public PackageExportManager()
        {
            InitBackWorker();
        }

        public void InitBackWorker()
        {
            // set up a new background task to perform calculation
            // if we want to perform cancel and progress report we need to set this to true
            exportWorker.WorkerReportsProgress = true;
            exportWorker.WorkerSupportsCancellation = true;
            exportWorker.DoWork += new DoWorkEventHandler(backWorker_DoWork);
            exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorker_RunWorkerCompleted);
            exportWorker.ProgressChanged += new ProgressChangedEventHandler(backWorker_ProgressChanged);
        }

        /// <summary>
        /// Forwards each worker message unchanged as a progress event.
        /// </summary>
        void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            FireEvent(e.ProgressPercentage, (string)e.UserState, Status.Progessing);
        }

        /// <summary>
        /// A cancelled run raises only Cancelled, because this branch returns before Finished.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // A failed export is reported at 100 percent with the exception message.
                FireEvent(100, e.Error.Message, Status.Error);
                return;
            }
            if (e.Cancelled)
            {
                FireEvent(50, "Package export has been canceled", Status.Cancelled);
                return;
            }

            FireEvent(100, "", Status.Finished );
        }

        private void backWorker_DoWork(object sender, DoWorkEventArgs dwe)
        {
            ExportWrapper wrapper = dwe.Argument as ExportWrapper;
            Export(dwe, wrapper.provider, wrapper.gzipFile, wrapper.dbName, wrapper.tableList, wrapper.password);
        }

        /// <summary>
        /// Returns immediately; the export and its events run through the worker.
        /// </summary>
        public void ExportData(DatabaseProvider provider, string zipFile, string dbName, List<DbObject> tableList, string password)
        {
            ExportWrapper wrapper = new ExportWrapper(provider, zipFile, dbName, tableList, password);
            exportWorker.RunWorkerAsync(wrapper);
        }

        private void Export(DoWorkEventArgs dwe, DatabaseProvider provider, string zipFile, string dbName, List<DbObject> tableList, string password)
        {
            string databaseName = provider.CurrentDatabaseName;

            try
            {
                provider.ForceOpenConnection();

                foreach (DbObject tableData in tableList)
                {
                    // A cancel before a table or a page returns without calling FinishPackage;
                    // finally still closes the connection and cleans up.
                    if (exportWorker.CancellationPending)
                    {
                        dwe.Cancel = true;
                        return;
                    }

                    // Each table is announced at a fixed 10 percent; no finer progress is reported
                    // during export.
                    exportWorker.ReportProgress(10, "Exporting Table: " + tableData.Name);

                    packManager.AddTableName( tableData.Name );

                    long allRowCount = provider.GetRowCountAsLong(tableData.QualifiedName);
                    // Row pages use 5000 as the step argument; each key is a page start, and its
                    // value is the end limit for that page.
                    Dictionary<int, int> pageList = provider.ComputeSelectStepsAsLong(allRowCount, 5000);

                    foreach (int startLimit in pageList.Keys)
                    {
                        if (exportWorker.CancellationPending)
                        {
                            dwe.Cancel = true;
                            return;
                        }

                        int endLimit = pageList[ startLimit ];

                        // The entry name is the table name, an underscore and the page start, e.g.
                        // Orders_5000; GetFileNameWithoutExtension also drops any folder part and
                        // any text from the last dot onward.
                        string tempFile = Path.GetFileNameWithoutExtension( tableData.Name + "_" + startLimit.ToString());
                        fileList.Add(tempFile);
                        // The provider's DataFormat picks JSON or XML output and the matching
                        // extension, so Orders_5000 becomes Orders_5000.json or Orders_5000.xml.
                        if (provider.DataFormat == DataFormat.JSON)
                        {
                            tempFile += ".json";
                            MemoryStream stream = provider.ExportJsonData(tableData, startLimit, endLimit );
                            packManager.AddFile(zipFile, tempFile, stream);
                        }
                        else
                        {
                            tempFile += ".xml";
                            MemoryStream stream = provider.ExportData( tableData, startLimit, endLimit);
                            packManager.AddFile(zipFile, tempFile, stream);
                        }
                        // Records the entry under its table, so the package knows which entries
                        // hold that table's rows.
                        packManager.AddSubTableName( tableData.Name, tempFile);
                    }
                }

                packManager.AddMetaInfo( provider, zipFile, "None" );
                    
                packManager.FinishPackage();
            }
            finally
            {
                provider.ForceCloseConnection();
                // Cleans up the listed files after every outcome, including a cancel.
                DeleteFiles2();
            }
        }

        private bool AddTableStructure(DatabaseProvider provider, DbTable tableData, string tempFolder)
        {
            string synFile = Path.Combine(tempFolder, tableData.Name + ".syn.syn");
            string synText = tableData.Definition;

            try
            {
                File.WriteAllText(synFile, synText);
                fileList.Add(synFile);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only requests cancellation; the worker sees it before the next table or page.
        /// </summary>
        public void CancelExport()
        {
            exportWorker.CancelAsync();
        }

        /// <summary>
        /// Deletes the tempFiles entries with failures ignored, then runs the base cleanup of
        /// fileList.
        /// </summary>
        public void DeleteFiles2()
        {
            foreach (string file in tempFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {}
            }
            DeleteFiles();
        }
    }

    /// <summary>
    /// Carries the ExportData arguments to the worker, since RunWorkerAsync accepts a single
    /// argument object.
    /// </summary>
    public class ExportWrapper
    {
        public DatabaseProvider provider;
        public string gzipFile;
        public string dbName;
        public List<DbObject> tableList;
        public string password;

        public ExportWrapper(DatabaseProvider provider, string gzipFile, string dbName, List<DbObject> tableList, string password)
        {
            this.provider = provider;
            this.gzipFile = gzipFile;
            this.tableList = tableList;
            this.password = password;
            this.dbName = dbName;
        }
    }
}
