/*
 * Code-behind for a user control that edits a list of process definitions. Init sets the given
 * ProcessContainerViewModel as DataContext, so the XAML binds to that view model's commands, items
 * and selection.
 */
using System.Windows;
using System.Windows.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.CmdRunner.Core.ViewModel;

namespace Cymevio.CmdRunner.Core.View
{
	/// <summary>
	/// Interaction logic for ProcessDefinitionCtrl.xaml
	/// </summary>
	public partial class ProcessDefinitionCtrl : UserControl
	{
		public ProcessDefinitionCtrl()
		{
			this.InitializeComponent();
		}

		public void Init(ProcessContainerViewModel procDefVM)
		{
			DataContext = procDefVM;
		}

		private void btnRemove_Click(object sender, RoutedEventArgs e)
		{    
		
		}

		private void btnReplace_Click(object sender, RoutedEventArgs e)
		{
		
		}
	}
}
