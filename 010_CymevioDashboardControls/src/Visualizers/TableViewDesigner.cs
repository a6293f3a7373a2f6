/*
 * WinForms control designer that makes the inner grid of TableViewComponentWin editable at design
 * time.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public class TableViewDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(System.ComponentModel.IComponent comp)
        {
            base.Initialize(comp);
            // The cast throws if this designer is attached to any other component type.
            var g = (TableViewComponentWin)comp;
            EnableDesignMode(g.DataGridView, "DataGridView");
        }
    }
}
