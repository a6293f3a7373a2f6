using Cymevio.CmdRunner.Core.Logic;

namespace Cymevio.CmdRunner.Core.ViewModel
{
	/// <summary>
	/// The log of a run: the output and exit code of each program, in the run's log file.
	/// </summary>
	public class ProcessLogViewModel
	{
		private readonly ProcessExecuter executer;

		public ProcessLogViewModel(ProcessExecuter executer)
		{
			this.executer = executer;
		}

		public string LogFile
		{
			get { return executer.LogFile; }
		}
	}
}
