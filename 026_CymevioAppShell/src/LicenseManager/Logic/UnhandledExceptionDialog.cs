/*
 * Shows an unhandled exception's full text with Quit, Continue and Send Report buttons, and the
 * caller reads the choice from ShowDialog's result: Quit gives DialogResult.Yes, while Continue
 * and the Escape key give No. Send Report raises OnSendExceptionClick with the title and exception
 * text, then disables its button, so one dialog sends through it at most once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.App.LicenseManager.Logic
{
    /// <summary>
    /// Reports an exception nobody handled. The user may send a report (OnSendExceptionClick),
    /// continue (No) or quit the program (Yes).
    /// </summary>
    public class UnhandledExceptionDialog : Form
    {
        /// <summary>
        /// Carries the report as the handlers receive it: a title such as "Editor:
        /// InvalidOperationException" and the exception's ToString text.
        /// </summary>
        public class SendExceptionClickEventArgs : EventArgs
        {
            public SendExceptionClickEventArgs(string title, string msg)
            {
                ExceptionTitle = title;
                ExceptionMsg = msg;
            }

            public string ExceptionTitle { get; private set; }
            public string ExceptionMsg { get; private set; }
        }

        public event EventHandler<SendExceptionClickEventArgs> OnSendExceptionClick;

        private readonly string title;
        private readonly Exception exception;

        public UnhandledExceptionDialog(string appTitle, Exception exp, string appVersion, string replyEmail)
        {
            title = appTitle + ": " + exp.GetType().Name;
            exception = exp;
            Text = appTitle;
            ClientSize = new Size(520, 340);
            StartPosition = FormStartPosition.CenterScreen;
            var lbInfo = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(8), Text = "An unexpected error occurred in " + appVersion + ". You can send a report, continue, or quit." };
            var tbDetails = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = exp.ToString() };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft };
            var btnQuit = new Button { Text = "Quit", DialogResult = DialogResult.Yes };
            var btnContinue = new Button { Text = "Continue", DialogResult = DialogResult.No };
            var btnSend = new Button { Text = "Send Report", Width = 100 };
            btnSend.Click += btnSend_Click;
            // With right-to-left flow, Quit, added first, sits at the right edge, and Continue and
            // Send Report follow to its left.
            buttons.Controls.AddRange(new Control[] { btnQuit, btnContinue, btnSend });
            // Added first because WinForms docks the last-added controls first: the button bar and
            // label take their edges, then the details box fills what is left.
            Controls.Add(tbDetails);
            Controls.Add(lbInfo);
            Controls.Add(buttons);
            CancelButton = btnContinue;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Handlers do the sending; with none attached nothing is sent, yet the button is still
            // disabled.
            OnSendExceptionClick?.Invoke(this, new SendExceptionClickEventArgs(title, exception.ToString()));
            ((Button)sender).Enabled = false;
        }
    }
}
