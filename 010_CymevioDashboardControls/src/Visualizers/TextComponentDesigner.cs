/*
 * WinForms designer for TextLabelComponentWin that makes its label editable at design time. It
 * also renders the label once from the TextDComponent stored in the control's Tag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public class TextComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        private string Text
        {
            // Reads and writes the text of the designed control; setting it also moves the caret
            // to the start.
            get { return Control.Text; }
            set
            {
                Control.Text = value;
                ((TextBoxBase)Control).Select(0, 0);
            }
        }

        public override void Initialize(System.ComponentModel.IComponent comp)
        {
            base.Initialize(comp);

            var g = (TextLabelComponentWin)comp;
            EnableDesignMode(g.TextLabel, "TextLabel");

            // Tag must hold a TextDComponent, or be null; any other object makes the cast throw.
            g.txtItem = (TextDComponent)g.Tag;
            g.VisualizeItem();
        }
    }
}
