/*
 * Code-behind for a control that shows one process log. Init binds the given view model and, when
 * it has a log file, points the embedded browser at it.
 */
using Cymevio.CmdRunner.Core.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cymevio.CmdRunner.Core.View
{
	/// <summary>
	/// Interaction logic for ProcessLogCtrl.xaml
	/// </summary>
	public partial class ProcessLogCtrl : UserControl
	{
		public ProcessLogCtrl()
		{
			this.InitializeComponent();			
		}

		public void Init(ProcessLogViewModel procLog)
		{
			this.DataContext = procLog;
		 
			// LogFile must be an absolute path or URI, because the Uri constructor rejects
			// relative strings.
			if (!String.IsNullOrEmpty(procLog.LogFile))
			{
				this.webBrowser.Source = new Uri(procLog.LogFile);
			}

		}
	}
}
