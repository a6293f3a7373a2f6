/*
 * A fixed-size progress window that the running operation drives. The operation pushes a
 * percentage and message through Step or StepContinue on the UI thread, or through StepValue from
 * another thread, and ends it with CloseDialog. OK starts disabled and is usable only after the
 * caller enables it through EnableButtons. Cancel starts enabled only when a progress service was
 * given; clicking it disables the button and calls that service's Cancel, and stopping is then up
 * to the operation.
 */
using System;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Common.Framework.Dialogs
{
    /// <summary>
    /// Progress window of a long operation (export, import, connect). Cancel asks the operation's
    /// IProgressService to stop; OK closes the window once EnableButtons allows it.
    /// </summary>
    public class ProgressBarDialog : Form
    {
        private readonly IProgressService cancelService;
        private readonly Label lbMessage = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public ProgressBarDialog(string title, IProgressService cancelService)
        {
            this.cancelService = cancelService;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(420, 110);

            lbMessage.SetBounds(12, 10, 396, 20);
            progressBar.SetBounds(12, 36, 396, 20);
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            btnOK.SetBounds(252, 72, 75, 25);
            btnOK.Text = "OK";
            btnOK.Enabled = false;
            btnOK.Click += (s, e) => Close();
            btnCancel.SetBounds(333, 72, 75, 25);
            btnCancel.Text = "Cancel";
            // Without a service there is nothing to cancel, so the button starts disabled.
            btnCancel.Enabled = cancelService != null;
            btnCancel.Click += btnCancel_Click;
            Controls.AddRange(new Control[] { lbMessage, progressBar, btnOK, btnCancel });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Disabled first so a second click can't call Cancel again; only EnableButtons turns
            // it back on.
            btnCancel.Enabled = false;
            if (cancelService != null)
                cancelService.Cancel();
        }

        /// <summary>
        /// Shows the step (0 to 100) and message and lets the window repaint.
        /// </summary>
        public void StepContinue(int step, string msg)
        {
            Step(step, msg);
            // DoEvents runs pending messages, so the window repaints and a Cancel click is seen
            // while the caller keeps the UI thread busy with its work.
            Application.DoEvents();
        }

        public void Step(int step, string msg)
        {
            // Clamped because ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum
            // to Maximum: 120 shows as 100, -5 as 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, step));
            lbMessage.Text = msg;
            // Refresh paints at once instead of waiting for the message loop, which may be blocked
            // by the operation.
            lbMessage.Refresh();
            progressBar.Refresh();
        }

        /// <summary>
        /// Step for callers on any thread (connect and export events).
        /// </summary>
        public void StepValue(int step, string msg)
        {
            // Invoke blocks the calling thread until the UI thread has run Step, so the updates
            // keep their order.
            if (InvokeRequired)
                Invoke((Action)(() => Step(step, msg)));
            else
                Step(step, msg);
        }

        public void CloseDialog()
        {
            // Close must run on the UI thread, so a call from a worker is marshalled and waits for
            // it.
            if (InvokeRequired)
                Invoke((Action)Close);
            else
                Close();
        }

        public void EnableButtons(bool ok, bool cancel)
        {
            btnOK.Enabled = ok;
            btnCancel.Enabled = cancel;
        }
    }
}
