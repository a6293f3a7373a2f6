using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Cymevio.CmdRunner.Core.Model;

namespace Cymevio.CmdRunner.Core.Logic
{
	/// <summary>
	/// Runs the programs of a command list one after the other on a background thread. Each
	/// program's output and exit code go to the log file (LogFile), its state to Statuses. A
	/// failed program, or Cancel, ends the run; the programs after it are skipped. DoStart runs
	/// the list again from the start, stopping a run still going. The run is itself the list it
	/// runs (its programs and error codes), so Running Lists' Continue (Executeproclist) runs it again.
	/// </summary>
	public class ProcessExecuter : ProcessDefinitionContainer
	{
		private readonly object logLock = new object();
		private CancellationTokenSource cancel;

		public string Title { get; set; }

		public ObservableCollection<ProcessStatus> Statuses { get; } = new ObservableCollection<ProcessStatus>();

		/// <summary>
		/// Text file the current run writes its log to; empty before the first run.
		/// </summary>
		public string LogFile { get; private set; } = string.Empty;

		/// <summary>
		/// Statuses and the log file are made here, on the caller's thread, so views bound to
		/// Statuses only see property changes from the worker thread.
		/// </summary>
		public void DoStart(ProcessDefinitionContainer pdc)
		{
			Cancel();
			cancel = new CancellationTokenSource();
			Statuses.Clear();
			ErrorCodes = new List<int>(pdc.ErrorCodes);
			Items.Clear();
			foreach (ProcessDefinition pd in pdc.Items)
			{
				Items.Add(pd);
				Statuses.Add(new ProcessStatus(pd));
			}

			LogFile = Path.Combine(Path.GetTempPath(), "CommandRunner_" + Guid.NewGuid().ToString("N") + ".txt");
			System.IO.File.WriteAllText(LogFile, Title + Environment.NewLine);

			var statuses = new List<ProcessStatus>(Statuses);
			var errorCodes = new List<int>(pdc.ErrorCodes);
			string logFile = LogFile;
			CancellationToken token = cancel.Token;
			var thread = new Thread(() => Run(statuses, errorCodes, logFile, token));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Stops the program running now; the rest of the list does not run.
		/// </summary>
		public void Cancel()
		{
			if (cancel != null)
				cancel.Cancel();
		}

		private void Run(List<ProcessStatus> statuses, List<int> errorCodes, string logFile, CancellationToken token)
		{
			bool stop = false;
			foreach (ProcessStatus status in statuses)
			{
				if (stop || token.IsCancellationRequested)
				{
					status.State = ProcessState.Skipped;
					continue;
				}
				status.State = ProcessState.Running;
				status.State = RunProcess(status, errorCodes, logFile, token);
				stop = status.State != ProcessState.Finished;
			}
		}

		private ProcessState RunProcess(ProcessStatus status, List<int> errorCodes, string logFile, CancellationToken token)
		{
			ProcessDefinition pd = status.Definition;
			Log(logFile, "> " + pd.Process + " " + pd.Arguments);
			try
			{
				using (Process p = new Process())
				{
					p.StartInfo = GetStartInfo(pd.Process, pd.Arguments ?? string.Empty);
					p.OutputDataReceived += (s, e) => { if (e.Data != null) Log(logFile, e.Data); };
					p.ErrorDataReceived += (s, e) => { if (e.Data != null) Log(logFile, e.Data); };
					p.Start();
					p.BeginOutputReadLine();
					p.BeginErrorReadLine();

					while (!p.WaitForExit(100))
					{
						if (token.IsCancellationRequested)
						{
							p.Kill();
							Log(logFile, "Stopped");
							return ProcessState.Stopped;
						}
					}
					// Waits for the rest of the output.
					p.WaitForExit();

					status.ExitCode = p.ExitCode;
					Log(logFile, "Exit code: " + p.ExitCode);
					bool failed = errorCodes.Count == 0 ? p.ExitCode != 0 : errorCodes.Contains(p.ExitCode);
					return failed ? ProcessState.Failed : ProcessState.Finished;
				}
			}
			catch (Exception ex)
			{
				Log(logFile, ex.Message);
				return ProcessState.Failed;
			}
		}

		/// <summary>
		/// A .bat file runs through "cmd.exe /c" on Windows. Where there is no cmd.exe the shell
		/// the machine has (sh) runs it: "cmd.exe /c "file"" becomes "sh "file"", and a .bat
		/// named as the program becomes "sh "file" arguments".
		/// </summary>
		private static ProcessStartInfo GetStartInfo(string process, string arguments)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				if (Path.GetFileName(process).Equals("cmd.exe", StringComparison.OrdinalIgnoreCase))
				{
					process = "sh";
					arguments = arguments.Trim();
					if (arguments.StartsWith("/c", StringComparison.OrdinalIgnoreCase))
						arguments = arguments.Substring(2).Trim();
					// cmd drops one outer pair of quotes.
					if (arguments.Length > 1 && arguments.StartsWith("\"") && arguments.EndsWith("\""))
						arguments = arguments.Substring(1, arguments.Length - 2);
				}
				else if (process.EndsWith(".bat", StringComparison.OrdinalIgnoreCase))
				{
					arguments = "\"" + process + "\" " + arguments;
					process = "sh";
				}
			}
			ProcessStartInfo psi = new ProcessStartInfo(process, arguments);
			psi.UseShellExecute = false;
			psi.CreateNoWindow = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			return psi;
		}

		private void Log(string logFile, string line)
		{
			lock (logLock)
			{
				System.IO.File.AppendAllText(logFile, line + Environment.NewLine);
			}
		}
	}
}
