/*
 * Wraps a MongoProvider's GridFS calls for adding, deleting and exporting files in a named
 * collection. DoGSFWork dispatches an Operator to the matching batch method, on the caller's
 * thread. The BackgroundWorker's DoWork handler holds the same dispatch for a ThreadInfoData
 * argument. Its progress and completion handlers forward to OnEvent with a Status.
 */
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using System.IO;
using System.ComponentModel;
using System.Threading;

namespace Cymevio.Database.Logic.GridFS
{
    public class GFSManager
    {
        private readonly MongoProvider provider;
        /// <summary>
        /// Created with the manager, and wired once by the constructor through InitBackWorker.
        /// </summary>
        private readonly BackgroundWorker importWorker = new BackgroundWorker();

        public GFSManager(MongoProvider provider)
        {
            this.provider = provider;
            InitBackWorker();
        }

        /// <summary>
        /// There is no guard here, so each call after the constructor's subscribes the handlers
        /// again and they then run more than once per event.
        /// </summary>
        public void InitBackWorker()
        {
            importWorker.WorkerReportsProgress = true;
            importWorker.WorkerSupportsCancellation = true;
            importWorker.DoWork += backWorker_DoWork;
            importWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
            importWorker.ProgressChanged += backWorker_ProgressChanged;
        }

        #region "Events"

        /// <summary>
        /// step is a progress percentage and status tells whether the operation is still running or
        /// has finished.
        /// </summary>
        public delegate void DataEventHandler(object sender, int step, string msg, Status status);

        public enum Status
        {
            Continue,
            Error,
            Cancel,
            Finished
        }

        public event DataEventHandler OnEvent;

        public void FireEvent(int step, string msg, Status status)
        {
            if (OnEvent != null)
                OnEvent(this, step, msg, status);
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            FireEvent(e.ProgressPercentage, e.UserState.ToString(), Status.Continue);
        }

        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error is checked first, so its message wins over cancellation. Both error and
            // cancellation report step 50, and success reports 100 with an empty message, all with
            // Status.Finished.
            if (e.Error != null)
                FireEvent(50, e.Error.Message, Status.Finished);
            else if (e.Cancelled)
                FireEvent(50, "Operation has been canceled", Status.Finished);
            else
                FireEvent(100, "", Status.Finished);
        }

        #endregion

        #region "Thread"

        private void backWorker_DoWork(object sender, DoWorkEventArgs dev)
        {
            // An argument of another type gives null here. The next line then throws
            // NullReferenceException, which reaches the completed handler as e.Error.
            var threadInfo = dev.Argument as ThreadInfoData;
            // Operator.Update and Operator.None match no branch, so the work ends without doing
            // anything.
            if (threadInfo.gridfsOperator == Operator.Add)
                AddFiles(threadInfo.colName, threadInfo.files, threadInfo.overWrite);
            else if (threadInfo.gridfsOperator == Operator.Delete)
                DeleteFiles(threadInfo.colName, threadInfo.files);
            else if (threadInfo.gridfsOperator == Operator.Export)
                ExportFilesToFolder(threadInfo.colName, threadInfo.files, threadInfo.exportFolder);
        }

        /// <summary>
        /// Runs synchronously; the ThreadInfoData only groups the values before the same dispatch
        /// as the worker uses.
        /// </summary>
        public void DoGSFWork(string colName, string[] files, string exportFolder, bool overWrite, Operator ope)
        {
            var threadInfo = new ThreadInfoData();
            threadInfo.overWrite = overWrite;
            threadInfo.colName = colName;
            threadInfo.files = files;
            threadInfo.exportFolder = exportFolder;
            threadInfo.gridfsOperator = ope;

            if (threadInfo.gridfsOperator == Operator.Add)
                AddFiles(threadInfo.colName, threadInfo.files, threadInfo.overWrite);
            else if (threadInfo.gridfsOperator == Operator.Delete)
                DeleteFiles(threadInfo.colName, threadInfo.files);
            else if (threadInfo.gridfsOperator == Operator.Export)
                ExportFilesToFolder(threadInfo.colName, threadInfo.files, threadInfo.exportFolder);
        }
        #endregion

        public void CreateGridFSCollection(string colName)
        {
            provider.CreateGridFSCollection(colName);
        }

        public void AddFiles(string colName, string[] files, bool overWrite)
        {
            // A provider exception stops the loop, and files added before it stay in the
            // collection.
            foreach (var f in files)
                AddFile(colName, f, overWrite);
        }

        public void AddFile(string colName, string filePath, bool overWrite)
        {
            provider.GridFSAddFile(colName, filePath, overWrite);
        }

        public void DeleteFiles(string colName, string[] files)
        {
            foreach (var f in files)
                provider.GridFSDeleteFile(colName, f);
        }

        public void AddFilesFromFolder(string colName, string folderPath)
        {
        }

        public void ExportFile(string colName, string dbFileName, string filePathExport)
        {
            provider.GridFSExportFile(colName, dbFileName, filePathExport);
        }

        /// <summary>
        /// Creates the folder if needed and exports each stored file under its file-name part only.
        /// Two stored names with the same file name therefore map to the same target path before
        /// FileUtility.GetUniqueFileName is applied.
        /// </summary>
        public void ExportFilesToFolder(string colName, string[] files, string folderPath)
        {
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            foreach (var file in files)
            {
                var exportFile = Path.GetFileName(file);
                var path = Path.Combine(folderPath, exportFile);
                path = FileUtility.GetUniqueFileName(path);
                provider.GridFSExportFile(colName, file, path);
            }
        }
    }

    public class ThreadInfoData
    {
        /// <summary>
        /// Null until set; DoGSFWork always assigns it.
        /// </summary>
        public string[] files;
        public Operator gridfsOperator;
        public bool overWrite;
        public string colName = "";
        public string exportFolder = "";
    }

    public enum Operator
    {
        Add,
        Delete,
        Update,
        Export,
        None

    }
}
