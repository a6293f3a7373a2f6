using System.Collections;

namespace Cymevio.CmdRunner.Core.ViewModel
{
	/// <summary>
	/// Rows of ProcessStatusCtrl, each shown by its Title: the runs (ProcessExecuter) or the
	/// programs of one run (ProcessStatus).
	/// </summary>
	public class ProcessStatusViewModel
	{
		public ProcessStatusViewModel(IEnumerable items)
		{
			Items = items;
		}

		public IEnumerable Items { get; private set; }
	}
}
