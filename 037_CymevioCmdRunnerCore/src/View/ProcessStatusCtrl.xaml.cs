/*
 * Code-behind for a control that lists running processes and lets the user open or stop them. Init
 * must run before any user interaction, because both handlers rely on the view model, control type
 * and services it stores. A double-click on a list entry takes the ProcessExecuter behind the
 * clicked element and asks the main service to open a workbench control of the stored type for it.
 * The stop button cancels the executer held in the control's Tag and shows any exception in a
 * message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cymevio.CmdRunner.Core.Logic;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Data.Base;
using Cymevio.CmdRunner.Core.ViewModel;

namespace Cymevio.CmdRunner.Core.View
{
	/// <summary>
	/// Interaction logic for ProcessStatusCtrl.xaml
	/// </summary>
	public partial class ProcessStatusCtrl : UserControl
	{
		private Type ctrlType = null;
		private IMainService mainService = null;
		private IFrameworkServiceProvider ifsp = null;
		public ProcessStatusCtrl()
		{
			this.InitializeComponent();
		}

		public void Init(ProcessStatusViewModel procLog, Type ctrlType, IMainService mainService, IFrameworkServiceProvider ifsp)
		{
			this.DataContext = procLog;
			this.ctrlType = ctrlType;
			this.mainService = mainService;
			this.ifsp = ifsp;
		}

		private void runProcessList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// OriginalSource is the innermost element clicked; its DataContext is the list entry,
			// and clicks on anything that isn't an executer are ignored.
			ProcessExecuter pe = ((FrameworkElement)e.OriginalSource).DataContext as ProcessExecuter;
			if (pe != null)
			{
				ProjectItem pi = new ProjectItem();
				pi.Data = pe;
				pi.Name = pe.Title;
				pi.Name = pe.Title;
				// The executer is wrapped as the project item's Data, so the opened control
				// receives it through that item.
				this.mainService.AddWorkbenchControl(this.ctrlType, pi, null, true);
			}
		}

		private void btnStop_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Tag belongs to this control, not to the clicked button; if it isn't a
				// ProcessExecuter, nothing happens.
				ProcessExecuter ve = this.Tag as ProcessExecuter;
				if (ve != null)
				{
					ve.Cancel();
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.ToString());
			}

		}
	}
}
