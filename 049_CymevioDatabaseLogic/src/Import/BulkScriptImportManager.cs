/*
 * Imports a SQL script file on a BackgroundWorker by cutting it into batches of lines and running
 * each batch synchronously through a script engine. DoImportData resets the counters and starts
 * the worker, whose DoWork calls ImportData; that method logs the start, holds the provider
 * connection open for the whole read, and writes a summary at the end. The engine's worker events
 * arrive during each batch: summary events add to the total, success and error counters, and row
 * events write errors to the log and raise status messages. CancelImport is reached either from
 * the caller or when errors reach the limit, and the read loop then aborts by throwing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Cymevio.Common.IO;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Common.Framework.Base;
using Cymevio.Scripting.Engine;
using System.Collections.Generic;

namespace Cymevio.Database.Logic.Import
{
	/// <summary>
	/// Import a script file as fast as possible
	/// </summary>
	public class BulkScriptImportManager : BaseIEManager, IDisposable
	{
		private BackgroundWorker backWorker = new BackgroundWorker();
		/// <summary>
		/// Default error limit; ImportData replaces it with the limit passed to DoImportData.
		/// </summary>
		private int breakAfterError = 100;
		public long error;
		/// <summary>
		/// Counts every engine event, so the buffered log is flushed every 1000 events.
		/// </summary>
		private int logCounter;
		/// <summary>
		/// Counts row events, so a status message is raised every 50 rows.
		/// </summary>
		private int msgTotal;
		/// <summary>
		/// Minimum number of lines gathered before a batch may be sent.
		/// </summary>
		private readonly int step = 100;
		public long success;
		public long total;
		private readonly DatabaseProvider provider;
		private IScriptEngine sqEngine;


		private FileLogger log;
		private readonly string logFile;

		#region constructor/decunstructors

		/// <param name="log">log file</param>
		/// <param name="provider"></param>
		public BulkScriptImportManager(string log, DatabaseProvider provider)
		{
			this.provider = provider;
			InitializeBackgoundWorker();
			sqEngine = ScriptEngineFactory.CreateEngine(ScriptEngineType.None, null, null, provider);
			sqEngine.ExecuteWorker.ProgressChanged += executeWorker_ProgressChanged;
			sqEngine.ExecuteWorker.RunWorkerCompleted += ExecuteWorker_RunWorkerCompleted;
			logFile = log;
		}


		#endregion

		#region variables

		private bool disposed;

		#endregion

		#region private methods

		private void InitializeBackgoundWorker()
		{
			backWorker.WorkerReportsProgress = true;
			backWorker.WorkerSupportsCancellation = true;
			backWorker.ProgressChanged += backWorker_ProgressChanged;
			backWorker.DoWork += backWorker_DoWork;
			backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
		}

		public override void CancelImport()
		{
			// The read loop polls this flag after each line and throws once it is set, so the
			// import stops even during a long run of lines.
			cancelImport = true;
			if (sqEngine != null)
				sqEngine.Cancel();
			backWorker.CancelAsync();
		}

		private void backWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			var msg = "";
			msg = e.UserState.ToString();
			FireEvent(e.ProgressPercentage, msg);
		}

		private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A thrown cancellation arrives here as e.Error and reports its message. A run stopped
			// through CancelAsync alone ends without an error and reports the counters.
			if (e.Error != null)
			{
				FireFinishEvent(e.Error.Message);
			}
			else
			{
				var result = string.Format("Import is finished.\nTotal:{0} Success:{1} Error:{2}", total, success, error);
				FireFinishEvent(result);
			}
		}

		private void backWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var info = e.Argument as ThreadInfo;
			ImportData(info.FilePath, info.ErrorLimit);
			// Reached only when ImportData returns normally; a cancel that was requested but not
			// yet seen by the loop still marks the run as cancelled.
			if (backWorker.CancellationPending)
			{
				e.Cancel = true;
			}
			else
				e.Result = "Import has been finished.";
		}

		private void executeWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// The cast assumes every engine progress state is a BaseQueryInfo.
			var queryArg = (BaseQueryInfo) e.UserState;
			if (queryArg.EventDataType == QueryResultType.RowInfo)
			{
				var singleResult = queryArg;
				if (singleResult.QueryStatus == QueryStatus.Error)
				{
					log.WriteToBuffer("------------------------------------------------------------------------------\n");
					log.WriteToBuffer(
						"Error Message:" + singleResult.Message + "\n" +
						"Description:" + singleResult.Description
						);
				}
				//flush log every n times
				if (logCounter == 1000)
				{
					log.FlushToFile();
					logCounter = 0;
				}
				//flush message box even n times
				if (msgTotal == 50)
				{
					msgTotal = 0;
					FireEvent(10, string.Format("Import Status  Total:{0} Success:{1} Error:{2}", total, success, error));
				}
				msgTotal++;
			}
			else
			{
				// Non-row events carry the counters for a batch. These are added only when the
				// batch is Done, so the totals grow once per batch.
				var totalQuery = queryArg.totalInfo;
				if (totalQuery.Status == QueryProcessStatus.Done)
				{
					//just calculate the total query statements
					total += totalQuery.TotalCounter;
					error += totalQuery.ErrorCounter;
					success += totalQuery.SuccessCounter;
				}
				// A limit of 0 cancels on the first summary event, because error is never
				// negative.
				if (error >= breakAfterError)
					CancelImport();
			}
			logCounter++;
		}

		public void DoImportData(string filePath, int breakAfter)
		{
			var info = new ThreadInfo();
			info.FilePath = filePath;
			info.ErrorLimit = breakAfter;
			total = 0;
			error = 0;
			success = 0;
			// RunWorkerAsync throws if an import is still running on this worker.
			backWorker.RunWorkerAsync(info);
		}

		private void ImportData(string filePath, int breakAfter)
		{
			backWorker.ReportProgress(5, "Importing has been started...");
			total = 0;
			error = 0;
			success = 0;
			breakAfterError = breakAfter;

			BulkImportStarted(filePath);
			// The connection stays open across every batch, and the finally block closes it even
			// when the import is cancelled or fails.
			provider.ForceOpenConnection();

			try
			{
				StringBuilder sb = new StringBuilder();
				// The true argument lets the reader pick the encoding from a byte order mark.
				using (var sr = new StreamReader(filePath, true))
				{
					String line;
					int i = 0;
					// Read lines from the file until the end of
					// the file is reached.
					while ((line = sr.ReadLine()) != null)
					{
						sb.Append(line+"\n");
						// When the counter reaches step, the batch is sent only at a line ending
						// with ';', so a statement is never split. Otherwise the decrement cancels
						// the later increment, and each following line is checked. With step 100,
						// the first batch holds at least 101 lines.
						if (i == step)
							if (line.EndsWith(";", StringComparison.Ordinal))
							{
								backWorker.ReportProgress(50, "");
								sqEngine.ExecuteScriptSynch(provider, null, null, sb.ToString(), null);
								backWorker.ReportProgress(100, string.Format("Total:{0} Success:{1} Failed:{2}", total, success, error));
								sb.Remove(0, sb.Length);
								i = 0;
							}
							else
							{
								i--;
							}
						if (cancelImport)
						{
							cancelImport = false;
							// The flag is cleared before throwing so that the next import does not
							// stop at once. The exception skips BulkImportFinished.
							throw new Exception("Bulk import has been canceled");
						}
						i++;
					}
					// Runs the lines left over after the last full batch.
					sqEngine.ExecuteScriptSynch(provider, null, null, sb.ToString(), null);
				}
			}
			finally
			{
				provider.ForceCloseConnection();
			}
			BulkImportFinished();
		}

		private void BulkImportStarted(string sourceFile)
		{
			total = 0;
			error = 0;
			success = 0;
			// Each import opens a new logger, and BulkImportFinished disposes it.
			log = new FileLogger(logFile);
			log.WriteToBuffer("\n+---------------------------------------------------------------------------+");
			log.WriteToBuffer(DateTime.Now + ": Import has been started...");
			log.WriteLine("Importing from:" + sourceFile+"\n");
			log.WriteLine("");
			log.FlushToFile();
		}

		private void BulkImportFinished()
		{
			log.WriteLine("");
			log.WriteToBuffer("+-----------------------------Import Summary Report-------------------------+");
			log.WriteToBuffer("+");
			log.WriteToBuffer("+ " + string.Format("Total:{0} Success:{1} Failed:{2}", total, success, error));
			log.WriteToBuffer("+");
			log.WriteToBuffer("+---------------------------------------------------------------------------+");
			log.WriteToBuffer(DateTime.Now + ": Import has been finished.");
			log.FlushToFile();
			log.Dispose();
		}

		public void Dispose()
		{
			if (!disposed)
			{
				if (sqEngine != null)
				{
					sqEngine = null;
				}
				if (log != null)
					log = null;
				disposed = true;
			}
			if (backWorker != null)
			{
				backWorker.Dispose();
				backWorker = null;
			}
		}

		#endregion

		#region Nested type: ThreadInfo

		/// <summary>
		/// Carries the file path and error limit to DoWork as the worker argument.
		/// </summary>
		public class ThreadInfo
		{
			public int ErrorLimit;
			public string FilePath;
		}

		#endregion

		private void ExecuteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		private void ExecuteWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			var msg = "";
			var result = e.UserState as BaseQueryInfo;
			if (result != null)
			{
				log.WriteLine(result.Description);
				if (result.QueryStatus == QueryStatus.Error)
					error++;
				else if (result.QueryStatus == QueryStatus.Success)
					success++;
			}
			total++;
		}
	}
}
