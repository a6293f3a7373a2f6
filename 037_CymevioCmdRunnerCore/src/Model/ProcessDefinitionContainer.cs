using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cymevio.CmdRunner.Core.Model
{
	/// <summary>
	/// A command list: the content of a ".cmdlist" project item, stored as XML
	/// (ProjectItem.Serialize). Its entries run one after the other.
	/// </summary>
	public class ProcessDefinitionContainer
	{
		public string Name { get; set; } = string.Empty;

		public ObservableCollection<ProcessDefinition> Items { get; } = new ObservableCollection<ProcessDefinition>();

		/// <summary>
		/// Exit codes that count as a failure and stop the list. When empty, any exit code other
		/// than 0 does.
		/// </summary>
		public List<int> ErrorCodes { get; set; } = new List<int>();
	}
}
