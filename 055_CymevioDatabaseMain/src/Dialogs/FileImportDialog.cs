/*
 * Base form for the file import dialogs: a file row, an options row with the error limit and
 * Import button, and a read-only log. Import checks that the file exists, asks the subclass for a
 * fresh manager, subscribes to its events and calls StartImport. Messages from the events are
 * appended to the log, and a finished or error status re-enables Import. Subclasses add options
 * through optionsPanel and AddTableOption and read them in StartImport. Closing the form while an
 * import is running cancels it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Shared form of the file import dialogs: the file, an optional target table, the error
    /// limit, and the log the import manager writes while it runs in the background.
    /// </summary>
    public abstract class FileImportDialog : Form
    {
        protected readonly DatabaseProvider provider;
        protected readonly IMessageService ims;
        protected readonly TextBox fileText = new TextBox { Width = 380 };
        protected readonly TextBox tableText = new TextBox { Width = 200 };
        /// <summary>
        /// The range 1 to 1,000,000 fits in an int, so the cast in Import cannot overflow.
        /// </summary>
        protected readonly NumericUpDown errorLimit = new NumericUpDown { Minimum = 1, Maximum = 1000000, Value = 100 };
        protected readonly FlowLayoutPanel optionsPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
        private readonly TextBox logText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button importButton = new Button { Text = "Import" };
        private readonly string filter;
        private BaseIEManager manager;

        protected FileImportDialog(string title, string filter, DatabaseProvider provider, IMessageService ims)
        {
            this.provider = provider;
            this.ims = ims;
            this.filter = filter;
            Text = title;
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            var fileBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            fileBar.Controls.Add(new Label { Text = "File", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            fileBar.Controls.Add(fileText);
            var browseButton = new Button { Text = "...", Width = 30 };
            browseButton.Click += delegate { Browse(); };
            fileBar.Controls.Add(browseButton);
            optionsPanel.Controls.Add(new Label { Text = "Error limit", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            optionsPanel.Controls.Add(errorLimit);
            optionsPanel.Controls.Add(importButton);
            importButton.Click += delegate { Import(); };

            // logText fills the space left after the two top bars; the file bar, added last, is
            // docked first and so sits above the options row.
            Controls.Add(logText);
            Controls.Add(optionsPanel);
            Controls.Add(fileBar);
        }

        /// <summary>
        /// Moves the label and box to the front: the box is first set to index 0, then the label,
        /// still last, is set to index 0 ahead of it, e.g. [Error limit, limit, Import, label, box]
        /// becomes [label, box, Error limit, limit, Import].
        /// </summary>
        protected void AddTableOption(string label)
        {
            optionsPanel.Controls.Add(new Label { Text = label, AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            optionsPanel.Controls.Add(tableText);
            optionsPanel.Controls.SetChildIndex(tableText, 0);
            optionsPanel.Controls.SetChildIndex(optionsPanel.Controls[optionsPanel.Controls.Count - 1], 0);
        }

        public string FilePath
        {
            get { return fileText.Text; }
            set { fileText.Text = value; }
        }

        public bool IsImporting { get; private set; }

        /// <summary>
        /// Each dialog kind uses one fixed file in the temp folder, e.g. "CsvImport" gives
        /// CsvImport.log there, so a later import of the same kind reuses that name.
        /// </summary>
        protected static string LogFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), name + ".log");
        }

        private void Browse()
        {
            using (var dlg = new OpenFileDialog { Filter = filter })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    fileText.Text = dlg.FileName;
        }

        protected abstract BaseIEManager CreateManager();

        /// <summary>
        /// Starts the manager on the file; it reports through its events.
        /// </summary>
        protected abstract void StartImport(BaseIEManager manager, string file, int errorLimit);

        public void Import()
        {
            if (!System.IO.File.Exists(fileText.Text))
            {
                ims.ShowErrorDialog("Could not find the file:" + fileText.Text);
                return;
            }
            try
            {
                IsImporting = true;
                importButton.Enabled = false;
                // Each run gets a new manager with its own handlers, and the field keeps only the
                // latest one for cancelling on close.
                manager = CreateManager();
                manager.OnEvent += (sender, step, msg, status) =>
                {
                    Log(msg);
                    // Finish can run more than once per import, from this handler and from
                    // OnEIEventFinished; it only clears the flag and enables the button.
                    if (status == BaseIEManager.Status.Finished || status == BaseIEManager.Status.Error)
                        Finish();
                };
                manager.OnEIEvent += (sender, step, msg) => Log(msg);
                manager.OnEIEventFinished += (sender, msg) =>
                {
                    Log(msg);
                    Finish();
                };
                StartImport(manager, fileText.Text, (int)errorLimit.Value);
            }
            catch (Exception ex)
            {
                // If creating or starting the manager throws, the form is reset before the error
                // is shown, so Import can be tried again.
                Finish();
                ims.ShowErrorDialog(ex);
            }
        }

        private void Log(string msg)
        {
            if (string.IsNullOrEmpty(msg))
                return;
            // Events may arrive on a worker thread; BeginInvoke re-enters Log on the UI thread
            // without waiting.
            if (InvokeRequired)
                BeginInvoke(new Action<string>(Log), msg);
            else
                logText.AppendText(msg + Environment.NewLine);
        }

        private void Finish()
        {
            IsImporting = false;
            if (InvokeRequired)
                BeginInvoke(new Action(() => importButton.Enabled = true));
            else
                importButton.Enabled = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsImporting && manager != null)
                manager.CancelImport();
            base.OnFormClosing(e);
        }
    }
}
