using System.Windows;

namespace Cymevio.CmdRunner.Core.Dialogs
{
	/// <summary>
	/// Asks what to find and what to put in its place, in the processes and in the arguments.
	/// </summary>
	public partial class FindAndReplaceDialog : Window
	{
		public FindAndReplaceDialog()
		{
			InitializeComponent();
		}

		public string ProcessText
		{
			get { return txtProcess.Text; }
		}

		public string ProcessNewText
		{
			get { return txtProcessNew.Text; }
		}

		public string ArgsText
		{
			get { return txtArgs.Text; }
		}

		public string ArgsNewText
		{
			get { return txtArgsNew.Text; }
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
