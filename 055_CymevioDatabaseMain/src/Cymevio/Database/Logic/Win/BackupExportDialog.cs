/*
 * A form that lets the user pick a database from the provider's list, proposes a time-stamped file
 * in the backup folder, and runs the backup with a new BackupExportManager. Manager messages are
 * appended to the log box. The finished event sets BackupSuccess, clears IsRunning and re-enables
 * the Backup button. Because those handlers may run off the UI thread, each UI change they make
 * goes through the private Invoke helper.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using BackupExportManager = Cymevio.Database.Backup.BackupExportManager;
using Cymevio.Database.Backup.Logic;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win
{
    /// <summary>
    /// Backs up a database of the connection into a file of the backup folder with
    /// BackupExportManager; BackupSuccess and BackupFile tell the caller what was written.
    /// </summary>
    public class BackupExportDialog : Form
    {
        private readonly DatabaseProvider provider;
        private readonly IMessageService ims;
        private readonly string backupFolder;
        private readonly BackupExportSettings settings;
        private readonly ComboBox databaseCombo = new ComboBox { Width = 250 };
        private readonly TextBox fileText = new TextBox { Width = 420 };
        private readonly TextBox logText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button backupButton = new Button { Text = "Backup" };
        /// <summary>
        /// Holds the manager from the latest Backup call so that Dispose can release it.
        /// </summary>
        private BackupExportManager manager;

        public BackupExportDialog(IMessageService ims, DatabaseProvider provider, string backupFolder, BackupExportSettings backupExportSettings)
        {
            this.ims = ims;
            this.provider = provider;
            this.backupFolder = backupFolder;
            settings = backupExportSettings;
            Text = "Backup Database";
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64 };
            panel.Controls.Add(new Label { Text = "Database", Width = 60, Padding = new Padding(0, 6, 0, 0) });
            panel.Controls.Add(databaseCombo);
            panel.Controls.Add(backupButton);
            panel.Controls.Add(new Label { Text = "File", Width = 60, Padding = new Padding(0, 6, 0, 0) });
            panel.Controls.Add(fileText);
            backupButton.Click += delegate { Backup(); };
            // Every change of the database text, including the one the constructor makes, replaces
            // the file path with a fresh default. A hand-edited path is therefore lost if the
            // database is changed afterwards.
            databaseCombo.TextChanged += delegate { fileText.Text = DefaultFile(databaseCombo.Text); };
            Controls.Add(logText);
            Controls.Add(panel);

            foreach (var db in provider.GetDbObjects(Objects.DbObjectType.Database, null, false))
                databaseCombo.Items.Add(db.Name);
            // Setting the text here fires TextChanged, which fills the file box before the form is
            // shown.
            databaseCombo.Text = provider.CurrentDatabaseName;
        }

        public bool BackupSuccess { get; private set; }

        public string BackupFile { get; private set; }

        public bool IsRunning { get; private set; }

        private string DefaultFile(string database)
        {
            string extension;
            using (var service = DbBackupServiceFactory.CreateService(provider))
                extension = service.BackupExtension;
            // The file name is the database name, an underscore, the current time to the second,
            // and then the backup service's extension. The service is created only to read that
            // extension and is disposed at once.
            return Path.Combine(backupFolder, database + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + extension);
        }

        public string DatabaseName
        {
            get { return databaseCombo.Text; }
            set { databaseCombo.Text = value; }
        }

        public void Backup()
        {
            // The file box is copied into both the shared settings and BackupFile, so each backup
            // changes the settings object that was passed in.
            settings.FilePath = fileText.Text;
            BackupFile = fileText.Text;
            BackupSuccess = false;
            IsRunning = true;
            // The button stays disabled until the finished event turns it back on, which keeps a
            // second backup from being started from this button meanwhile.
            backupButton.Enabled = false;
            manager = new BackupExportManager();
            manager.OnExportEvent += (source, step, msg) => Log(msg);
            manager.OnExportFinishedEvent += (source, msg, exp) =>
            {
                // Success requires both that there was no exception and that the file actually
                // exists on disk afterwards.
                BackupSuccess = exp == null && System.IO.File.Exists(BackupFile);
                IsRunning = false;
                Log(msg);
                if (exp != null)
                    Invoke(() => ims.ShowErrorDialog(exp));
                Invoke(() => backupButton.Enabled = true);
            };
            manager.BackupDatabase(provider, databaseCombo.Text, settings);
        }

        private void Invoke(Action action)
        {
            // When called off the UI thread, the action is queued with BeginInvoke and runs later.
            // On the UI thread it runs at once.
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private void Log(string msg)
        {
            // Empty messages are skipped, so the log gets no blank lines.
            if (!string.IsNullOrEmpty(msg))
                Invoke(() => logText.AppendText(msg + Environment.NewLine));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && manager != null)
                manager.Dispose();
            base.Dispose(disposing);
        }
    }
}
