using System.Windows;
using System.Windows.Controls;

namespace Cymevio.CmdRunner.Core.View
{
	/// <summary>
	/// Interaction logic for TriggerCtrl.xaml
	/// </summary>
	public partial class TriggerCtrl : UserControl
	{
		/// <summary>
		/// Only loads the empty grid from XAML and holds no logic.
		/// </summary>
		public TriggerCtrl()
		{
			this.InitializeComponent();			
		}
	}
}
