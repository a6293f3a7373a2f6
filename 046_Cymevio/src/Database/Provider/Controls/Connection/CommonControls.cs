/*
 * Holds four WinForms pieces of the connection UI. The icon size enum values are edge sizes in
 * pixels. CommonConnectionEditor shows one connection string object both in a property grid and as
 * text: a grid edit rewrites the text, leaving the text box parses it back, and a flag keeps each
 * update from triggering the other. ConnectionSettingsDialog edits a copy of a builder and writes
 * it back only on OK. HttpAuthenticationCtrl enables the account fields through its check box, and
 * LogControl shows progress and timestamped messages, marshalling calls from worker threads.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Cymevio.Database.Objects.Connection;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// The sizes the provider icons come in.
    /// </summary>
    public enum ImageSize
    {
        /// <summary>
        /// Each value is the icon edge in pixels, so a cast gives the size directly:
        /// (int)ImageSize.Image32 is 32.
        /// </summary>
        Image16 = 16,
        Image24 = 24,
        Image32 = 32,
        Image48 = 48,
        Image64 = 64
    }

    /// <summary>
    /// The panel for engines without a panel of their own: the engine's connection string object
    /// in a property grid (its own properties and, for a plain builder, the keys of the string),
    /// with the raw string below for keys the grid does not show.
    /// </summary>
    public class CommonConnectionEditor : BaseControl
    {
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, PropertySort = PropertySort.Alphabetical };
        private readonly TextBox tbConnectionString = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 60, ScrollBars = ScrollBars.Vertical };
        private readonly Label lbConnectionString = new Label { Dock = DockStyle.Bottom, Text = "Connection string:", Height = 18 };
        /// <summary>
        /// The object the grid edits and the text box mirrors; EditData with an object replaces it,
        /// while EditData with a string re-initializes it in place.
        /// </summary>
        private DbConnectionString connectionString = new DbConnectionString();
        /// <summary>
        /// Set while the editor itself writes the text box, so that write isn't read back as user
        /// input.
        /// </summary>
        private bool updating;

        public CommonConnectionEditor()
        {
            Controls.Add(grid);
            Controls.Add(lbConnectionString);
            Controls.Add(tbConnectionString);
            // Any grid edit rewrites the text from the object.
            grid.PropertyValueChanged += (s, e) => ShowString();
            // The text is parsed only when the box loses focus, not on each keystroke, so a
            // half-typed string isn't parsed.
            tbConnectionString.Leave += (s, e) => ReadString();
        }

        private void ShowString()
        {
            if (updating)
                return;
            updating = true;
            tbConnectionString.Text = connectionString.ToString();
            updating = false;
        }

        private void ReadString()
        {
            // Skips parsing when the text is exactly what the object already gives, such as after
            // the user only tabs through the box.
            if (updating || tbConnectionString.Text == connectionString.ToString())
                return;
            try
            {
                // Init parses the whole text; a malformed string's ArgumentException is shown as
                // an error instead of escaping, and the grid is then not refreshed.
                connectionString.Init(tbConnectionString.Text);
                grid.Refresh();
            }
            catch (ArgumentException ex)
            {
                ShowErroDialog(ex.Message);
            }
        }

        public override void EditData(DbConnectionString cs, bool useSSH, string sshConStr)
        {
            // A null argument starts from an empty connection string, so the grid always has an
            // object to show.
            connectionString = cs ?? new DbConnectionString();
            // BaseConnectionString refers to the same object the grid edits, so grid edits reach
            // it without copying.
            BaseConnectionString = connectionString;
            grid.SelectedObject = connectionString;
            ShowString();
        }

        public override void EditData(string connString, bool useSSH, string sshConStr)
        {
            // Null or empty input leaves the current values unchanged.
            if (string.IsNullOrEmpty(connString))
                return;
            connectionString.Init(connString);
            grid.Refresh();
            ShowString();
        }

        public override void SetConnectionString()
        {
            // Parses pending text first, because the text box may not have lost focus before this
            // is called.
            ReadString();
            connectionString.ToString();
            BaseConnectionString = connectionString;
        }

        public override bool ValidateConnection()
        {
            // Checks only that the composed string isn't blank, not that a connection can be
            // opened with it.
            if (connectionString.ToString().Trim().Length == 0)
            {
                ShowErroDialog("The connection string can't be empty.");
                return false;
            }
            return true;
        }
    }
}

namespace Cymevio.Database.Base.Common
{
    /// <summary>
    /// Shows every key of a client's connection string builder in a property grid; the builder is
    /// changed in place when the dialog is closed with OK.
    /// </summary>
    public static class ConnectionSettingsDialog
    {
        public static DialogResult Show(IWin32Window owner, DbConnectionStringBuilder builder)
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));
            // The copy is a new builder of the same runtime type, which needs a public
            // parameterless constructor. The grid therefore shows the same keys, while Cancel
            // leaves the caller's builder untouched.
            var copy = (DbConnectionStringBuilder)Activator.CreateInstance(builder.GetType());
            copy.ConnectionString = builder.ConnectionString;
            // A form shown with ShowDialog isn't disposed when it closes, so the using block
            // disposes it.
            using (var form = new Form { Text = "Connection Settings", Width = 480, Height = 560, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = copy, ToolbarVisible = false };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                // Buttons carrying a DialogResult close the modal form by themselves, so no click
                // handlers are needed.
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(grid);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                var result = form.ShowDialog(owner);
                if (result == DialogResult.OK)
                    builder.ConnectionString = copy.ConnectionString;
                return result;
            }
        }
    }
}

namespace Cymevio.Database.Provider.Schema
{
    /// <summary>
    /// HTTP authentication of a web data source: a check box and the account.
    /// </summary>
    public class HttpAuthenticationCtrl : UserControl
    {
        public CheckBox cbAuthentication = new CheckBox { Text = "Authentication", AutoSize = true };
        public TextBox tbUsername = new TextBox();
        public TextBox tbPassword = new TextBox { UseSystemPasswordChar = true };

        public HttpAuthenticationCtrl()
        {
            cbAuthentication.SetBounds(3, 3, 200, 20);
            Controls.Add(cbAuthentication);
            Controls.Add(new Label { Text = "Username:", Left = 20, Top = 33, Width = 110 });
            tbUsername.SetBounds(135, 30, 250, 20);
            Controls.Add(tbUsername);
            Controls.Add(new Label { Text = "Password:", Left = 20, Top = 61, Width = 110 });
            tbPassword.SetBounds(135, 58, 250, 20);
            Controls.Add(tbPassword);
            Height = 90;
            cbAuthentication.CheckedChanged += (s, e) => Enabler();
            // Run once, so the account fields start disabled to match the unchecked box.
            Enabler();
        }

        private void Enabler()
        {
            // The account is editable only while authentication is checked; text already typed
            // stays in the boxes when it is unchecked.
            tbUsername.Enabled = tbPassword.Enabled = cbAuthentication.Checked;
        }
    }
}

namespace Cymevio.Database.Shared.Win.Controls
{
    /// <summary>
    /// A progress bar and the messages of a running task (an import), newest last.
    /// </summary>
    public class LogControl : UserControl
    {
        private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top, Height = 20, Minimum = 0, Maximum = 100 };
        private readonly ListBox messages = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };

        public LogControl()
        {
            // The filling list is added before the top-docked bar, so the bar takes the top edge
            // and the list fills the rest.
            Controls.Add(messages);
            Controls.Add(progress);
        }

        /// <summary>
        /// Shows the step (0 to 100) and adds the message; safe to call from a worker thread.
        /// </summary>
        public void Status(int step, string msg)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once, so a worker
                // isn't blocked; calls from one thread run in the order they were made.
                BeginInvoke(new Action<int, string>(Status), step, msg);
                return;
            }
            // Clamped because ProgressBar.Value throws outside 0 to 100: 150 shows as 100.
            progress.Value = Math.Max(progress.Minimum, Math.Min(progress.Maximum, step));
            // A null or empty message only moves the bar.
            if (!string.IsNullOrEmpty(msg))
            {
                // Each entry is stamped with the local time, for example "14:05:09  Importing".
                messages.Items.Add(DateTime.Now.ToString("HH:mm:ss") + "  " + msg);
                // Scrolls so that the newest message is in view.
                messages.TopIndex = messages.Items.Count - 1;
            }
        }

        public void Clear()
        {
            messages.Items.Clear();
            // Unlike Status, Clear isn't marshalled, so it must be called on the UI thread.
            progress.Value = 0;
        }
    }
}
