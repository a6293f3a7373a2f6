using System.Windows.Forms;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.DotNetBar;
using Cymevio.Event.Framework;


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
