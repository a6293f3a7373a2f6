/*
 * Holds one command-list entry as four string properties that start empty; every setter stores the
 * value and then raises PropertyChanged with the property's name, even when the value is
 * unchanged.
 */
using System.ComponentModel;

namespace Cymevio.CmdRunner.Core.Model
{
	/// <summary>
	/// One entry of a command list: a program and the arguments it is started with.
	/// </summary>
	public class ProcessDefinition : INotifyPropertyChanged
	{
		private string id = string.Empty;
		private string name = string.Empty;
		private string process = string.Empty;
		private string arguments = string.Empty;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Id
		{
			get { return id; }
			set { id = value; OnPropertyChanged("Id"); }
		}

		public string Name
		{
			get { return name; }
			set { name = value; OnPropertyChanged("Name"); }
		}

		public string Process
		{
			get { return process; }
			set { process = value; OnPropertyChanged("Process"); }
		}

		public string Arguments
		{
			get { return arguments; }
			set { arguments = value; OnPropertyChanged("Arguments"); }
		}

		/// <summary>
		/// The literal names the setters pass in must match the property names, or bound views will
		/// not refresh.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
