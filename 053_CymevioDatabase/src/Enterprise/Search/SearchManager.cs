/*
 * Runs a table search in the background. SearchManager loads the source table from a
 * DatabaseProvider in row chunks and hands pairs of chunks to a MapReduceManager, with DoMap
 * filtering a chunk through SearchEngine and DoReduce merging the pieces. It then merges every
 * task's result into one table. A BackgroundWorker carries the work off the caller's thread,
 * reports progress through OnSearchEvent and delivers the table or the error through
 * OnSearchResultEvent. FuzzySearch supplies the edit-distance similarity used in fuzzy matching.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;
using System.Text;
using System.IO;

using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Util;

using MongoDB.Bson;

using Cymevio.Common.SystemX;
using Cymevio.Core;

namespace Cymevio.Database.Enterprise.Search
{
    /// <summary>
    /// Scores words by edit distance for approximate matching.
    /// </summary>
    public class FuzzySearch
    {
        /// <summary>
        /// Fills a (src.Length+1) by (dest.Length+1) table in which d[i,j] is the cheapest way to
        /// edit the first i characters of src into the first j characters of dest. Insertion,
        /// deletion, substitution and a swap of adjacent characters each cost 1. Example: turning
        /// "ab" into "ba" costs 2 by substitutions, and the swap step lowers it to 1.
        /// </summary>
        public int LevenshteinDistance(string src, string dest)
        {
            int[,] d = new int[src.Length + 1, dest.Length + 1];
            int i, j, cost;
            char[] str1 = src.ToCharArray();
            char[] str2 = dest.ToCharArray();

            // First column and first row: turning a prefix into the empty string, or the reverse,
            // costs the prefix length.
            for (i = 0; i <= str1.Length; i++)
            {
                d[i, 0] = i;
            }
            for (j = 0; j <= str2.Length; j++)
            {
                d[0, j] = j;
            }
            for (i = 1; i <= str1.Length; i++)
            {
                for (j = 1; j <= str2.Length; j++)
                {
                    if (str1[i - 1] == str2[j - 1])
                        cost = 0;
                    else
                        cost = 1;

                    d[i, j] = Math.Min(d[i - 1, j] + 1,   // Deletion
                                           Math.Min(d[i, j - 1] + 1,  // Insertion
                                                    d[i - 1, j - 1] + cost)); // Substitution

                    // When the last two characters appear swapped, the cost can also come from two
                    // steps back plus cost.
                    if ((i > 1) && (j > 1) && (str1[i - 1] == str2[j - 2]) && (str1[i - 2] == str2[j - 1]))
                    {
                        d[i, j] = Math.Min(d[i, j],
                                           d[i - 2, j - 2] + cost);
                    }
                }
            }
            return d[str1.Length, str2.Length];
        }

        /// <summary>
        /// Returns, in list order, the words of wordList whose similarity to word reaches
        /// fuzzyness, where similarity is 1 minus the distance divided by the longer length.
        /// Example: "colour" against "color" has distance 1 and longer length 6, so the similarity
        /// is about 0.83 and passes a 0.5 threshold. When both strings are empty the division is
        /// 0/0, which gives NaN and fails the comparison, so an empty word is not returned.
        /// </summary>
        public List<string> Search(string word, string[] wordList, double fuzzyness)
        {
            List<string> result = new List<string>();

            double Similarity;
            int Loevenstein;
            int MaxWordLength;

            foreach (string items in wordList)
            {
                Loevenstein = LevenshteinDistance(word, items);
                MaxWordLength =
                     Math.Max(word.Length, items.Length);
                Similarity =
                       1.0d - ((double)Loevenstein / (double)MaxWordLength);

                if (Similarity >= fuzzyness) result.Add(items);
            }

            return result;
        }
    }

    public class SearchManager : IDisposable
    {
        #region Nested Types

        /// <summary>
        /// Bundles the arguments of one background run and is passed to the worker as its argument
        /// object.
        /// </summary>
        public class ThreadInfoData
        {
            public SearchData sd = null;
            public DataTable data = null;
            public int Index;
            public DatabaseProvider provider = null;
            public string outputPath = string.Empty;
        }

        #endregion Nested Types

        #region Delegates and Events

        public event SearchEventHandler OnSearchEvent;


        public event SearchResultEventHandler OnSearchResultEvent;


        #endregion Delegates and Events

        #region Fields

        private string errorMessage = "";
        private bool error = false;
        /// <summary>
        /// Shared by every run of this manager; Cancel forwards to it.
        /// </summary>
        private MapReduceManager mrman = new MapReduceManager();

        #endregion Fields

        #region Constructors

        public SearchManager()
        {
            InitBackWorker();
        }

        #endregion Constructors

        #region Methods

        #region Public

        #region Interface IDisposable

        /// <summary>
        /// After Dispose, backWorker is null, so DoSearch can no longer be used on this instance.
        /// </summary>
        public void Dispose()
        {
            if (this.backWorker != null)
            {
                this.backWorker.Dispose();
                this.backWorker = null;
            }
        }

        #endregion Interface IDisposable

        /// <summary>
        /// Returns at once, and the result arrives later through OnSearchResultEvent. A
        /// BackgroundWorker accepts only one run at a time, so this must not be called again while
        /// a search is running. In the map-reduce path, table supplies only the result schema, and
        /// the rows are read again from provider by sd.TableName.
        /// </summary>
        public void DoSearch(DatabaseProvider provider, DataTable table, SearchData sd)
        {
            ThreadInfoData info = new ThreadInfoData();
            info.sd = sd;
            info.provider = provider;
            info.data = table;
            backWorker.RunWorkerAsync(info);
        }

        public void Cancel()
        {
            mrman.Cancel();
        }
        #endregion Public

        #region Private

        #region Backgroundworker

        private BackgroundWorker backWorker;

        /// <summary>
        /// The null check keeps the handlers from being attached twice.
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
        /// An exception thrown during DoWork arrives here as e.Error and is passed on with a null
        /// table.
        /// </summary>
        private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                OnSearchResultEvent(this, null, e.Error);
            }
            else
            {
                OnSearchResultEvent(this, e.Result as DataTable, null);
            }
        }

        private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Throws NullReferenceException if UserState is null.
            SearchEventHandler handler = OnSearchEvent;
            if (handler != null)
                handler(this, e.ProgressPercentage, e.UserState.ToString());
        }

        /// <summary>
        /// Runs on a worker thread; the table goes back through e.Result, which RunWorkerCompleted
        /// reads.
        /// </summary>
        private void backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.backWorker.ReportProgress(10, "Searching...");
            ThreadInfoData info = e.Argument as ThreadInfoData;
            MapSearch(info, e);
        }

        #endregion Backgroundworker

        #region MapReduce

        /// <summary>
        /// Opens the connection, counts the rows and asks SqlUtil for a map from start row to row
        /// count. It fetches each chunk and starts one map-reduce task for every two chunks, plus a
        /// final task for an odd leftover chunk. After all tasks finish, their results are merged
        /// into a clone of info.data. The connection is closed in the finally block on every path.
        /// </summary>
        private void MapSearch(ThreadInfoData info, DoWorkEventArgs e)
        {
            this.error = false;
            this.errorMessage = "";

            DatabaseProvider provider1 = info.provider;

            backWorker.ReportProgress(10, "Searching data...");

            try
            {
                provider1.ForceOpenConnection();
                int total = provider1.GetRowCount(info.sd.TableName);
                SqlUtil sqlutil = new SqlUtil();
                Dictionary<int, int> stepsize = sqlutil.ComputeSelectSteps(provider1, total);
                string sqlCmd = provider1.GetSelectCmd(info.sd.TableName, null);
                int prog = 1;

                // use multiple threads
                List<Task<DataTable>> searchTasks = new List<Task<DataTable>>();

                List<DataTable> table1 = new List<DataTable>();
                foreach (int startRow in stepsize.Keys)
                {
                    // Stops fetching once error is set; this method only resets the flag, and
                    // DoSearch(object) sets it on failure.
                    if (this.error) break;
                    int noRows = stepsize[startRow];
                    DataTable dataTable = provider1.ExecuteSelect(sqlCmd, startRow, noRows);
                    dataTable.TableName = info.sd.TableName;
                    table1.Add(dataTable);

                    // Two chunks go to each task: with 5 chunks, tasks get chunks 1 and 2 and
                    // chunks 3 and 4 here, and chunk 5 after the loop.
                    if (table1.Count == 2)
                    {
                        ProgressReporter reporter = null;
                        // The reporter passed is null, so the tasks report no progress of their
                        // own.
                        Task<DataTable> t = mrman.Start<DataTable, DataTable, DataTable, ProgressReporter, SearchData>(DoMap, DoReduce, reporter, info.sd, table1.ToArray());
                        searchTasks.Add(t);
                        table1.Clear();
                    }

                    // Maps fetch progress onto 0 to 50 percent using integer division; with 4
                    // chunks the reports are 12, 25, 37 and 50.
                    int progress = prog * 50 / stepsize.Keys.Count;
                    backWorker.ReportProgress(progress, "Searching...");
                    prog++;
                }

                if (table1.Count > 0)
                {
                    ProgressReporter reporter = null;
                    Task<DataTable> t = mrman.Start<DataTable, DataTable, DataTable, ProgressReporter, SearchData>(DoMap, DoReduce, reporter, info.sd, table1.ToArray());
                    searchTasks.Add(t);
                    table1.Clear();
                }

                backWorker.ReportProgress(60, "Searching...");

                try
                {
                    // After every task completes, WaitAll throws an AggregateException if any task
                    // faulted or was canceled.
                    Task.WaitAll(searchTasks.ToArray());
                }
                catch (AggregateException exception)
                {
                    ReadOnlyCollection<Exception> exceptions = exception.Flatten().InnerExceptions;
                    StringBuilder msg = new StringBuilder();
                    foreach (Exception ex in exceptions)
                    {
                        msg.Append(ex.Message + "\n");
                    }
                    // Joins all inner messages, one per line, into a single Exception; the
                    // original exception types and stack traces are not kept.
                    throw new Exception(msg.ToString());
                }

                backWorker.ReportProgress(80, "Searching...");

                // Clone gives the caller's schema with no rows. Merge then adds each task's rows,
                // and when the schema has a primary key, rows with the same key are combined
                // rather than duplicated.
                DataTable resultTable = info.data.Clone();
                foreach (Task<DataTable> t in searchTasks)
                {
                    Task<DataTable> a = t;
                    resultTable.Merge(a.Result);
                }

                backWorker.ReportProgress(100, "");
                e.Result = resultTable;
            }
            finally
            {
                provider1.ForceCloseConnection();
            }
        }

        /// <summary>
        /// Map step for one chunk: returns that chunk's matching rows through FullSearch or Search,
        /// chosen by sd.FullSearch; reporter is not read.
        /// </summary>
        public DataTable DoMap(DataTable data, ProgressReporter reporter, SearchData sd)
        {
            SearchEngine engine = new SearchEngine();

            if (sd.FullSearch)
            {
                return engine.FullSearch(data, sd);
            }
            else
            {
                return engine.Search(data, sd);
            }
        }

        /// <summary>
        /// Reduce step: merges the mapped tables into one table named after the first input; an
        /// empty array yields an empty table named ReduceData.
        /// </summary>
        public DataTable DoReduce(DataTable[] data)
        {
            DataTable resultData = new DataTable("ReduceData");
            if (data.Length > 0) resultData.TableName = data[0].TableName;

            foreach (DataTable d in data)
            {
                resultData.Merge(d);
            }

            return resultData;
        }


        /// <summary>
        /// Adds the rows stored in each existing XML file to data and then tries to delete the
        /// file, ignoring any failure to delete.
        /// </summary>
        private void ReduceData(DataTable data, List<string> paths)
        {
            foreach (string path in paths)
            {
                if (File.Exists(path))
                    data.ReadXml(path);

                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                    //ignore
                }
            }
        }

        #region Obslote Thread
        /// <summary>
        /// Thread body for one part. It writes the matching rows of info.data to info.outputPath as
        /// XML and records any failure in the error fields. It always sets resetEvents[info.Index],
        /// so a waiter on that event is released even after an error.
        /// </summary>
        private void DoSearch(object obj)
        {
            ThreadInfoData info = obj as ThreadInfoData;

            try
            {
                SearchEngine engine = new SearchEngine();

                if (info.sd.FullSearch)
                {
                    DataTable resultData = engine.FullSearch(info.data, info.sd);
                    resultData.WriteXml(info.outputPath);
                }
                else
                {
                    DataTable resultData = engine.Search(info.data, info.sd);
                    resultData.WriteXml(info.outputPath);
                }
            }
            catch (Exception ex)
            {
                this.error = true;
                this.errorMessage = ex.Message;
            }
            finally
            {
                // Signal that this thread is finished.
                resetEvents[info.Index].Set();
            }
        }

        /// <summary>
        /// Static, so it is shared by all SearchManager instances.
        /// </summary>
        private static ManualResetEvent[] resetEvents;
        #endregion Obslote Thread
        #endregion MapReduce
        #endregion Private

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// step is the percentage passed to ReportProgress, and msg is its status text.
        /// </summary>
        public delegate void SearchEventHandler(object source, int step, string msg);
        /// <summary>
        /// On success exp is null; on failure result is null and exp holds the error.
        /// </summary>
        public delegate void SearchResultEventHandler(object source, DataTable result, Exception exp);
        #endregion Nested Types
    }
}
