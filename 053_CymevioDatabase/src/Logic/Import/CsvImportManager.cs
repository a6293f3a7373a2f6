/*
 * Imports CSV files into database tables on a BackgroundWorker and reports progress and a summary
 * through the base class events. The public ImportData starts the worker. DoWork stores the
 * provider and runs the private ImportData, which resets the counters, passes each file to the CSV
 * engine and writes the summary in a finally block. The engine gets this object as its slice
 * callback, so SubResult saves each DataTable slice through the stored provider and adds its row
 * count to success or error.
 */
using System;
using System.Data;
using Cymevio.Database.Engine.Csv;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using System.ComponentModel;
using Cymevio.Common.Framework.Base;

namespace Cymevio.Database.Logic.Import
{
    public class CsvImportManager : BaseIEManager, ISliceReadCallback
    {
        readonly CsvFileManager csvEngine = new CsvFileManager();
        readonly BackgroundWorker backWorker = new BackgroundWorker();

        private int error;
        private int percent;
        private int success;
        private int total;
        /// <summary>
        /// Set in DoWork because SubResult receives only the table and must reach the provider
        /// through this field.
        /// </summary>
        private DatabaseProvider provider;

        public CsvImportManager()
        {
            InitializeBackgoundWorker();
        }

        private void InitializeBackgoundWorker()
        {
            backWorker.WorkerReportsProgress = true;
            backWorker.WorkerSupportsCancellation = true;
            backWorker.ProgressChanged += backWorker_ProgressChanged;
            backWorker.DoWork += backWorker_DoWork;
            backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            base.FireEvent(e.ProgressPercentage, e.UserState.ToString());
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception escaping DoWork arrives here as e.Error, and its message replaces the
            // normal finish text.
            if (e.Error != null)
            {
                base.FireFinishEvent(e.Error.Message);
            }
            else
            {
                base.FireFinishEvent("Data Importing has been finished.");
            }
        }

        void backWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            CsvImportParameters cl = (CsvImportParameters)e.Argument;
            this.provider = cl.Provider;
            ImportData(cl.Files, cl.Provider, cl);
        }

        /// <summary>
        /// Import slice of csv data
        /// </summary>
        /// <param name="ciparams"></param>
        public void ImportData(CsvImportParameters ciparams)
        {
            // RunWorkerAsync throws if the worker is still busy, so a new import may start only
            // after the previous one has completed.
            backWorker.RunWorkerAsync(ciparams);
        }

        private void ImportStarted(string logFile)
        {
            this.total = 0;
            this.error = 0;
            this.success = 0;
            backWorker.ReportProgress(100, DateTime.Now + ": Import has been started");
        }

        private void ImportFinished()
        {
            backWorker.ReportProgress(95, "+-------------------------------Import Summary -------------------------+");
            // Example: 900 saved rows and 100 failed rows give Total:1000 Success:900 Failed:100.
            total = (this.success + this.error);
            string res = String.Format("Total:{0} Success:{1} Failed:{2}", total, this.success, this.error);
            backWorker.ReportProgress(100, res);
        }

        /// <summary>
        /// /Imports csv files to the database in a backgroundworker thread.
        /// </summary>
        /// <param name="files"></param>
        private void ImportData(string[] files, DatabaseProvider dialect, CsvImportParameters cipars)
        {
            // A null file list returns before any start or summary message is reported.
            if (files == null)
            {
                return;
            }
            try
            {
             
                ImportStarted(cipars.logPath);
                foreach (string csvName in files)
                {
                    _ImportData(csvName, cipars.TableName, dialect, cipars);                   
                }
            }
           finally
            {
                ImportFinished();
            }
        }


        private void _ImportData(string filePath, string tableName, DatabaseProvider dialect, CsvImportParameters cipars)
        {
            backWorker.ReportProgress(5, "Importing file:" + filePath);

            // Example: with no TableName, orders.csv is loaded into table orders. A set TableName
            // sends every file to the same table.
            if (tableName == string.Empty) { tableName = System.IO.Path.GetFileNameWithoutExtension(filePath); }

            dialect.ForceOpenConnection();
            cancelImport = false;

            csvEngine.ReadCsv(this, 500, new DataTable(tableName), filePath, cipars.encoding.BodyName, 1, Int32.MaxValue, cipars.hasHeaders, cipars.fieldSeperator, cipars.fieldEncloser);

            dialect.ForceCloseConnection();
        }

        public void SubResult(DataTable table, bool hasHeaders)
        {
            try
            {
                backWorker.ReportProgress(70, string.Format("Import '{0}'  Items:{1}", table.TableName, table.Rows.Count));
                DbTable dtable = new DbTable(table, provider);
                provider.SaveTable(table, dtable);
                success += table.Rows.Count;
            }
            catch (Exception)
            {
                // Save failures are swallowed and counted per row: a 200-row slice that fails adds
                // 200 to error and nothing to success.
                error += table.Rows.Count;
            }
        }
    }
}
