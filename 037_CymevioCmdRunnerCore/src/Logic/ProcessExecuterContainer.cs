using System.Collections.ObjectModel;

namespace Cymevio.CmdRunner.Core.Logic
{
	/// <summary>
	/// The runs started in this session, listed by the "Running Lists" view.
	/// </summary>
	public class ProcessExecuterContainer
	{
		public static ProcessExecuterContainer Instance { get; } = new ProcessExecuterContainer();

		public ObservableCollection<ProcessExecuter> Items { get; } = new ObservableCollection<ProcessExecuter>();
	}
}
