/*
 * Hosts a month calendar that fills the control, with all setup done in InitializeComponent.
 */
using System.Windows.Forms;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.DotNetBar;


namespace Cymevio.Dashboard.Controls.Visualizers
{
    public partial class CalenderComponentWin : UserControl
    {
        public CalenderComponentWin()
        {
            InitializeComponent();
        }
    }
}
