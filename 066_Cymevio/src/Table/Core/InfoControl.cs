using System.Windows.Forms;

namespace Cymevio.Table.Core
{
    /// <summary>
    /// Panel the table viewers bring to the front while a table is computed: the current step's
    /// message over a progress bar.
    /// </summary>
    public class InfoControl : UserControl
    {
        private readonly Label lblMessage = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();

        public InfoControl()
        {
            lblMessage.Dock = DockStyle.Top;
            lblMessage.Height = 24;
            lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            progressBar.Dock = DockStyle.Top;
            progressBar.Height = 16;
            Controls.Add(progressBar);
            Controls.Add(lblMessage);
        }

        public void DoProgress(string msg, int step)
        {
            lblMessage.Text = msg;
            progressBar.Value = System.Math.Max(progressBar.Minimum, System.Math.Min(progressBar.Maximum, step));
        }
    }
}
