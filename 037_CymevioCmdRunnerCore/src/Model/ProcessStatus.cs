using System.ComponentModel;

namespace Cymevio.CmdRunner.Core.Model
{
	public enum ProcessState
	{
		Waiting,
		Running,
		Finished,
		Failed,
		Stopped,
		Skipped
	}

	/// <summary>
	/// State of one program of a run. Title is the line the status list shows.
	/// </summary>
	public class ProcessStatus : INotifyPropertyChanged
	{
		private ProcessState state;
		private int? exitCode;

		public ProcessStatus(ProcessDefinition definition)
		{
			Definition = definition;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ProcessDefinition Definition { get; private set; }

		public ProcessState State
		{
			get { return state; }
			set { state = value; OnPropertyChanged("State"); }
		}

		/// <summary>
		/// Null until the program has ended by itself.
		/// </summary>
		public int? ExitCode
		{
			get { return exitCode; }
			set { exitCode = value; OnPropertyChanged("ExitCode"); }
		}

		public string Title
		{
			get
			{
				string text = (Definition.Process + " " + Definition.Arguments).Trim() + ": " + State;
				return ExitCode == null ? text : text + " (" + ExitCode + ")";
			}
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				PropertyChanged(this, new PropertyChangedEventArgs("Title"));
			}
		}
	}
}
