/*
 * WPF user control whose code-behind does nothing beyond loading the layout defined in its XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cymevio.Dashboard.Controls.Controls
{
    /// <summary>
    /// Interaction logic for DashboardContainerWpf.xaml
    /// </summary>
    public partial class DashboardContainerWpf : UserControl
    {
        public DashboardContainerWpf()
        {
            InitializeComponent();
        }
    }
}
