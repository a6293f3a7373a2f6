using System.Windows;

namespace Cymevio.CmdRunner.Core.Dialogs
{
	/// <summary>
	/// Adds one entry per file (matching fileext, subfolders included) of a folder: the files of
	/// folderArg fill {0} of the arguments, those of folderProcess fill {0} of the process.
	/// </summary>
	public partial class ProcessFromFolderDialog : Window
	{
		public ProcessFromFolderDialog()
		{
			InitializeComponent();
		}

		public string process
		{
			get { return txtProcess.Text; }
		}

		public string arguments
		{
			get { return txtArguments.Text; }
		}

		public string fileext
		{
			get { return txtFileExt.Text; }
		}

		public string folderArg
		{
			get { return txtFolderArg.Text.Trim(); }
		}

		public string folderProcess
		{
			get { return txtFolderProcess.Text.Trim(); }
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
