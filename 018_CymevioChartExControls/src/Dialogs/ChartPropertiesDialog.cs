namespace Cymevio.ChartEx.Controls.Dialogs
{
    using System.Windows.Forms;

    /// <summary>
    /// Edits a chart settings object (e.g. a chart area's 3D style) in place in a property grid.
    /// </summary>
    public class ChartPropertiesDialog : Form
    {
        private PropertyGrid propertyGrid = new PropertyGrid();

        public ChartPropertiesDialog(string title)
        {
            Button btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(360, 480);
        }

        public void Visualize(object settings)
        {
            propertyGrid.SelectedObject = settings;
        }
    }
}
