/*
 * Shows a PropertyGrid filling the form above a bottom button strip. OK and Cancel close the
 * dialog with their DialogResult, also on Enter and Escape. Init points the grid at the object to
 * edit.
 */
using System.Windows.Forms;

namespace Cymevio.Table.Core.Dialogs
{
    /// <summary>
    /// Edits a field, condition or style of a table definition in a property grid; the grid
    /// changes the object itself, OK or Cancel closes the dialog.
    /// </summary>
    public class PropertyDialog : Form
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid();

        public PropertyDialog()
        {
            Text = "Properties";
            Size = new System.Drawing.Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;

            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            // Positions come from the panel's width before docking. The right and bottom anchors
            // then keep the buttons' distance from its right edge as it resizes.
            btnCancel.Location = new System.Drawing.Point(buttons.Width - 85, 6);
            btnOK.Location = new System.Drawing.Point(buttons.Width - 170, 6);
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);

            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            // The bottom strip is added after the fill grid, so docking places the strip first and
            // the grid fills only the space above it.
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public void Init(object item)
        {
            propertyGrid.SelectedObject = item;
        }
    }
}
