using System.Windows;
using Cymevio.CmdRunner.Core.Model;

namespace Cymevio.CmdRunner.Core.Dialogs
{
	/// <summary>
	/// Edits one entry of a command list; the entry changes only on OK.
	/// </summary>
	public partial class ProcessEditDialog : Window
	{
		private ProcessDefinition definition;

		public ProcessEditDialog()
		{
			InitializeComponent();
		}

		public void Init(ProcessDefinition pd)
		{
			definition = pd;
			txtName.Text = pd.Name;
			txtProcess.Text = pd.Process;
			txtArguments.Text = pd.Arguments;
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			definition.Name = txtName.Text;
			definition.Process = txtProcess.Text;
			definition.Arguments = txtArguments.Text;
			DialogResult = true;
		}
	}
}
